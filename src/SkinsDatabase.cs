/*
 * Loads the tab-separated Skins table into rider skin configs keyed by SkinID, parsing each row's
 * section name and JSON price. Lookups fall back to SkinConfig.Invalid for unknown IDs.
 */
using System.Collections.Generic;

public enum SkinSection {
	invalid,
	head,
	body,
	helmet
}

/// <summary>
/// A rider's look for one section; Path is the folder under RiderSprite holding its parts.
/// </summary>
public struct SkinConfig {
	public string SkinID;
	public SkinSection Section;
	public string Path;
	public Price Price;

	/// <summary>
	/// Has an empty SkinID, which no parsed entry has, since rows with an empty SkinID are skipped.
	/// </summary>
	public static SkinConfig Invalid = new SkinConfig {
		SkinID = string.Empty,
		Section = SkinSection.invalid,
		Path = string.Empty
	};
}

public class SkinsDatabase : BackedDatabase {

	private Dictionary<string, SkinConfig> _skins;

	public SkinsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Skins";
	}
	protected override void ParseConfig(string config) {
		_skins = new Dictionary<string, SkinConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "SkinID");

			if (id != string.Empty) {
				SkinConfig skinConfig = new SkinConfig();
				skinConfig.SkinID = id;
				// SkinSection.invalid is passed as the fallback for a Section cell that does not
				// parse.
				skinConfig.Section = EnumUtil.Parse<SkinSection>(data.GetString(index, "Section"), SkinSection.invalid);
				skinConfig.Path = data.GetString(index, "Path");
				skinConfig.Price = Price.FromJsonData(data.GetString(index, "Price").hashtableFromJson());
				// A repeated SkinID makes Dictionary.Add throw, stopping the parse.
				_skins.Add(id, skinConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public SkinConfig GetSkinConfig(string id) {
		if (_skins.ContainsKey(id)) {
			return _skins[ id ];
		}

		return SkinConfig.Invalid;
	}

	public Dictionary<string, SkinConfig> GetConfigs() {
		return _skins;
	}
}
