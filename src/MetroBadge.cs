using UnityEngine;

/// <summary>
/// A small icon with a text on it (a count), pinned to the top right corner of the zone it is given, or
/// the top left one.
/// </summary>
public class MetroBadge : MetroWidget {

	private bool _left;

	public static MetroBadge Create(string text, string spriteId, bool left, float scale) {
		MetroBadge badge = new GameObject("MetroBadge").AddComponent<MetroBadge>();
		badge._left = left;
		badge.Add(MetroIcon.Create(spriteId, scale));
		badge.Add(MetroLabel.Create(text));
		return badge;
	}

	public override void Layout(Rect zone) {
		float size = Mathf.Min(zone.width, zone.height) * 0.3f;
		base.Layout(new Rect(_left ? zone.xMin : zone.xMax - size, zone.yMax - size, size, size));
	}
}
