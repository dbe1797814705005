using System.Collections;

/// <summary>
/// An amount of one loot item the player holds or receives, as JSON {"LootItemID": "buck", "Amount": 500}.
/// </summary>
public class Inventory {

	public Inventory(LootItem lootItem, int amount) {
		LootItem = lootItem;
		Amount = amount;
	}

	public Inventory(Hashtable data) : this(LootItemFactory.Create(JsonUtil.ExtractString(data, "LootItemID", string.Empty, true)), JsonUtil.ExtractInt(data, "Amount", 0, true)) {
	}

	public LootItem LootItem { get; private set; }
	public int Amount { get; private set; }

	public Hashtable ToJsonData() {
		Hashtable data = new Hashtable();
		data["LootItemID"] = LootItem.ID;
		data["Amount"] = Amount;
		return data;
	}
}
