using UnityEngine;

/// <summary>
/// Keeps its children side by side along its direction, as a layout does.
/// </summary>
public class MetroGlue : MetroLayout {

	public static new MetroGlue Create(Direction direction) {
		MetroGlue glue = new GameObject("MetroGlue").AddComponent<MetroGlue>();
		glue._direction = direction;
		return glue;
	}
}
