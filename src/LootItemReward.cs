/*
 * Wraps an Inventory, which is a loot item plus an amount, as a weighted reward. Redeem adds the
 * inventory through the LootManager, and Expense charges the same item and amount. ToJson nests
 * the inventory's own JSON next to the weight and the type tag.
 */
using System;
using System.Collections;

public class LootItemReward : Reward
{
    public LootItemReward(int weight, Inventory inventory) : base(weight)
    {
        this.Inventory = inventory;
    }

    public Inventory Inventory { get; private set; }

    public override int GetAmount()
    {
        return this.Inventory.Amount;
    }

    public override UnityEngine.GameObject GetPrefab()
    {
        return this.Inventory.LootItem.Prefab;
    }

    public override MetroWidget GetWidget(float scale)
    {
        // Passes the loot item's prefab reference straight through rather than an instance, and a
        // null prefab yields an empty spacer widget.
        UnityEngine.GameObject prefab = this.GetPrefab();
        if (prefab != null)
        {
            return MetroIcon.Create(prefab, scale);
        }
        return MetroSpacer.Create();
    }

    public override Hashtable ToJson()
    {
        Hashtable data = new Hashtable();
        data["Weight"] = this.Weight;
        data["RewardType"] = RewardType.lootItemReward.ToString();
        data["Inventory"] = this.Inventory.ToJsonData();
        return data;
    }

    public override string GetName()
    {
        if (this.Inventory != null)
        {
            // The name is the localized loot item ID, while ToString uses the raw ID.
            return this.Inventory.LootItem.ID.Localize();
        }
        return string.Empty;
    }

    public override void Redeem()
    {
        if (this.Inventory != null)
        {
            AutoSingleton<LootManager>.Instance.Add(this.Inventory);
        }
    }

    public override void Expense()
    {
        if (this.Inventory != null)
        {
            // Charges a Price built from the same item and amount that Redeem adds, and both
            // callbacks given here have empty bodies.
            AutoSingleton<LootManager>.Instance.Expense(new Price(this.Inventory.LootItem, this.Inventory.Amount), delegate
            {
            }, delegate (Price p, Action cont, Action fail)
            {
            }, true);
        }
    }

    public override void LogSourceEvent(string sourceType)
    {
    }

    public override string ToString()
    {
        return this.Inventory.LootItem.ID + " - " + this.Inventory.Amount;
    }
}
