using UnityEngine;

/// <summary>
/// One kind of item or currency the player can hold, named by its ID. Its prefab is loaded on
/// first use from the path in the LootItems table.
/// </summary>
public class LootItem {

	private GameObject _prefab;

	public LootItem(string id) {
		ID = id;
	}

	public string ID { get; private set; }

	public GameObject Prefab {
		get {
			if (_prefab == null) {
				_prefab = Resources.Load(Database.LootItemsDB.GetLootItemConfig(ID).Prefab) as GameObject;
			}
			return _prefab;
		}
	}
}
