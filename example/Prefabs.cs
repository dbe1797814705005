using UnityEngine;

/// <summary>
/// The prefabs the Unity editor would hold, built from engine objects and the game's components and
/// registered with the engine stand-in. The tests reuse them.
/// </summary>
public static class Prefabs {

	public static void Register() {
	}
}
