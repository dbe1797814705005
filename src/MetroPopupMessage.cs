/*
 * Setup builds the popup once, into a vertical layout: the title, the localized message wrapped to
 * the popup's width, and a row holding the button between two spacers; the short overload passes
 * txt_ok and no action.
 */
using System;
using UnityEngine;

/// <summary>
/// A title, a message and one button (OK by default) that closes the popup, then runs its action.
/// </summary>
public class MetroPopupMessage : MetroPopupPage {

	public MetroPopupMessage Setup(string title, string message) {
		return Setup(title, message, "txt_ok", null);
	}

	public MetroPopupMessage Setup(string title, string message, string button, Action onButton) {
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		Add(layout);
		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		// With the default _width of 0.8 the wrap length is 32, and mass 2 weighs the message
		// against the title's default mass of 1.
		layout.Add(MetroLabel.Create(message.Localize().Wrap(GetPopupMsgWrapLength())).SetStyle(MetroStyle.PopupMsg).SetMass(2f));
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		layout.Add(row);
		row.Add(MetroSpacer.Create());
		MetroButton ok = MetroButton.Create(button);
		ok.AddSpecialKey(KeyCode.Escape);
		ok.SetStyle(MetroStyle.Highlight);
		ok.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			if (onButton != null) {
				onButton();
			}
		};
		row.Add(ok);
		row.Add(MetroSpacer.Create());
		return this;
	}
}
