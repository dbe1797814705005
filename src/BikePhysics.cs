/*
 * Loads three physic materials from Resources on first access and caches them. This singleton's
 * object survives scene loads.
 */
using UnityEngine;

public class BikePhysics : AutoSingleton<BikePhysics>
{
	private PhysicMaterial _bumper;
	private PhysicMaterial _tire;
	private PhysicMaterial _ground;

	public PhysicMaterial Bumper
	{
		get
		{
			if (_bumper == null)
			{
				_bumper = Resources.Load("Bumper") as PhysicMaterial;
			}
			return _bumper;
		}
	}

	public PhysicMaterial Tire
	{
		get
		{
			if (_tire == null)
			{
				_tire = Resources.Load("Tire") as PhysicMaterial;
			}
			return _tire;
		}
	}

	public PhysicMaterial Ground
	{
		get
		{
			if (_ground == null)
			{
				_ground = Resources.Load("Ground") as PhysicMaterial;
			}
			return _ground;
		}
	}

	protected override void OnAwake()
	{
		// Marked persistent before the base awake runs, so the cached materials stay with it
		// across scenes.
		DontDestroyOnLoad(gameObject);
		base.OnAwake();
	}
}
