using UnityEngine;

public class RealtimeDuration {

	private float _start;
	private float _duration;

	public RealtimeDuration(float duration) {
		_start = Time.realtimeSinceStartup;
		_duration = duration;
	}

	public bool IsDone() {
		return Time.realtimeSinceStartup - _start >= _duration;
	}

	public float Value01() {
		return Mathf.Clamp01((Time.realtimeSinceStartup - _start) / _duration);
	}
}
