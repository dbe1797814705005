/*
 * Shows the slam tutorial popup; closing it loads the slamming tutorial game with the last
 * selected bike, or else the first unlocked bike.
 */
using System;

public class SlamTutorial : ITutorial
{
	#region implemented abstract members of Tutorial

	public void Show (Action continuation)
	{
		Action popupClose = new Action(delegate() {
			
			// The default argument is evaluated every time, so at least one bike must be unlocked
			// even when a saved selection exists.
			Bike unlockedBike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find(b => b.BikeConfig.BikeID == Preference.GetString("lastSelectedBike",AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0].BikeConfig.BikeID));
			
			if(unlockedBike == null)
			{
				unlockedBike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
			}
			
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(unlockedBike, GameMode.slammingTutorial, continuation));

		});

		TutorialManager.ShowTutorialPopup(
			"txt_tutorialGameSlamLevelUpPopupTitle".Localize(),
			"txt_tutorialGameSlamLevelUpPopupDescription".Localize(),
			"txt_drivingTest".Localize(),
			TutorialSpriteID.SLAMTUTORIAL01,
			0.65f,
			popupClose
		);
	}
	#endregion
}
