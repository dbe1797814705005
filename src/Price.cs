using System.Collections;

/// <summary>
/// An amount of one loot item, read from JSON as {"LootItemID": "buck", "Amount": 500}.
/// </summary>
public class Price {

	public Price(LootItem lootItem, int amount) {
		LootItem = lootItem;
		Amount = amount;
	}

	public LootItem LootItem { get; private set; }
	public int Amount { get; private set; }

	public static Price FromJsonData(Hashtable data) {
		return new Price(LootItemFactory.Create(JsonUtil.ExtractString(data, "LootItemID", string.Empty, true)), JsonUtil.ExtractInt(data, "Amount", 0, true));
	}
}
