/*
 * Create hangs a SpriteRenderer with the solid background sprite under parent, tints it and scales
 * it to the GUI camera's screen size, so a one-unit sprite fills the screen.
 */
using UnityEngine;

/// <summary>
/// A plain coloured rectangle drawn behind a page.
/// </summary>
public class MetroQuad : MonoBehaviour {

	public static MetroQuad Create(Transform parent, Color color) {
		MetroQuad quad = new GameObject("MetroQuad").AddComponent<MetroQuad>();
		quad.transform.parent = parent;
		// Local z 1, against 0.5 for frames and 0 for laid-out widgets, the deepest of the three.
		quad.transform.localPosition = new Vector3(0f, 0f, 1f);
		SpriteRenderer renderer = quad.gameObject.AddComponent<SpriteRenderer>();
		renderer.sprite = Resources.Load("MetroSkin/solidBackground", typeof(Sprite)) as Sprite;
		renderer.color = color;
		CameraGUI camera = PrefabSingleton<CameraGUI>.Instance;
		quad.SetSize(camera.ScreenWidth, camera.ScreenHeight);
		return quad;
	}

	public void SetSize(float width, float height) {
		transform.localScale = new Vector3(width, height, 1f);
	}
}
