using UnityEngine;

/// <summary>
/// A Duration on real time, which runs on while the game is paused.
/// </summary>
public class RealtimeDuration : Duration {

	public RealtimeDuration(float duration) : base(duration) {}

	protected override float Now() {
		return Time.realtimeSinceStartup;
	}
}
