using UnityEngine;

/// <summary>
/// An amount of a currency: the number and the currency's icon side by side.
/// </summary>
public class MetroWidgetPrice : MetroLayout {

	public static MetroWidgetPrice Create(Price price, bool iconFirst, float scale) {
		MetroWidgetPrice widget = new GameObject("MetroWidgetPrice").AddComponent<MetroWidgetPrice>();
		widget._direction = Direction.horizontal;
		MetroIcon icon = MetroIcon.Create((price.LootItem.ID == "buck") ? MenuSpriteID.ICONBUCKS : MenuSpriteID.ICONSTARS, scale);
		MetroLabel amount = MetroLabel.Create(price.Amount.ToString());
		amount.SetFont(MetroSkin.FontSmall * scale);
		if (iconFirst) {
			widget.Add(icon);
		}
		widget.Add(amount);
		if (!iconFirst) {
			widget.Add(icon);
		}
		return widget;
	}
}
