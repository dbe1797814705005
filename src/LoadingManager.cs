using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the scene of a LoadConfig (what isn't kept across loads goes), then, a frame later, pushes the
/// menu page it names or has the manager of its game mode set the game up.
/// </summary>
public class LoadingManager : AutoSingleton<LoadingManager> {

	private LoadConfig _config;

	protected override void OnAwake() {
		DontDestroyOnLoad(gameObject);
	}

	public void Load(LoadConfig config, bool showOverlay = true) {
		_config = config;
		if (showOverlay) {
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		}
		StartCoroutine(LoadCR(config));
	}

	public void Reload() {
		Load(_config, false);
	}

	private IEnumerator LoadCR(LoadConfig config) {
		Application.LoadLevel(config.SceneName);
		yield return null;
		LoadConfigMenu menu = config as LoadConfigMenu;
		if (menu != null) {
			yield return StartCoroutine(OpenPageCR(menu.NextPage));
		} else {
			SetupGame((LoadConfigGame)config);
		}
	}

	private IEnumerator OpenPageCR(LoadConfigMenu.NextMenuPage nextPage) {
		MetroMenuMain main = MetroMenuPage.Create<MetroMenuMain>();
		AutoSingleton<MetroMenuStack>.Instance.Push(main);
		// SetActive hides only what the page holds, so the main menu is hidden once its OnStart has built it.
		yield return null;
		main.SetActive(nextPage == LoadConfigMenu.NextMenuPage.main);
		switch (nextPage) {
		case LoadConfigMenu.NextMenuPage.main:
			break;
		case LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection:
			PushBikeSelection(GameMode.single);
			break;
		case LoadConfigMenu.NextMenuPage.multiplayerLobby:
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup());
			break;
		case LoadConfigMenu.NextMenuPage.multiplayerBikeSelection:
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup());
			PushBikeSelection(GameMode.multiplayerRematch);
			break;
		default:
			Debug.LogWarning("No page is wired for " + nextPage);
			break;
		}
	}

	private void PushBikeSelection(GameMode gameMode) {
		MetroMenuSelectBike page = MetroMenuPage.Create<MetroMenuSelectBike>();
		page.Setup(gameMode);
		AutoSingleton<MetroMenuStack>.Instance.Push(page);
	}

	private void SetupGame(LoadConfigGame config) {
		switch (config.GameMode) {
		case GameMode.single:
			AutoSingleton<SinglePlayerGameManager>.Instance.Setup(config);
			break;
		case GameMode.frenzy:
			AutoSingleton<FrenzyGameManager>.Instance.Setup(config);
			break;
		case GameMode.multiplayerRandom:
		case GameMode.multiplayerRematch:
			if (((MultiplayerMatch)config.Match).IsPlayableForPlayer()) {
				AutoSingleton<MultiPlayerGameManager>.Instance.Setup(config);
			} else {
				AutoSingleton<MultiplayerResultsManager>.Instance.Setup(config);
			}
			break;
		case GameMode.slammingTutorial:
			AutoSingleton<SlamTutorialGameManager>.Instance.Setup(config);
			break;
		default:
			Debug.LogWarning("No manager sets up the game mode " + config.GameMode);
			break;
		}
	}
}
