/*
 * Turns a pickup into a reward once something touches it. Awake looks up the pickup's data by type
 * and turns its collider off. When the base class reports a hit, the coroutine may wait a short
 * random delay. It then flies the item toward the bike or rider while shrinking it. After that it
 * plays sound and effects, grants the reward through OnCollect, and parks the item out of the
 * world at full scale.
 */
using UnityEngine;

public class CollectibleItem : CollidableItem
{
    public CollectibleType _collectibleType;

    private Collectible _collectible;

    public override bool IsCollectible
    {
        get { return true; }
    }

    public override void  Awake()
    {
        // The data is looked up once here, and OnCollect reads its Value for every reward.
        _collectible = AutoSingleton<CollectibleManager>.Instance.GetCollectible(_collectibleType);
		// The collider stays off until the base Activate turns it on, so an item that is not yet
		// placed cannot be collected.
		if (Collider != null)
		{
	        Collider.enabled = false;
		}
        base.Awake();
	}
	
	// Collide
	protected override System.Collections.IEnumerator CollideImpCR(BikeController bike, RiderController rider)
	{
		// Random delay
		if (_collectibleType != CollectibleType.star && _collectibleType != CollectibleType.gas && _collectibleType != CollectibleType.buck) {
			// Stars, gas and bucks fly off at once; every other type first waits 0.4 to 0.6
			// seconds.
			yield return new WaitForSeconds(Random.Range(0.4f, 0.6f));
		}

		// Move to bike
        Duration delay = new Duration(0.5f);
        GameSpecialFXManager specialFX = PrefabSingleton<GameSpecialFXManager>.Instance;
        Transform trail = specialFX.AddCollectibleTrail(_transform.GetChild(0), _collectibleType);
        Vector3 from = Position;
        Quaternion rotFrom = _transform.rotation;
        float scaleFrom = 1.0f;
        while (!delay.IsDone() && _collided && ((bike != null && !bike.IsCrashed()) || rider != null))
		{
            // The target is the bike while it is uncrashed, otherwise the rider, and it is offset
            // one unit along Vector3.forward.
            Vector3 to = ((bike != null && !bike.IsCrashed()) ? bike.Position : rider.Position) + Vector3.forward;
			// The distance is compared squared, so 2.25 means the flight ends within 1.5 units of
			// the target.
			if ((Position - to).sqrMagnitude < 2.25f)
            {
                break;
            }
            // The item lerps from its fixed start point, so a moving target only moves the end
            // point.
            _transform.position = Vector3.Lerp(from, to, delay.Value01());
		    // The up axis turns toward the from-to direction while forward stays on the world
		    // Vector3.forward axis.
		    _transform.rotation = Quaternion.Slerp(rotFrom, Quaternion.LookRotation(Vector3.forward, to - from), delay.Value01());
            // The scale eases from 1 down to 0 over the flight, so the item vanishes as it
            // arrives.
            float scale = Mathfx.Hermite(scaleFrom, 0.0f, delay.Value01());
            _transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
		}
	
        // End settings
        PrefabSingleton<GameSoundManager>.Instance.PlayCollectibleSound(_collectibleType);
        specialFX.AddCollectibleCollectFX(Position, _collectibleType);

        OnCollect(bike, rider);

        if (trail != null)
        {
            trail.parent = null;
            Destroy(trail.gameObject);
        }

        // The item is parked out of the world and its scale is restored to 1, so it can be reused
        // at full size.
        _transform.position = GameSettings.OutOfWorldVector;
        _transform.localScale = new Vector3(scaleFrom, scaleFrom, scaleFrom);
        // The body is stopped and put to sleep so the parked item does not fall or drift.
        if (Rigidbody != null)
        {
            Rigidbody.useGravity = false;
            Rigidbody.velocity = Vector3.zero;
            Rigidbody.Sleep();
        }

    }

    /// <summary>
    /// Stars, bucks and loot counts are rounded to whole numbers, while gas keeps its fractional
    /// Value. Types not listed in the switch grant nothing.
    /// </summary>
    private void OnCollect(BikeController bike, RiderController rider)
    {
        // Add
        switch (_collectibleType)
        {

            // Add star
            case CollectibleType.star:
            case CollectibleType.pinataStar:
                if (bike != null)
                {
                    AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordStarsMadeByBike(bike.Bike, Mathf.RoundToInt(_collectible.Value));
                }
                else if (rider != null)
                {
                    // With no bike, stars are credited to the bike the rider belongs to.
                    AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordStarsMadeByBike(rider.BikeController.Bike, Mathf.RoundToInt(_collectible.Value));
                }
                break;

            // Add bucks
            case CollectibleType.buck:
                if (bike != null)
                {
                    AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordBucksMadeByBike(bike.Bike, Mathf.RoundToInt(_collectible.Value));
                }
                else if (rider != null)
                {
                    AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordBucksMadeByBike(rider.BikeController.Bike, Mathf.RoundToInt(_collectible.Value));
                }
                break;

            // Add gas
            case CollectibleType.gas:
            case CollectibleType.pinataGas:
                if (bike != null)
                {
                    bike.BikeGas.AddGas(_collectible.Value);
                }
                else if (rider && rider.GetComponent<RiderJetPackBehaviour>() != null)
                {
					// The jetpack gadget is used when a single-player manager exists; otherwise it
					// is jetPackD, as in RiderJetPackBehaviour.
					GadgetID id = AutoSingleton<SinglePlayerGameManager>.IsCreated() ? GadgetID.jetPack : GadgetID.jetPackD;
					JetPackGadget jetPack = AutoSingleton<GadgetsManager>.Instance.GetGadget(id) as JetPackGadget;
                    // A rider with a jetpack gets half the value, so a Value of 10 adds 5 gas.
                    jetPack.GasLeft += _collectible.Value / 2;
                }
                break;

            // Add Jet Pack
            case CollectibleType.jetPack:
                // The loot count is the rounded Value, so 2.6 gives 3 jetpacks.
                AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("jetPack"), Mathf.RoundToInt(_collectible.Value)));
                break;

            // Add Stunt Ball
            case CollectibleType.stuntBall:
                AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("stuntBall"), Mathf.RoundToInt(_collectible.Value)));
                break;
        }
    }
}
