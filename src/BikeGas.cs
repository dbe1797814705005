using UnityEngine;

/// <summary>
/// The bike's tank: full at the start (the settings' _gasFullAmount, in seconds of riding), it runs
/// down while the bike rides and is topped up by gas pickups.
/// </summary>
public class BikeGas : MonoBehaviour
{
	private BikeController _bike;
	private float _gas;

	public float Gas01
	{
		get { return _gas / _bike.Settings._gasFullAmount; }
	}

	void Awake()
	{
		_bike = GetComponent<BikeController>();
		_gas = _bike.Settings._gasFullAmount;
	}

	void FixedUpdate()
	{
		if (!_bike.IsCrashed() && !_bike.IsInSetup)
		{
			_gas = Mathf.Max(0f, _gas - Time.fixedDeltaTime);
		}
	}

	public void AddGas(float amount)
	{
		_gas = Mathf.Min(_gas + amount, _bike.Settings._gasFullAmount);
	}

	public bool HasGas()
	{
		return _gas > 0f;
	}
}
