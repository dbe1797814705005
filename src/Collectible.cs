using UnityEngine;

/// <summary>
/// A kind of pickup from the Collectibles table: its value and its loaded prefab.
/// </summary>
public class Collectible
{
	public float Value { get; private set; }
	public GameObject Prefab { get; private set; }

	public Collectible(CollectibleConfig config)
	{
		Value = config.Value;
		Prefab = Resources.Load(config.Prefab) as GameObject;
	}
}
