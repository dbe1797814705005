/*
 * Reacts to a hit on a mine: it records stats and plays a sound, waits briefly, then pushes the
 * hit body, triggers an explosion and parks the mine out of the world.
 */
using UnityEngine;
using System.Collections;

public class MineItem : CollidableItem
{
	/// <summary>
	/// Pre-explosion delay in seconds, from 0 to 0.07.
	/// </summary>
	private RandomRange _randomDelay = new RandomRange(0.0f, 0.07f);

	protected override IEnumerator CollideImpCR(BikeController bike, RiderController rider)
	{
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMineExplosion(1, bike != null);

		PrefabSingleton<GameSoundManager>.Instance.PlayMineSound();

		yield return new WaitForSeconds(_randomDelay.Pick());

		yield return new WaitForFixedUpdate();

		Rigidbody r = null;

		float force = 0.0f;

		// The bike wins over the rider, and a rider whose gadget is enabled with a rigidbody
		// pushes the gadget instead.
		if (bike != null)
		{
			force = 1000.0f;
			r = bike.Rigidbody;
		}
		else if (rider != null)
		{
			if (rider.IsGadgetEnabled && rider.Gadget.Rigidbody != null)
			{
				r = rider.Gadget.Rigidbody;
				force = 1500.0f;
			}
			else
			{
				r = rider.Rigidbody;
				force = 10000.0f;
			}
		}

		// Kinematic bodies ignore forces, so they are skipped.
		if(r != null && !r.isKinematic)
		{
			force *= Device.GetPhysicsFactor();

			// A radius of 0 applies the full force, with an upwards modifier of 2, and
			// Acceleration mode ignores mass.
			r.AddExplosionForce(force, r.worldCenterOfMass, 0.0f, 2.0f, ForceMode.Acceleration);
		}

		GameEvents.OnMineItemCollided();

		AutoSingleton<ExplosionManager>.Instance.Explode(Position, true, true, true);

		yield return new WaitForFixedUpdate();

		_transform.position = GameSettings.OutOfWorldVector;
	}
}
