using System;
using UnityEngine;

/// <summary>
/// A closed crate; a tap opens it, once: the crate gives way to the reward's widget and its name and
/// amount, then the action runs.
/// </summary>
public class MetroWidgetCrate : MetroButton {

	public static MetroWidgetCrate Create(Reward reward, Action onClick, float scale) {
		MetroWidgetCrate crate = new GameObject("MetroWidgetCrate").AddComponent<MetroWidgetCrate>();
		MetroIcon closed = MetroIcon.Create(GameSpriteID.CRATE, scale);
		crate.Add(closed);
		Action open = null;
		open = delegate {
			crate.OnButtonClicked -= open;
			closed.Destroy();
			MetroLayout content = MetroLayout.Create(Direction.vertical);
			crate.Add(content);
			content.Add(reward.GetWidget(scale).SetMass(2f));
			content.Add(MetroLabel.Create(reward.GetName() + " x" + reward.GetAmount()));
			crate.Reflow();
			onClick();
		};
		crate.OnButtonClicked += open;
		return crate;
	}
}
