/// <summary>
/// Whether the device's clock may be trusted for the game's timers: it is, unless the TIMER key asks
/// for a validation by a time server, which nothing here gives.
/// </summary>
public class TimerManager : AutoSingleton<TimerManager> {

	public bool IsValidated {
		get { return Database.KeyValuesDB.Get<int>(TIMER.VALIDATION_ENABLED, 0) == 0; }
	}
}
