using UnityEngine;

/// <summary>
/// Base of the in-game HUDs: the pause button (or Escape) pushing the page CreatePauseMenu gives, the
/// arrows over the left and right halves of the screen the bike's input reads as tilt, and the gas,
/// boost and mega boost meters.
/// </summary>
public abstract class GameHud : MetroMenuPage {

	protected MetroWidgetMeter[] _meters;

	protected abstract MetroMenuPage CreatePauseMenu();

	protected MetroWidget CreatePauseButton() {
		MetroButton button = MetroButton.Create();
		button.Add(MetroIcon.Create(GameSpriteID.BUTTONPAUSE, 1f));
		button.AddSpecialKey(KeyCode.Escape);
		button.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Push(CreatePauseMenu(), MetroAnimation.popup);
		};
		return button;
	}

	protected MetroWidget CreateLeftArrow() {
		return MetroIcon.Create(GameSpriteID.GREENARROW01, 1f);
	}

	protected MetroWidget CreateRightArrow() {
		MetroIcon arrow = MetroIcon.Create(GameSpriteID.GREENARROW01, 1f);
		arrow.transform.localScale = new Vector3(-1f, 1f, 1f);
		return arrow;
	}

	/// <summary>
	/// The stunt HUD, then the pause button and left arrow, the top widget over the meters, and the
	/// right arrow; returns the middle column for what goes below the meters.
	/// </summary>
	protected MetroLayout CreateLayout(BikeController bike, MetroWidget top) {
		new GameObject("Stunt Hud").AddComponent<StuntHud>().Setup(bike);
		MetroLayout root = MetroLayout.Create(Direction.horizontal);
		Add(root);
		MetroLayout left = MetroLayout.Create(Direction.vertical);
		left.Add(CreatePauseButton());
		left.Add(CreateLeftArrow().SetMass(6f));
		root.Add(left.SetMass(2f));
		MetroLayout center = MetroLayout.Create(Direction.vertical);
		root.Add(center.SetMass(6f));
		center.Add(top);
		_meters = new MetroWidgetMeter[] {
			MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, 1.5f, 2.5f, 100, 2.5f),
			MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, 1.5f, 2.5f, 0, 2.5f),
			MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, 1.5f, 2.5f, 0, 2.5f)
		};
		foreach (MetroWidgetMeter meter in _meters) {
			center.Add(meter);
		}
		MetroLayout right = MetroLayout.Create(Direction.vertical);
		right.Add(MetroSpacer.Create());
		right.Add(CreateRightArrow().SetMass(6f));
		root.Add(right.SetMass(2f));
		return center;
	}

	protected void UpdateMeters(BikeController bike, GameMode mode) {
		_meters[0].SetValue(bike.BikeGas.Gas01);
		_meters[1].SetValue(bike.BikeBoost.Boost01);
		_meters[2].SetValue(bike.BikeBoost.MegaBoost01);
	}
}
