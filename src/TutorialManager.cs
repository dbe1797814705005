using System;
using UnityEngine;

public enum TutorialType {
	slamming,
	firstGame,
	lobby
}

/// <summary>
/// Shows each tutorial once (the ones shown are saved in the preferences); the slamming one waits for
/// the level TUTORIAL.SLAM_LEVEL.
/// </summary>
public class TutorialManager : AutoSingleton<TutorialManager> {

	public bool IsTutorialActive(TutorialType type) {
		if (Preference.GetString(Key(type), string.Empty) == "shown") {
			return false;
		}
		return type != TutorialType.slamming || AutoSingleton<LevelsManager>.Instance.Current.Value >= Database.KeyValuesDB.Get(TUTORIAL.SLAM_LEVEL, 2);
	}

	/// <summary>
	/// Shows the tutorial if it is still to show and hands it the continuation; otherwise runs the
	/// continuation at once, unless onlyIfShown. Returns whether it was shown.
	/// </summary>
	public bool MaybeShowTutorial(TutorialType type, Action continuation, bool onlyIfShown = false) {
		if (!IsTutorialActive(type)) {
			if (!onlyIfShown) {
				continuation();
			}
			return false;
		}
		Preference.SetString(Key(type), "shown");
		Preference.Save();
		ITutorial tutorial = (type == TutorialType.slamming) ? (ITutorial)new SlamTutorial() : (type == TutorialType.lobby) ? (ITutorial)new FirstLobbyTutorial() : new FirstGameTutorial();
		tutorial.Show(continuation);
		return true;
	}

	public static void ShowTutorialPopup(string title, string description, string button, string spriteId, float scale, Action onClose) {
		MetroPopupPage popup = MetroMenuPage.Create<MetroPopupPage>();
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		popup.Add(layout);
		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroIcon.Create(spriteId, scale).SetMass(2f));
		layout.Add(MetroLabel.Create(description.Wrap(32)).SetStyle(MetroStyle.PopupMsg).SetMass(2f));
		MetroButton ok = MetroButton.Create(button);
		ok.SetStyle(MetroStyle.Highlight);
		ok.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			onClose();
		};
		layout.Add(ok);
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}

	private static string Key(TutorialType type) {
		return "tutorial_" + type;
	}
}
