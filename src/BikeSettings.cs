/*
 * Derives a bike's tuning from its config and its paint job. Each upgradable stat adds the two
 * levels, divides by the max level, clamps the result to 0 to 1 and scales the default. Max speed,
 * mass and suspension are copied straight from the config.
 */
using UnityEngine;

public class BikeSettings
{
	private int _maxLevel = 20;
	public float _mass = 200.0f;
	public float _angularDrag = 0.05f;
	public float _gasFullAmount = 20.0f;
	public float _boostAcceleration = 1.25f;
	public float _boostExtraFactor = 1.0f;
	public float _megaBoostFactor = 4.0f;
	public float _tiltVelocity = 6.0f;
	public float _tiltOppositeBoost = 1.3f;
	public float _tiltVelocityLimit = 4.0f;
	public float _maxSpeed = 40.0f;
	public float _motorTorque = 35.0f;
	public float _brakeTorque = 100.0f;
	public float _slamForce = -0.5f;
	public float _suspensionDistance = 0.2f;
	public float _suspensionSpring = 4000.0f;
	public float _suspensionDamper = 200.0f;
	public float _magnetReach = 3.0f;

	public static BikeSettings Create(Bike bike)
	{
		var settings = new BikeSettings();

		// The database default of 15 replaces the field's 20 for every later factor.
		settings._maxLevel = Database.KeyValuesDB.Get<int>(STATS.MAX_VALUE, 15);
		// Gas
		{
			var level = bike.BikeConfig.Gas + bike.PaintJobConfig.Gas;
			var factor = Mathf.Clamp01((float)level / (float)settings._maxLevel);
			// At most this doubles the tank. For example, 9 levels out of 15 give a factor of 0.6,
			// so 20 becomes 32.
			settings._gasFullAmount *= 1.0f + factor;
		}

		// Speed
		settings.SetupSpeed (bike);

		// Flip
		settings.SetupFlip (bike);

		// Boost
		settings.SetupBoost (bike);

		// MegaBoost
		settings._megaBoostFactor = 
			Database.KeyValuesDB.Get<float>(BIKE.MEGA_BOOST_FACTOR, settings._megaBoostFactor);

		// Slam
		{
			var level = bike.BikeConfig.Slam + bike.PaintJobConfig.Slam;
			var factor = Mathf.Clamp01((float)level / (float)settings._maxLevel);
			// The force stays negative and grows by up to 130 percent, from -0.5 to -1.15.
			settings._slamForce *= 1.0f + (1.3f * factor);
		}

		// MaxSpeed
		settings._maxSpeed = bike.BikeConfig.MaxSpeed + 
			bike.PaintJobConfig.MaxSpeed;

		settings._mass = bike.BikeConfig.Mass;
		settings._suspensionDistance = bike.BikeConfig.SuspensionDistance;
		settings._suspensionSpring = bike.BikeConfig.SuspensionSpring;
		settings._suspensionDamper = bike.BikeConfig.SuspensionDamper;
		return settings;
	}

	/// <summary>
	/// The level raises the base torque by up to 100 percent. For example, 6 + 3 levels out of 15
	/// give 35 × 1.6 = 56. Each Setup method multiplies the current values, so a second call
	/// compounds on the first.
	/// </summary>
	public void SetupSpeed(Bike bike, int extra = 0)
	{
		var level = bike.BikeConfig.Speed + 
			bike.PaintJobConfig.Speed + extra;
		var factor = Mathf.Clamp01((float)level / (float)this._maxLevel);
		this._motorTorque *= 1.0f + factor;
	}

	public void SetupFlip(Bike bike, int extra = 0)
	{
		var level = bike.BikeConfig.Flip + 
			bike.PaintJobConfig.Flip + extra;
		var factor = Mathf.Clamp01((float)level / (float)this._maxLevel);
		// Full flip level raises the three tilt values by 37.5, 40 and 32.5 percent.
		this._tiltVelocity *= 1.0f + (0.375f * factor);
		this._tiltOppositeBoost *= 1.0f + (0.4f * factor);
		this._tiltVelocityLimit *= 1.0f + (0.325f * factor);
	}

	public void SetupBoost(Bike bike, int extra = 0)
	{
		var level = bike.BikeConfig.Boost + bike.PaintJobConfig.Boost + extra;
		var factor = Mathf.Clamp01((float)level / (float)this._maxLevel);
		// Boost acceleration and the extra boost factor (used by BikeBoost for boost seconds) each
		// rise by up to 40 percent.
		this._boostAcceleration *= 1.0f + (0.4f * factor);
		this._boostExtraFactor *= 1.0f + (0.4f * factor);
	}
}
