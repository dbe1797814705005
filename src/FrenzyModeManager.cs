using System;

/// <summary>
/// The gate of the timed runs: a run may start when the clock is trusted and the next-run time, set
/// FRENZY.NEXT_RUN_HOUR hours after the last run started and saved, has passed.
/// </summary>
public class FrenzyModeManager : AutoSingleton<FrenzyModeManager> {

	private PersistentString _nextRun = new PersistentString("FrenzyNextRun", "0");

	/// <summary>
	/// Starts a run through the loader when one is available; otherwise a popup says why.
	/// </summary>
	public bool HandleAccess() {
		string timer = GetTimerString();
		if (!AutoSingleton<TimerManager>.Instance.IsValidated || timer != string.Empty) {
			string message = (timer != string.Empty) ? "txt_frenzyBtnTimer".Localize() + " " + timer : string.Empty;
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_frenzyRunUnavailable", message), MetroAnimation.popup);
			return false;
		}
		_nextRun.Set(DateTime.UtcNow.AddHours(Database.KeyValuesDB.Get(FRENZY.NEXT_RUN_HOUR, 1f)).Ticks.ToString());
		Preference.Save();
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(null, GameMode.frenzy, null));
		return true;
	}

	public string GetTimerString() {
		double seconds = (new DateTime(long.Parse(_nextRun.Get()), DateTimeKind.Utc) - DateTime.UtcNow).TotalSeconds;
		return (seconds > 0) ? TimeUtil.FormatBuilder((int)Math.Ceiling(seconds)) : string.Empty;
	}

	public string GetBadgeCaption() {
		return (GetTimerString() == string.Empty) ? "1" : "0";
	}
}
