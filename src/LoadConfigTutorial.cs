/// <summary>
/// The menu scene a tutorial leads to, opened on the page it names.
/// </summary>
public class LoadConfigTutorial : LoadConfigMenu {

	public LoadConfigTutorial(NextMenuPage nextPage) : base(nextPage) {
	}
}
