using UnityEngine;

/// <summary>
/// The timed run's HUD: the time left above the meters, the pause button and the arrows.
/// </summary>
public class FrenzyGameHud : GameHud {

	private BikeController _bike;
	private MetroLabel _timeLeft;

	public void Setup(BikeController bike) {
		_bike = bike;
	}

	protected override void OnStart() {
		_timeLeft = MetroLabel.Create(string.Empty);
		_timeLeft.SetFont(MetroSkin.FontBig);
		_timeLeft.AddOutline();
		CreateLayout(_bike, _timeLeft).Add(MetroSpacer.Create(6f));
		base.OnStart();
	}

	protected override MetroMenuPage CreatePauseMenu() {
		return MetroMenuPage.Create<MetroMenuFrenzyPause>().Setup(_bike.Bike);
	}

	protected override void OnMenuUpdate() {
		UpdateMeters(_bike, GameMode.frenzy);
		float timer = Database.KeyValuesDB.Get(FRENZY.TIMER, 45f);
		float left = Mathf.Clamp(timer - AutoSingleton<FrenzyGameManager>.Instance.GetGameTimer(), 0f, timer);
		_timeLeft.SetText(TimeUtil.FormatBuilder(Mathf.CeilToInt(left)));
	}
}
