/*
 * Reads timing and screen facts from Unity's settings.
 */
using UnityEngine;

public static class Device {

	/// <summary>
	/// Scales tuning made for 50 Hz physics; at fixedDeltaTime 0.01 it gives 2.
	/// </summary>
	public static float GetPhysicsFactor() {
		return 0.02f / Time.fixedDeltaTime;
	}

	public static int GetFixedUpdateRate() {
		return Mathf.RoundToInt(1f / Time.fixedDeltaTime);
	}

	public static bool IsTablet() {
		return Mathf.Max(Screen.width, Screen.height) < 1.5f * Mathf.Min(Screen.width, Screen.height);
	}

	public static bool CheckInternetConnection() {
		return true;
	}
}
