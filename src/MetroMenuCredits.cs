/*
 * Builds the credits page as a vertical layout: a credits widget sized from half the screen height
 * takes 8 parts of the height, and a bottom row holding a spacer and a back button takes 2.
 */
using UnityEngine;

public class MetroMenuCredits : MetroMenuPage
{
	public MetroMenuCredits()
	{
	}

	protected override void OnStart()
	{
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		MetroWidget credits = MetroWidgetCredits.Create(PrefabSingleton<CameraGUI>.Instance.HalfScreenHeight);
		credits.SetMass(8);
		root.Add(credits);
		MetroLayout bottom = MetroLayout.Create(Direction.horizontal);
		bottom.SetMass(2);
		root.Add(bottom);
		bottom.Add(MetroSpacer.Create(4));
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		bottom.Add(back);
		// Back, or Escape, replaces this page with the options page instead of popping it, sliding
		// left.
		back.OnButtonClicked += () => {
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.slideLeft);
		};
		base.OnStart();
	}
}
