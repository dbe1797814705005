using UnityEngine;

public class Duration {

	private float _start;
	private float _duration;

	public Duration(float duration) {
		_start = Time.time;
		_duration = duration;
	}

	public bool IsDone() {
		return Time.time - _start >= _duration;
	}

	public float Value01() {
		return Mathf.Clamp01((Time.time - _start) / _duration);
	}
}
