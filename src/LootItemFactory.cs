using System.Collections.Generic;

public enum LootItemType {
	buck,
	star,
	starDoubler
}

/// <summary>
/// Hands out one LootItem per ID, so an item named by type or by ID is the same object.
/// </summary>
public static class LootItemFactory {

	private static Dictionary<string, LootItem> _items = new Dictionary<string, LootItem>();

	public static LootItem Create(LootItemType type) {
		return Create(type.ToString());
	}

	public static LootItem Create(string id) {
		LootItem item;
		if (!_items.TryGetValue(id, out item)) {
			item = new LootItem(id);
			_items[ id ] = item;
		}
		return item;
	}
}
