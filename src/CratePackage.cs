/*
 * Builds a crate's collectible setup from the key-value database. It reads the item count limits,
 * parses a JSON array into weighted elements, and pre-creates a queue of instances for each
 * distinct collectible, parked at the out-of-world position.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CratePackage : PackageItem
{
	protected override void GenerateCollectibles()
	{
		KeyValuesDatabase database = Database.KeyValuesDB;

		// Fallback values of 5 and 10 are passed to Get with the keys.
		_minCollectibles = database.Get<int>(CRATE.MIN_ITEMS, 5);
		_maxCollectibles = database.Get<int>(CRATE.MAX_ITEMS, 10);

		string json = database.Get<string>(CRATE.ITEMS, string.Empty);

		// With an empty item list, the weights and instance pools are left unset.
		if (json != string.Empty)
		{
			ArrayList items = json.arrayListFromJson();

			List<PackageItemElement> elements = new List<PackageItemElement>();

			foreach (object o in items)
			{
				Hashtable h = o as Hashtable;

				PackageItemElement element = PackageItemElement.FromJson(h);

				// Elements that FromJson returns as null are dropped before weighting and pooling.
				if (element != null)
				{
					elements.Add(element);
				}
			}

			_weightedCollectibles = PackageItemElement.ArrayToWeightedList(elements.ToArray());

			_instances = new Dictionary<Collectible, Queue<CollectibleItem>>();

			foreach (PackageItemElement element in elements)
			{
				// A collectible listed twice gets only one pool, so with a max of 10 it gets 10
				// instances, not 20.
				if (!_instances.ContainsKey(element._collectible))
				{
					_instances[element._collectible] = new Queue<CollectibleItem>();

					for (int i = 0; i < _maxCollectibles; ++i)
					{
						GameObject go = Instantiate(element._collectible.Prefab, GameSettings.OutOfWorldVector, Quaternion.identity) as GameObject;

						// Instances whose cast fails are skipped, so a queue may hold fewer than
						// _maxCollectibles items.
						if (go != null)
						{
							_instances[element._collectible].Enqueue(go.GetComponent<CollectibleItem>());
						}
					}
				}
			}
		}
	}
}
