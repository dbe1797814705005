using UnityEngine;

/// <summary>
/// The main menu's timed-run button: a tap starts a run through FrenzyModeManager, which says why
/// when there is none. It shows the time until the next run, or a badge with the runs available.
/// </summary>
public class MetroButtonFrenzy : MetroButton {

	private MetroLabel _timer;
	private MetroBadge _badge;

	public static MetroButtonFrenzy Create() {
		MetroButtonFrenzy button = new GameObject("MetroButtonFrenzy").AddComponent<MetroButtonFrenzy>();
		MetroLayout l = MetroLayout.Create(Direction.vertical);
		button.Add(l);
		l.Add(MetroSkin.CreateSquareButtonLayout("txt_mainFrenzy", MenuSpriteID.ICONSTARS, 2f, MetroStyle.SmallWhiteSquareButtonLabel).SetMass(3f));
		button._timer = MetroLabel.Create(string.Empty);
		button._timer.SetFont(MetroSkin.FontVerySmall);
		l.Add(button._timer);
		button._badge = MetroBadge.Create(string.Empty, MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f);
		button.Add(button._badge);
		button.OnButtonClicked += delegate {
			AutoSingleton<FrenzyModeManager>.Instance.HandleAccess();
		};
		return button;
	}

	private void Update() {
		string timer = AutoSingleton<FrenzyModeManager>.Instance.GetTimerString();
		_timer.SetText((timer == string.Empty) ? string.Empty : "txt_frenzyBtnTimer".Localize() + "\n" + timer);
		_badge.SetActive(timer == string.Empty);
		if (timer == string.Empty) {
			_badge.GetComponentInChildren<MetroLabel>().SetText(AutoSingleton<FrenzyModeManager>.Instance.GetBadgeCaption());
		}
	}
}
