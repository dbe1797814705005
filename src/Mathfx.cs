/*
 * Easing helpers mapping a 0-to-1 progress between start and end. Hermite follows t*t*(3-2t), and
 * Berp overshoots end before settling back to it at 1.
 */
using UnityEngine;

public static class Mathfx {

	public static float Hermite(float start, float end, float value) {
		return Mathf.Lerp(start, end, value * value * (3f - 2f * value));
	}

	public static float Berp(float start, float end, float value) {
		value = Mathf.Clamp01(value);
		value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * (float)System.Math.Pow(1f - value, 2.2f) + value) * (1f + 1.2f * (1f - value));
		return start + (end - start) * value;
	}
}
