using UnityEngine;

/// <summary>
/// Pausing stops game time; resuming lets it run again.
/// </summary>
public class PauseManager : AutoSingleton<PauseManager> {

	public bool IsPaused() {
		return Time.timeScale == 0f;
	}

	public void Pause() {
		Time.timeScale = 0f;
	}

	public void Resume() {
		Time.timeScale = 1f;
	}
}
