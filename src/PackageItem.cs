using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A crate: broken by the bike or the rider, it hides and throws out between _minCollectibles and
/// _maxCollectibles pickups picked by weight from its pool, which fly to whoever broke it.
/// </summary>
public abstract class PackageItem : CollidableItem
{
	protected int _minCollectibles;
	protected int _maxCollectibles;
	protected WeightedList<Collectible> _weightedCollectibles;
	protected Dictionary<Collectible, Queue<CollectibleItem>> _instances;

	protected abstract void GenerateCollectibles();

	public override void Awake()
	{
		base.Awake();
		GenerateCollectibles();
	}

	public override void Activate()
	{
		ShowCrate(true);
		base.Activate();
	}

	protected override IEnumerator CollideImpCR(BikeController bike, RiderController rider)
	{
		ShowCrate(false);
		Vector3 speed = (bike != null && !bike.IsCrashed()) ? bike.Velocity : rider.Velocity;
		int count = Random.Range(_minCollectibles, _maxCollectibles + 1);
		for (int i = 0; i < count; i++)
		{
			Queue<CollectibleItem> pool = _instances[_weightedCollectibles.Pick()];
			CollectibleItem item = pool.Dequeue();
			pool.Enqueue(item);
			item.Reset();
			item.transform.position = Position + Vector3.up;
			if (item.Rigidbody != null)
			{
				item.Rigidbody.useGravity = true;
				item.Rigidbody.velocity = new Vector3(speed.x + Random.Range(-5f, 5f), Random.Range(5f, 15f), 0f);
				item.Rigidbody.WakeUp();
			}
			item.Activate();
			item.Collide(bike, rider);
		}
		yield break;
	}

	private void ShowCrate(bool show)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.enabled = show;
		}
		Collider.enabled = show;
	}
}
