/// <summary>
/// The menu scene, opened on the page it names.
/// </summary>
public class LoadConfigMenu : LoadConfig {

	public enum NextMenuPage {
		singlePlayerBikeSelection,
		multiplayerLobby,
		multiplayerBikeSelection
	}

	public LoadConfigMenu(NextMenuPage nextPage) : base("Menu") {
		NextPage = nextPage;
	}

	public NextMenuPage NextPage { get; private set; }
}
