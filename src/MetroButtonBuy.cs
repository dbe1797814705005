using System;
using UnityEngine;

/// <summary>
/// A button showing what it buys and its price: a tap pays the price, then runs the action; a price
/// the player can't pay opens the store for its currency, and the purchase is tried again after a
/// successful one.
/// </summary>
public class MetroButtonBuy : MetroButton {

	public static MetroButtonBuy Create(string label, Price price, Action onBought, bool savePreferences) {
		return Create(label, price, onBought, savePreferences, false, null);
	}

	public static MetroButtonBuy Create(string label, Price price, Action onBought, bool savePreferences, bool split, string spriteId) {
		MetroButtonBuy button = new GameObject("MetroButtonBuy").AddComponent<MetroButtonBuy>();
		MetroLayout layout = MetroLayout.Create(split ? Direction.horizontal : Direction.vertical);
		button.Add(layout);
		if (spriteId != null) {
			layout.Add(MetroIcon.Create(spriteId, 1f));
		}
		layout.Add(MetroLabel.Create(label));
		layout.Add(MetroWidgetPrice.Create(price, true, 1f));
		button.OnButtonClicked += delegate {
			AutoSingleton<LootManager>.Instance.Expense(price, onBought, OpenStore, savePreferences);
		};
		return button;
	}

	private static void OpenStore(Price price, Action onSuccess, Action onFailure) {
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuIAP>().Setup(price, onSuccess, onFailure), MetroAnimation.popup);
	}
}
