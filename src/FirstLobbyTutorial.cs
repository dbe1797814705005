/*
 * Shows a localized lobby tutorial popup with an OK button, the lobby sprite and a 0.65 scale.
 */
using System;

public class FirstLobbyTutorial : ITutorial
{
	#region implemented abstract members of Tutorial
	public void Show(Action continuation)
	{
		string title = "txt_tutorialPopupLobbyTitle".Localize();
		string description = "txt_tutorialPopupLobbyDescription".Localize();
		string okLabel = "txt_ok".Localize();
		string sprite = TutorialSpriteID.TUTORIALLOBBY;
		float scale = 0.65f;
		// The continuation is handed to TutorialManager, so what follows depends on when the popup
		// invokes it.
		TutorialManager.ShowTutorialPopup(title, description, okLabel, sprite, scale, continuation);
	}
	#endregion
}
