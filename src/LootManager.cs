/*
 * Keeps the player's amount of each item in memory as a LootInventory and writes it back as JSON
 * after every Set. On awake it reads the saved string, falling back to an empty table when nothing
 * is saved. Add and Expense both compute a new amount from Get and store it through Set. Only
 * Expense can also flush preferences to storage, and only when asked. Loading a game from the
 * cloud destroys the instance along with the inventory it read at awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's items and currencies, saved in Preference "LootManager" as {"LootInventory": {id: amount}}.
/// Every change of bucks counts as a bucks transaction.
/// </summary>
public class LootManager : AutoSingleton<LootManager> {

	public class LootInventory {

		private Dictionary<LootItem, Inventory> _items = new Dictionary<LootItem, Inventory>();

		/// <summary>
		/// Each key of the saved table becomes an item made by the factory. Its amount is read with
		/// 0 as the fallback.
		/// </summary>
		public LootInventory(Hashtable data) {
			foreach (DictionaryEntry entry in data) {
				LootItem item = LootItemFactory.Create((string)entry.Key);
				_items[item] = new Inventory(item, JsonUtil.ExtractInt(data, (string)entry.Key, 0));
			}
		}

		public bool ContainsKey(LootItem item) {
			return _items.ContainsKey(item);
		}

		public Inventory this[LootItem item] {
			get { return _items[item]; }
			set { _items[item] = value; }
		}

		public Hashtable ToJsonData() {
			Hashtable data = new Hashtable();
			// Writes the item ids as keys, the same shape the constructor reads back.
			foreach (Inventory inventory in _items.Values) {
				data[inventory.LootItem.ID] = inventory.Amount;
			}
			return data;
		}
	}

	private LootInventory _inventory;

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		// The default "{}" gives an empty table when no preference is stored yet.
		Hashtable saved = Preference.GetString("LootManager", "{}").hashtableFromJson();
		_inventory = new LootInventory(JsonUtil.ExtractHashtable(saved, "LootInventory", new Hashtable()));
		base.OnAwake();
	}

	void OnEnable() {
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
	}

	void OnDisable() {
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
	}

	void OnGameLoadedFromCloud() {
		Destroy();
	}

	public Inventory Get(LootItem item) {
		// Unknown items read as zero without being added to the inventory. KnowsItem tells the two
		// cases apart.
		return _inventory.ContainsKey(item) ? _inventory[item] : new Inventory(item, 0);
	}

	public bool KnowsItem(LootItem item) {
		return _inventory.ContainsKey(item);
	}

	public void Set(Inventory inventory) {
		_inventory[inventory.LootItem] = inventory;
		Save();
	}

	public void Add(Inventory inventory) {
		// Example: holding 5 and adding 3 stores a new Inventory of 8, which Set then saves.
		Set(new Inventory(inventory.LootItem, Get(inventory.LootItem).Amount + inventory.Amount));
		CountBucksTransaction(inventory.LootItem);
	}

	public bool CanAfford(Price price) {
		return Get(price.LootItem).Amount >= price.Amount;
	}

	/// <summary>
	/// Takes the price and continues; a price the player can't pay goes to notEnough with a retry
	/// and a cancel, and nothing is taken.
	/// </summary>
	public void Expense(Price price, Action onDone, Action<Price, Action, Action> notEnough, bool savePreferences) {
		if (!CanAfford(price)) {
			// The retry calls Expense again with the same arguments, so affordability is checked
			// again. The cancel does nothing.
			notEnough(price, delegate { Expense(price, onDone, notEnough, savePreferences); }, delegate {});
			return;
		}
		// Example: 10 bucks and a price of 4 leave 6.
		Set(new Inventory(price.LootItem, Get(price.LootItem).Amount - price.Amount));
		CountBucksTransaction(price.LootItem);
		if (savePreferences) {
			Preference.Save();
		}
		onDone();
	}

	private void CountBucksTransaction(LootItem item) {
		// Only the buck item bumps the persistence counter. Other items leave it alone.
		if (item == LootItemFactory.Create(LootItemType.buck)) {
			AutoSingleton<PersistenceManager>.Instance.BucksTransactionCount++;
		}
	}

	/// <summary>
	/// Preference.Save is not called here. Expense calls it when savePreferences is true.
	/// </summary>
	private void Save() {
		Hashtable data = new Hashtable();
		data["LootInventory"] = _inventory.ToJsonData();
		Preference.SetString("LootManager", data.toJson());
	}
}
