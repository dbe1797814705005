/// <summary>
/// Builds a game's world: the location, the ground from the current seed and, when asked, the
/// pickups and the action props along it.
/// </summary>
public class WorldManager : AutoSingleton<WorldManager>
{
	public void Create(GameMode mode, bool withPickups, bool withLocation, bool withActionProps)
	{
		if (withLocation)
		{
			AutoSingleton<LocationManager>.Instance.Create();
		}
		AutoSingleton<GroundManager>.Instance.Create();
		PickupManager.Instance.Create(withPickups, withActionProps);
	}
}
