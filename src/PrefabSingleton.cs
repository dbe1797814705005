/*
 * Creates the single instance lazily on the first Instance access. It instantiates the Resources
 * prefab named after the type if there is one, otherwise an empty GameObject, and adds the
 * component if it is missing.
 */
using UnityEngine;

public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T> {

	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				GameObject prefab = Resources.Load(typeof(T).Name) as GameObject;
				GameObject go = (prefab != null) ? (GameObject)Instantiate(prefab) : new GameObject(typeof(T).Name);
				_instance = go.GetComponent<T>();
				if (_instance == null) {
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// The body is empty: calling Instance.Create() only forces Instance to build the object ahead
	/// of use.
	/// </summary>
	public void Create() {
	}
}
