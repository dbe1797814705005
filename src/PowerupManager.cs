using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The power-ups in force: one activated lasts its Duration from the Powerups table.
/// </summary>
public class PowerupManager : AutoSingleton<PowerupManager>
{
	private Dictionary<PowerupID, float> _endTimes = new Dictionary<PowerupID, float>();

	public void Activate(PowerupID id)
	{
		_endTimes[id] = Time.time + Database.PowerupsDB.GetPowerupConfig(id).Duration;
	}

	public bool IsPowerupActivated(PowerupID id)
	{
		return _endTimes.ContainsKey(id) && Time.time < _endTimes[id];
	}
}
