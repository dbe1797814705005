/// <summary>
/// The menu scene, opened on the main menu and the page it names over it.
/// </summary>
public class LoadConfigMenu : LoadConfig {

	public enum NextMenuPage {
		main,
		singlePlayerBikeSelection,
		multiplayerLobby,
		multiplayerBikeSelection
	}

	public LoadConfigMenu(NextMenuPage nextPage) : base("Menu") {
		NextPage = nextPage;
	}

	public NextMenuPage NextPage { get; private set; }
}
