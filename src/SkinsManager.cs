using System.Collections.Generic;

/// <summary>
/// The rider's skins: the one chosen for each section (Preference "Skin_" + section), else the
/// section's free skin.
/// </summary>
public class SkinsManager : AutoSingleton<SkinsManager> {

	public Dictionary<SkinSection, SkinConfig> GetCurrentSkins() {
		Dictionary<SkinSection, SkinConfig> skins = new Dictionary<SkinSection, SkinConfig>();
		foreach (SkinConfig config in Database.SkinsDB.GetConfigs().Values) {
			if (!skins.ContainsKey(config.Section)) {
				skins[config.Section] = GetSkin(config.Section, Preference.GetString("Skin_" + config.Section, string.Empty));
			}
		}
		return skins;
	}

	/// <summary>
	/// An id that is not a skin of that section gives the section's free skin.
	/// </summary>
	public SkinConfig GetSkin(SkinSection section, string id) {
		SkinConfig config = Database.SkinsDB.GetSkinConfig(id ?? string.Empty);
		if (config.Section == section) {
			return config;
		}
		foreach (SkinConfig skin in Database.SkinsDB.GetConfigs().Values) {
			if (skin.Section == section && skin.Price.Amount == 0) {
				return skin;
			}
		}
		return SkinConfig.Invalid;
	}
}
