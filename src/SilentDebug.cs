/*
 * Forwards warnings to Unity's Debug.LogWarning, keeping their context object.
 */
using UnityEngine;

public static class SilentDebug {

	public static void LogWarning(string message, Object context) {
		Debug.LogWarning(message, context);
	}
}
