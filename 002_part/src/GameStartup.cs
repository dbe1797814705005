using UnityEngine;

/// <summary>
/// The start component the first scene carries: creates the persistent managers, data tables first.
/// </summary>
public class GameStartup : MonoBehaviour {

	void Awake() {
		AutoSingleton<Database>.Instance.Create();
	}
}
