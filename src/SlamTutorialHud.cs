/*
 * Slam tutorial HUD. It places a pause button and left arrow on the left, a notification and
 * meters in the centre, and a slam counter and right arrow on the right. Setup stores the bike and
 * reads the slam target from the key-value store, defaulting to 3. Setup has to run before
 * OnStart, which passes that bike to a new StuntHud. Each menu update refreshes the meters and
 * shows the slam count against the target.
 */
using UnityEngine;

public class SlamTutorialHud : GameHud
{
	const string _slamsText = "txt_slamCount";

	private BikeController _bike;
	private MetroLabel _slams;
	private int _target;

	public void Setup(BikeController bike)
	{
		_bike = bike;
		_target = Database.KeyValuesDB.Get<int>(TUTORIAL.SLAM_TARGET, 3);
	}

	protected override void OnStart()
	{
		// The StuntHud sits on its own GameObject, outside this HUD's widget tree.
		new GameObject("Stunt Hud").AddComponent<StuntHud>().Setup(_bike);
		MetroLayout root = MetroLayout.Create(Direction.horizontal);
		Add(root);
		root.Add(CreateLeftLayout().SetMass(2));
		MetroWidget center = CreateCenterLayout().SetMass(6);
		root.Add(center);
		center.Add(CreateMeters());
		root.Add(CreateRightLayout().SetMass(2));

		base.OnStart();
	}

	protected MetroLayout CreateLeftLayout()
	{
		MetroLayout left = MetroLayout.Create(Direction.vertical);

		left.Add(CreatePauseButton());
		left.Add(CreateLeftArrow().SetMass(6));
		left.SetLayer(MetroSkin.ClippedEveryplayLayer);
		return left;
	}

	MetroWidget CreateCenterLayout()
	{
		MetroLayout center = MetroLayout.Create(Direction.vertical);
		MetroWidgetNotification notif = MetroWidgetNotification.Create("txt_tutorialGameSlamNotification".Localize(), null, 1.0f);
		center.Add(notif);
		center.Add(MetroSpacer.Create(8f));

		return center;
	}

	MetroLayout CreateRightLayout()
	{
		MetroLayout right = MetroLayout.Create(Direction.vertical);
		_slams = MetroLabel.Create(_slamsText);
		_slams.SetFont(MetroSkin.FontBig);
		_slams.SetAlignment(MetroAlign.Right);
		_slams.SetOffset(new Vector3(-1f, -4));
		_slams.AddOutline();
		right.Add(_slams);
		right.Add(MetroSpacer.Create(9f));
		right.Add(CreateRightArrow());
		right.SetLayer(MetroSkin.ClippedEveryplayLayer);
		return right;
	}

	MetroWidget CreateMeters()
	{
		// Slots 0 to 2 hold the gas, nitro and megaboost meters, all placed inside one spacer.
		_meters = new MetroWidgetMeter[4];
		float height = 2.25f;
		float spacer = 1.5f;
		MetroSpacer sp = MetroSpacer.Create(spacer);
		_meters[0] = MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, spacer, height, 0, 2.5f);
		_meters[1] = MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, spacer, 2.5f, 0, 2.5f);
		_meters[2] = MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, spacer, 2.5f, 0, 2.5f);
		sp.Add(_meters[0]);
		sp.Add(_meters[1]);
		sp.Add(_meters[2]);

		return sp;
	}

	public override void LayoutChilds()
	{
		// Hiding after the base layout pass keeps the nitro and megaboost meters hidden on every
		// layout, leaving only gas shown.
		base.LayoutChilds();
		_meters[2].Hide(true);
		_meters[1].Hide(true);
	}

	protected override MetroMenuPage CreatePauseMenu()
	{
		return MetroMenuPage.Create<MetroMenuSlamTutorialPause>();
	}

	protected override void OnMenuUpdate()
	{
		base.OnMenuUpdate();
		UpdateMeters(_bike, GameMode.slammingTutorial);
		// The localized format receives the current slam count and the target, for example 1 and
		// 3.
		_slams.SetText(_slamsText.Localize(AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount, _target), null);
	}
}
