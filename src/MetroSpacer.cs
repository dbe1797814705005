using UnityEngine;

/// <summary>
/// Takes its share of a layout; whatever it holds is laid over its whole zone.
/// </summary>
public class MetroSpacer : MetroWidget {

	public static MetroSpacer Create(float mass = 1f) {
		MetroSpacer spacer = new GameObject("MetroSpacer").AddComponent<MetroSpacer>();
		spacer.SetMass(mass);
		return spacer;
	}
}
