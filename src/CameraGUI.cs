using System.Collections;
using UnityEngine;

/// <summary>
/// The menus' camera: one world unit a screen pixel, its centre on the middle of the screen, so the
/// menus' world positions are the screen positions of what they show. Pages hang under it.
/// </summary>
public class CameraGUI : PrefabSingleton<CameraGUI> {

	public float ScreenWidth {
		get { return Screen.width; }
	}

	public float ScreenHeight {
		get { return Screen.height; }
	}

	public float HalfScreenWidth {
		get { return ScreenWidth * 0.5f; }
	}

	public float HalfScreenHeight {
		get { return ScreenHeight * 0.5f; }
	}

	private Vector3 Center {
		get { return new Vector3(HalfScreenWidth, HalfScreenHeight, 0f); }
	}

	private void Awake() {
		transform.position = Center;
	}

	public Vector3 ScreenToWorld(Vector3 screenPosition) {
		return transform.position + screenPosition - Center;
	}

	public void Shake() {
		StartCoroutine(ShakeCR());
	}

	private IEnumerator ShakeCR() {
		for (float t = 0f; t < MetroSkin.MetroAnimationDuration; t += Time.deltaTime) {
			transform.position = Center + new Vector3(Mathf.Sin(t * 90f), Mathf.Cos(t * 70f), 0f) * 4f * (1f - t / MetroSkin.MetroAnimationDuration);
			yield return null;
		}
		transform.position = Center;
	}
}
