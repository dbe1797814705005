using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct ActionPropsConfig {
	public string ActionPropsID;
	public List<string> Prefabs;
	public int Frequency; // What % of the time should it spawn?
	public float MinDistance; // How close do we spawn within the segment
	public float MaxDistance; // How far..
	/// <summary>
	/// Sentinel for a missing entry: an empty ID and negative distances, which no parsed row with
	/// an ID has unless the table sets them.
	/// </summary>
	public static ActionPropsConfig Invalid = new ActionPropsConfig(){ ActionPropsID = string.Empty, MinDistance = -1f, MaxDistance = -1f };
}

// --------------------------------------------------------------------------------------------------------------------
public class ActionPropsDatabase : BackedDatabase {

	private Dictionary<string, ActionPropsConfig> _actionPropsSequences;

	public ActionPropsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "ActionProps";
	}
	protected override void ParseConfig(string config) {
		// A new dictionary is built on every parse, so a reload replaces every entry rather than
		// merging. It takes the place of the old one only once the whole table has parsed.
		Dictionary<string, ActionPropsConfig> actionPropsSequences = new Dictionary<string, ActionPropsConfig>();
		CSVData data = new CSVData(config, '\t');
		
		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "ActionPropsID");
			ArrayList prefabList = data.GetString(index, "Prefabs").arrayListFromJson();
			
			if (id != string.Empty) {
				ActionPropsConfig actionPropsConfig = new ActionPropsConfig();

				actionPropsConfig.ActionPropsID = id;
				// The cast throws if any element in the Prefabs JSON is not a string, and
				// TryParseDB then rejects the whole table.
				actionPropsConfig.Prefabs = new List<string>((string[])prefabList.ToArray(typeof(string)));
				actionPropsConfig.Frequency = data.GetInt(index, "Frequency");

				actionPropsConfig.MinDistance = data.GetFloat(index, "MinDistance");
				actionPropsConfig.MaxDistance = data.GetFloat(index, "MaxDistance");

				// A duplicate ActionPropsID throws here and fails the entire parse.
				actionPropsSequences.Add(id, actionPropsConfig);
			}
		}
		_actionPropsSequences = actionPropsSequences;
	}
	#endregion implemented abstract members of BackedDatabase
	
	public Dictionary<string, ActionPropsConfig> GetActionPropsConfigs() {
		return _actionPropsSequences;
	}
  
}
