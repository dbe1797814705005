/*
 * Holds a float range and draws a value between min and max using UnityEngine.Random.Range.
 */
using UnityEngine;

public class RandomRange {

	private float _min;
	private float _max;

	public RandomRange(float min, float max) {
		_min = min;
		_max = max;
	}

	public float Pick() {
		return Random.Range(_min, _max);
	}
}
