using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items along the ground: pickups every PICKUPS.MIN_DISTANCE to MAX_DISTANCE metres, picked
/// by weight from the Pickups table and placed at their height range above the ground, and, in
/// each segment of ACTIONPROPS.MIN_DISTANCE to MAX_DISTANCE metres, with PROPS.PROBABILITY per cent,
/// an action prop of the ActionProps table taken with its Frequency per cent, at its Min to Max
/// share of the segment. Items are switched on as the player comes near them.
/// </summary>
public class PickupManager : AutoSingleton<PickupManager>
{
	public float _activationRange = 60f;

	private List<Item> _items = new List<Item>();
	private int _nextToActivate;

	public void Create(bool withPickups, bool withActionProps)
	{
		KeyValuesDatabase db = Database.KeyValuesDB;
		GroundManager ground = AutoSingleton<GroundManager>.Instance;
		System.Random random = new System.Random(SeedUtil.GetSeed());
		float end = GroundManager.START + GroundManager.LENGTH;
		if (withPickups)
		{
			WeightedList<PickupConfig> pickups = new WeightedList<PickupConfig>(random.Next());
			foreach (PickupConfig config in Database.PickupsDB.GetConfigs().Values)
			{
				pickups.Add(config, config.Weight);
			}
			float min = db.Get(PICKUPS.MIN_DISTANCE, 30f);
			float max = db.Get(PICKUPS.MAX_DISTANCE, 60f);
			for (float x = min; x < end; x += Lerp(random, min, max))
			{
				PickupConfig config = pickups.Pick();
				Place(config.Prefab, x, ground.GetGroundHeight(x) + Lerp(random, config.MinHeight, config.MaxHeight));
			}
		}
		if (withActionProps)
		{
			List<ActionPropsConfig> props = new List<ActionPropsConfig>(Database.ActionPropsDB.GetActionPropsConfigs().Values);
			float min = db.Get(ACTIONPROPS.MIN_DISTANCE, 100f);
			float max = db.Get(ACTIONPROPS.MAX_DISTANCE, 200f);
			float probability = db.Get(PROPS.PROBABILITY, 50f);
			for (float x = min; x < end && props.Count > 0; )
			{
				float length = Lerp(random, min, max);
				ActionPropsConfig config = props[random.Next(props.Count)];
				if (random.Next(100) < probability && random.Next(100) < config.Frequency)
				{
					float at = x + length * Lerp(random, config.MinDistance, config.MaxDistance);
					Place(config.Prefabs[random.Next(config.Prefabs.Count)], at, ground.GetGroundHeight(at));
				}
				x += length;
			}
		}
		_items.Sort((a, b) => a.Position.x.CompareTo(b.Position.x));
		UpdateColliders(Vector3.zero);
	}

	private static float Lerp(System.Random random, float min, float max)
	{
		return Mathf.Lerp(min, max, (float)random.NextDouble());
	}

	private void Place(string prefab, float x, float y)
	{
		GameObject go = Instantiate(Resources.Load(prefab), new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		_items.AddRange(go.GetComponentsInChildren<Item>());
	}

	/// <summary>
	/// Switches on, once each, the items up to _activationRange metres ahead of the position.
	/// </summary>
	public void UpdateColliders(Vector3 position)
	{
		while (_nextToActivate < _items.Count && _items[_nextToActivate].Position.x < position.x + _activationRange)
		{
			_items[_nextToActivate].Activate();
			_nextToActivate++;
		}
	}
}
