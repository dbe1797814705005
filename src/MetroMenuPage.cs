using UnityEngine;

/// <summary>
/// A screen of widgets under the menus' camera. Built in Setup or OnStart, laid out over the view at
/// the end of OnStart; Cleanup runs when the page is destroyed.
/// </summary>
public class MetroMenuPage : MetroWidget {

	protected MetroQuad _quad;

	public static T Create<T>() where T : MetroMenuPage {
		T page = new GameObject(typeof(T).Name).AddComponent<T>();
		page.transform.parent = PrefabSingleton<CameraGUI>.Instance.transform;
		page.transform.localPosition = Vector3.zero;
		return page;
	}

	private void Awake() {
		OnAwake();
	}

	private void Start() {
		OnStart();
	}

	private void Update() {
		OnMenuUpdate();
	}

	private void OnDestroy() {
		Cleanup();
	}

	protected virtual void OnAwake() {
	}

	protected virtual void OnStart() {
		Layout(ViewRect());
	}

	public virtual void OnFocus() {
	}

	protected virtual void OnMenuUpdate() {
	}

	protected virtual void Cleanup() {
	}

	protected virtual Rect ViewRect() {
		CameraGUI camera = PrefabSingleton<CameraGUI>.Instance;
		return new Rect(-camera.HalfScreenWidth, -camera.HalfScreenHeight, camera.ScreenWidth, camera.ScreenHeight);
	}

	protected void AddSolidBackground(Color color) {
		_quad = MetroQuad.Create(transform, color);
	}
}
