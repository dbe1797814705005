/*
 * Create sets the horizontal direction itself and adds the XP widget, then the bucks and stars
 * inventory widgets, keeping each in a property so they can be updated after creation.
 */
using UnityEngine;

/// <summary>
/// The player's level and XP, bucks and stars, across the top of a page.
/// </summary>
public class MetroStatusBar : MetroLayout {

	public MetroWidgetXP XPWidget { get; private set; }

	public MetroWidgetInventory BucksWidget { get; private set; }

	public MetroWidgetInventory StarsWidget { get; private set; }

	public static MetroStatusBar Create(Level level, int stamps, int bucks, int stars, bool showStamps) {
		MetroStatusBar bar = new GameObject("MetroStatusBar").AddComponent<MetroStatusBar>();
		bar._direction = Direction.horizontal;
		bar.XPWidget = MetroWidgetXP.Create(level);
		// Mass 2 gives the XP twice the share of each currency widget.
		bar.Add(bar.XPWidget.SetMass(2f));
		bar.BucksWidget = MetroWidgetInventory.Create(MenuSpriteID.ICONBUCKS, bucks);
		bar.Add(bar.BucksWidget);
		bar.StarsWidget = MetroWidgetInventory.Create(MenuSpriteID.ICONSTARS, stars);
		bar.Add(bar.StarsWidget);
		return bar;
	}
}
