/*
 * Splits a zone among child widgets in proportion to their masses. LayoutChilds first sums the
 * masses, then walks the children in list order, giving each its share of the width or height. A
 * running offset places each slice right after the previous one.
 */
using UnityEngine;

public enum Direction {
	horizontal,
	vertical
}

/// <summary>
/// Shares its zone among its children by mass along its direction: left to right, or top to bottom.
/// </summary>
public class MetroLayout : MetroWidget {

	protected Direction _direction;

	public static MetroLayout Create(Direction direction) {
		return Create("MetroLayout", direction);
	}

	public static MetroLayout Create(string name, Direction direction) {
		MetroLayout layout = new GameObject(name).AddComponent<MetroLayout>();
		layout._direction = direction;
		return layout;
	}

	public override void LayoutChilds() {
		float total = 0f;
		foreach (MetroWidget child in _childs) {
			total += child._mass;
		}
		float at = 0f;
		foreach (MetroWidget child in _childs) {
			// A total mass of zero gives every child an empty slice instead of dividing by zero.
			float share = (total > 0f) ? child._mass / total : 0f;
			Rect zone = _childsZone;
			if (_direction == Direction.horizontal) {
				// Example: masses 1 and 3 in a width of 100 give offsets 0 and 25 with widths 25
				// and 75.
				child.Layout(new Rect(zone.x + zone.width * at, zone.y, zone.width * share, zone.height));
			} else {
				// Counts down from yMax, so the first child ends up on top.
				child.Layout(new Rect(zone.x, zone.yMax - zone.height * (at + share), zone.width, zone.height * share));
			}
			at += share;
		}
	}
}
