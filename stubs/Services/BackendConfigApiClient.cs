// Stand-in for the maker's config client library (BackendConfigApiClient, ConfigList, ConfigEntry):
// the config snapshot is read from the in-process server stand-in, GameServer.
using System;
using System.Collections.Generic;

public class BackendConfigApiClient : AutoSingleton<BackendConfigApiClient> {

	public void GetConfigSnapshot(Action<ConfigList> onSuccess, Action<string> onFailure) {
		var configs = new List<ConfigEntry>();
		foreach (KeyValuePair<string, string> config in GameServer.Configs) {
			configs.Add(new ConfigEntry(config.Key, config.Value));
		}
		onSuccess(new ConfigList(configs));
	}
}

public class ConfigList {

	public ConfigList(List<ConfigEntry> configs) {
		Configs = configs;
	}

	public List<ConfigEntry> Configs { get; private set; }
}

public class ConfigEntry {

	public ConfigEntry(string configId, string configData) {
		ConfigId = configId;
		ConfigData = configData;
	}

	public string ConfigId { get; private set; }
	public string ConfigData { get; private set; }
}
