/*
 * Setup must be called before Start so that OnStart knows the mode. OnStart adds a button for each
 * unlocked bike plus a back button, and the base then lays them out.
 */
using UnityEngine;

/// <summary>
/// The player's unlocked bikes, a button each: the one tapped becomes the last selected bike (and in single
/// player is ridden).
/// </summary>
public class MetroMenuSelectBike : MetroMenuPage {

	private GameMode _gameMode;

	public void Setup(GameMode gameMode) {
		_gameMode = gameMode;
	}

	protected override void OnStart() {
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		MetroLayout bikes = MetroLayout.Create(Direction.horizontal);
		bikes.SetMass(4f);
		root.Add(bikes);
		foreach (Bike bike in AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()) {
			// Each button's delegate uses this iteration's id and bike.
			string bikeId = bike.BikeConfig.BikeID;
			MetroButton button = MetroButton.Create(bike.BikeConfig.DisplayName);
			button.OnButtonClicked += delegate {
				Preference.SetString("lastSelectedBike", bikeId);
				// The choice is written to storage before the mode check, so it is kept in every
				// mode, even one that starts nothing.
				Preference.Save();
				// Only a rematch or single player starts something. Any other mode just saves the
				// choice.
				if (_gameMode == GameMode.multiplayerRematch) {
					AutoSingleton<BackendMatchupManager>.Instance.Rematch(bike);
					// The overlay stays on top while the rematch request runs.
					AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
				} else if (_gameMode == GameMode.single) {
					AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(bike, GameMode.single, null));
				}
			};
			bikes.Add(button);
		}
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		back.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fade);
		};
		root.Add(back);
		// Called last so the base lays out the buttons added above.
		base.OnStart();
	}
}
