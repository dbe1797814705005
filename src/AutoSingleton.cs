/*
 * Gives each subclass T one shared instance. Instance creates a GameObject named after T when none
 * exists, and Awake records the newest component as the instance.
 */
using UnityEngine;

public class AutoSingleton<T> : MonoBehaviour where T : AutoSingleton<T> {

	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				// The result is not kept here. Adding the component runs Awake, which fills
				// _instance.
				new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool IsCreated() {
		return _instance != null;
	}

	public void Create() {
	}

	protected void Destroy() {
		_instance = null;
		Destroy(gameObject);
	}

	protected void Awake() {
		_instance = (T)this;
		OnAwake();
	}

	protected void Start() {
		OnStart();
	}

	protected virtual void OnAwake() {
	}

	protected virtual void OnStart() {
	}

	protected virtual void OnDestroy() {
		if (_instance == this) {
			_instance = null;
		}
	}
}
