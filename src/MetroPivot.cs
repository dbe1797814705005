using UnityEngine;

/// <summary>
/// Holds its children around a pivot point set off from the centre of its zone.
/// </summary>
public class MetroPivot : MetroWidget {

	public static MetroPivot Create(Vector3 pivot) {
		MetroPivot widget = new GameObject("MetroPivot").AddComponent<MetroPivot>();
		widget.SetOffset(pivot);
		return widget;
	}
}
