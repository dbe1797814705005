using UnityEngine;

/// <summary>
/// A message over the game, with an icon before it when one is given.
/// </summary>
public class MetroWidgetNotification : MetroLayout {

	public static MetroWidgetNotification Create(string text, string spriteId, float scale) {
		MetroWidgetNotification notification = new GameObject("MetroWidgetNotification").AddComponent<MetroWidgetNotification>();
		notification._direction = Direction.horizontal;
		if (spriteId != null) {
			notification.Add(MetroIcon.Create(spriteId, scale));
		}
		MetroLabel label = MetroLabel.Create(text);
		label.SetScale(scale);
		label.AddOutline();
		notification.Add(label);
		return notification;
	}
}
