using UnityEngine;

/// <summary>
/// A sprite, named by its sprite id, shown by an engine SpriteRenderer; or a copy of a prefab.
/// </summary>
public class MetroIcon : MetroWidget {

	public static MetroIcon Create(string spriteId, float scale) {
		MetroIcon icon = new GameObject("MetroIcon").AddComponent<MetroIcon>();
		icon.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load(spriteId, typeof(Sprite)) as Sprite;
		icon.SetScale(scale);
		return icon;
	}

	public static MetroIcon Create(GameObject prefab, float scale) {
		MetroIcon icon = new GameObject("MetroIcon").AddComponent<MetroIcon>();
		GameObject model = (GameObject)Instantiate(prefab);
		model.transform.parent = icon.transform;
		model.transform.localPosition = Vector3.zero;
		icon.SetScale(scale);
		return icon;
	}
}
