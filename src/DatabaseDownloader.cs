/*
 * Fetches a config snapshot from the backend and raises a content event for each entry, which
 * Database.LoadDatabase handles.
 */
using UnityEngine;

public class DatabaseDownloader : AutoSingleton<DatabaseDownloader> {
  protected override void OnAwake() {
    DontDestroyOnLoad( gameObject );
    base.OnAwake();
  }

  public void DownloadCachedDatabaseConfigs() {
    AutoSingleton<BackendConfigApiClient>.Instance.GetConfigSnapshot( // backend call
      delegate(ConfigList snapshot) {
        foreach (ConfigEntry configEntry in snapshot.Configs) {
          string id = configEntry.ConfigId;
          // The content is stamped with the running GameVersion.VERSION and hashed here, so
          // IsValid accepts both its version and its hash.
          var dbData = new DatabaseContent(id, GameVersion.VERSION, configEntry.ConfigData);
          SystemEvents.OnDatabaseContentLoadedEvent(dbData);
        }
      }, null);
  }
}
