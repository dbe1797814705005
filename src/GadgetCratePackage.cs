/*
 * Makes a package hold exactly one collectible of the configured type. It sets the minimum and
 * maximum to 1 and builds a weighted list with a single entry of weight 1. It then creates the
 * maximum number of instances out of the world and queues them for each collectible.
 */
using System.Collections.Generic;
using UnityEngine;

public class GadgetCratePackage : PackageItem
{
    public CollectibleType _gadgeType;

    protected override void GenerateCollectibles()
    {
        _minCollectibles = 1;
        _maxCollectibles = 1;
        List<PackageItemElement> collectibles = new List<PackageItemElement>();
        PackageItemElement pie = new PackageItemElement();
        pie._weight = 1;
        pie._collectible = AutoSingleton<CollectibleManager>.Instance.GetCollectible(_gadgeType);
        collectibles.Add(pie);
        _weightedCollectibles = PackageItemElement.ArrayToWeightedList(collectibles.ToArray());
        _instances = new Dictionary<Collectible, Queue<CollectibleItem>>();
        foreach (PackageItemElement p in collectibles)
        {
            // Only one queue is made for each collectible, so a repeated entry would not create
            // extra instances.
            if (!_instances.ContainsKey(p._collectible))
            {
                _instances[p._collectible] = new Queue<CollectibleItem>();
                for (int i = 0; i < _maxCollectibles; ++i)
                {
                    // The instances start out of the world and wait in the queue until the package
                    // uses them.
                    GameObject gameObj = Instantiate(p._collectible.Prefab, GameSettings.OutOfWorldVector, Quaternion.identity) as GameObject;
                    if (gameObj != null)
                    {
                        _instances[p._collectible].Enqueue(gameObj.GetComponent<CollectibleItem>());
                    }
                }
            }
        }
    }
}
