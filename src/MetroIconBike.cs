using UnityEngine;

/// <summary>
/// The icon of a bike: a copy of its visual prefab.
/// </summary>
public static class MetroIconBike {

	public static MetroWidget Create(Bike bike, float scale) {
		return MetroIcon.Create(bike.VisualPrefab, scale);
	}
}
