using System.Collections.Generic;

/// <summary>
/// One Stunt an ID, made from the Stunts table on first use.
/// </summary>
public class StuntManager : AutoSingleton<StuntManager>
{
	private Dictionary<StuntID, Stunt> _stunts = new Dictionary<StuntID, Stunt>();

	public Stunt GetStunt(StuntID id)
	{
		if (!_stunts.ContainsKey(id))
		{
			_stunts[id] = new Stunt(id, Database.StuntsDB.GetStuntConfig(id));
		}
		return _stunts[id];
	}
}
