using UnityEngine;

/// <summary>
/// The start component the first scene carries: creates the persistent managers, data tables first,
/// then opens the main menu through the loader.
/// </summary>
public class GameStartup : MonoBehaviour {

	void Awake() {
		AutoSingleton<Database>.Instance.Create();
		AutoSingleton<PersistenceManager>.Instance.Create();
		AutoSingleton<SocialManager>.Instance.Create();
		AutoSingleton<BackendCloudApiClient>.Instance.Create();
		AutoSingleton<AchievementsManager>.Instance.Create();
		AutoSingleton<MissionManager>.Instance.Create();
		AutoSingleton<GadgetsManager>.Instance.Create();
		AutoSingleton<BikesManager>.Instance.Create();
		AutoSingleton<GameStatsManager>.Instance.Create();
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.main), false);
	}
}
