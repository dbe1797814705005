/*
 * Builds the options page in OnStart: a title, a credits button that replaces this page with the
 * credits page, and a back button.
 */
using UnityEngine;

/// <summary>
/// The options: the way to the credits, and back to the page below.
/// </summary>
public class MetroMenuOptions : MetroMenuPage {

	protected override void OnStart() {
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		root.Add(MetroLabel.Create("txt_options").SetStyle(MetroStyle.UnderlinedCenteredTitle));
		MetroButton credits = MetroButton.Create("txt_credits");
		credits.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuCredits>(), MetroAnimation.slideLeft);
		};
		root.Add(credits);
		MetroButton back = MetroButton.Create("txt_back");
		// Escape triggers the same pop as a tap.
		back.AddSpecialKey(KeyCode.Escape);
		back.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fade);
		};
		root.Add(back);
		// Called last so the base lays out the widgets added above.
		base.OnStart();
	}
}
