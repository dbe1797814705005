/*
 * Create loads spriteId from Resources into a SpriteRenderer on a new child of parent, at local z
 * 0.5, between widgets at 0 and MetroQuad at 1.
 */
using UnityEngine;

/// <summary>
/// A nine-sliced frame sprite drawn behind a widget's content.
/// </summary>
public class MetroSlice9 : MonoBehaviour {

	public enum Slice9Content {
		full
	}

	public static MetroSlice9 Create(Transform parent, string spriteId, Slice9Content content) {
		MetroSlice9 slice9 = new GameObject("MetroSlice9 " + content).AddComponent<MetroSlice9>();
		slice9.transform.parent = parent;
		slice9.transform.localPosition = new Vector3(0f, 0f, 0.5f);
		slice9.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load(spriteId, typeof(Sprite)) as Sprite;
		return slice9;
	}
}
