using System.Collections.Generic;

/// <summary>
/// One Collectible a type, made from the Collectibles table on first use; null for a type the
/// table lacks.
/// </summary>
public class CollectibleManager : AutoSingleton<CollectibleManager>
{
	private Dictionary<CollectibleType, Collectible> _collectibles = new Dictionary<CollectibleType, Collectible>();

	public Collectible GetCollectible(CollectibleType type)
	{
		if (!_collectibles.ContainsKey(type))
		{
			CollectibleConfig config = Database.CollectiblesDB.GetCollectibleConfig(type);
			_collectibles[type] = config.CollectibleType == CollectibleType.invalid ? null : new Collectible(config);
		}
		return _collectibles[type];
	}
}
