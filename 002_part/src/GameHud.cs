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

	protected void UpdateMeters(BikeController bike, GameMode mode) {
		_meters[0].SetValue(bike.BikeGas.Gas01);
		_meters[1].SetValue(bike.BikeBoost.Boost01);
		_meters[2].SetValue(bike.BikeBoost.MegaBoost01);
	}
}
