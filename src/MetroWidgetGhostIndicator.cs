using UnityEngine;

/// <summary>
/// Hangs over a ghost rider in the world: an arrow down to it, its helmet, its name and the distance
/// it reached, if any. Goes with the ghost.
/// </summary>
public class MetroWidgetGhostIndicator : MetroWidget {

	private Transform _target;

	public static MetroWidgetGhostIndicator Create(Transform target, string name, string spriteId, int distance) {
		MetroWidgetGhostIndicator indicator = new GameObject("MetroWidgetGhostIndicator").AddComponent<MetroWidgetGhostIndicator>();
		indicator._target = target;
		MetroLayout l = MetroLayout.Create(Direction.vertical);
		indicator.Add(l);
		l.Add(MetroLabel.Create(name).SetFont(MetroSkin.FontVerySmall));
		if (distance > 0) {
			l.Add(MetroLabel.Create(distance + " m").SetFont(MetroSkin.FontVerySmall));
		}
		l.Add(MetroIcon.Create(spriteId, 0.5f));
		l.Add(MetroIcon.Create(GameSpriteID.GHOSTARROW, 0.5f));
		indicator.Layout(new Rect(-1f, -2f, 2f, 4f));
		return indicator;
	}

	private void LateUpdate() {
		if (_target == null) {
			Destroy();
		} else {
			transform.position = _target.position + new Vector3(0f, 3f, 0f);
		}
	}
}
