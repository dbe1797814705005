/// <summary>
/// Wraps one MissionConfig, fixed at construction.
/// </summary>
public class Mission {

	public Mission(MissionConfig config) {
		Config = config;
	}

	public MissionConfig Config { get; private set; }
}
