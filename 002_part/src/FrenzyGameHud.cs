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
		new GameObject("Stunt Hud").AddComponent<StuntHud>().Setup(_bike);
		MetroLayout root = MetroLayout.Create(Direction.horizontal);
		Add(root);
		MetroLayout left = MetroLayout.Create(Direction.vertical);
		left.Add(CreatePauseButton());
		left.Add(CreateLeftArrow().SetMass(6f));
		root.Add(left.SetMass(2f));
		MetroLayout center = MetroLayout.Create(Direction.vertical);
		root.Add(center.SetMass(6f));
		_timeLeft = MetroLabel.Create(string.Empty);
		_timeLeft.SetFont(MetroSkin.FontBig);
		_timeLeft.AddOutline();
		center.Add(_timeLeft);
		_meters = new MetroWidgetMeter[] {
			MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, 1.5f, 2.5f, 100, 2.5f),
			MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, 1.5f, 2.5f, 0, 2.5f),
			MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, 1.5f, 2.5f, 0, 2.5f)
		};
		foreach (MetroWidgetMeter meter in _meters) {
			center.Add(meter);
		}
		center.Add(MetroSpacer.Create(6f));
		MetroLayout right = MetroLayout.Create(Direction.vertical);
		right.Add(MetroSpacer.Create());
		right.Add(CreateRightArrow().SetMass(6f));
		root.Add(right.SetMass(2f));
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
