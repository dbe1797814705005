using UnityEngine;

/// <summary>
/// An amount of a currency, with its icon; AddInventory counts in what the player receives.
/// </summary>
public class MetroWidgetInventory : MetroLayout {

	private int _amount;
	private MetroLabel _label;

	public static MetroWidgetInventory Create(string spriteId, int amount) {
		MetroWidgetInventory widget = new GameObject("MetroWidgetInventory").AddComponent<MetroWidgetInventory>();
		widget._direction = Direction.horizontal;
		widget._amount = amount;
		widget.Add(MetroIcon.Create(spriteId, 1f));
		widget._label = MetroLabel.Create(amount.ToString());
		widget.Add(widget._label);
		return widget;
	}

	public void AddInventory(Inventory inventory) {
		_amount += inventory.Amount;
		_label.SetText(_amount.ToString());
	}
}
