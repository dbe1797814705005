/*
 * Computes the world bounds enclosing every renderer under root.
 */
using UnityEngine;

public static class RendererBounds {

	public static Bounds ComputeBounds(Transform root) {
		Bounds bounds = new Bounds(root.position, Vector3.zero);
		// The first renderer replaces the starting box, so root's position is not forced inside
		// the result. With no renderers, the result is a zero-size box at root.
		bool first = true;
		foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>()) {
			if (first) {
				bounds = renderer.bounds;
				first = false;
			} else {
				bounds.Encapsulate(renderer.bounds);
			}
		}
		return bounds;
	}
}
