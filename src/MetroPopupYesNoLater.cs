using System;
using UnityEngine;

/// <summary>
/// A question with Yes and No buttons (icons optional), and a Later button that only closes it when a
/// label is given for it. The callers decide what Yes and No do, closing included.
/// </summary>
public class MetroPopupYesNoLater : MetroPopupPage {

	private MetroButton _yes;
	private MetroButton _no;

	public MetroPopupYesNoLater Setup(string title, string message, string yes, string no, bool escapeIsNo) {
		return Setup(title, message, yes, null, no, null, escapeIsNo, null);
	}

	public MetroPopupYesNoLater Setup(string title, string message, string yes, string yesIcon, string no, string noIcon, bool escapeIsNo, string later) {
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		Add(layout);
		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroLabel.Create(message.Localize().Wrap(GetPopupMsgWrapLength())).SetStyle(MetroStyle.PopupMsg).SetMass(2f));
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		layout.Add(row);
		_no = CreateButton(no, noIcon);
		row.Add(_no);
		if (escapeIsNo) {
			_no.AddSpecialKey(KeyCode.Escape);
		}
		if (later != null) {
			MetroButton laterButton = MetroButton.Create(later);
			laterButton.OnButtonClicked += delegate {
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			};
			row.Add(laterButton);
		}
		_yes = CreateButton(yes, yesIcon);
		_yes.SetStyle(MetroStyle.Highlight);
		row.Add(_yes);
		return this;
	}

	public void OnButtonYes(Action action) {
		_yes.OnButtonClicked += action;
	}

	public void OnButtonNo(Action action) {
		_no.OnButtonClicked += action;
	}

	private MetroButton CreateButton(string label, string spriteId) {
		return (spriteId == null) ? MetroButton.Create(label) : MetroSkin.CreateMenuButton(label, spriteId, 1f, true);
	}
}
