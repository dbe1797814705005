/// <summary>
/// What LoadingManager loads: a scene, then what the subclass names in it.
/// </summary>
public abstract class LoadConfig {

	protected LoadConfig(string sceneName) {
		SceneName = sceneName;
	}

	public string SceneName { get; private set; }
}
