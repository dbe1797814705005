using UnityEngine;

/// <summary>
/// The current location: a random one from the Locations table, put in the scene on first use;
/// its children DustFX, GroundChunkFX (templates the wheels and the ragdoll copy) and SkidFX (the
/// skid marks' emitter) are its FX.
/// </summary>
public class LocationManager : AutoSingleton<LocationManager>
{
	private Transform _location;

	public void Create()
	{
		if (_location == null)
		{
			_location = (Instantiate(LocationFactory.CreateRandom(true).gameObject) as GameObject).transform;
		}
	}

	public Transform GetDustFXPrefab()
	{
		Create();
		return _location.Find("DustFX");
	}

	public Transform GetGroundChunkFXPrefab()
	{
		Create();
		return _location.Find("GroundChunkFX");
	}

	public EmitterController GetSkidEmitterController()
	{
		Create();
		return _location.Find("SkidFX").GetComponent<EmitterController>();
	}
}
