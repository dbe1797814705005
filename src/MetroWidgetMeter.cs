using UnityEngine;

/// <summary>
/// A gauge: an icon, then a bar filled to its value (0 to 1), with the value in percent on it.
/// </summary>
public class MetroWidgetMeter : MetroLayout {

	private MetroSlice9 _fill;
	private MetroLabel _value;

	public static MetroWidgetMeter Create(string spriteId, string fillSlice9, float iconMass, float barMass, int percent, float scale) {
		MetroWidgetMeter meter = new GameObject("MetroWidgetMeter").AddComponent<MetroWidgetMeter>();
		meter._direction = Direction.horizontal;
		meter.Add(MetroIcon.Create(spriteId, scale).SetMass(iconMass));
		MetroSpacer bar = MetroSpacer.Create(barMass);
		meter.Add(bar);
		meter._fill = MetroSlice9.Create(bar.transform, fillSlice9, MetroSlice9.Slice9Content.full);
		meter._value = MetroLabel.Create(string.Empty);
		bar.Add(meter._value);
		meter.SetValue(percent / 100f);
		return meter;
	}

	public void SetValue(float value01) {
		_fill.transform.localScale = new Vector3(value01, 1f, 1f);
		_value.SetText(Mathf.RoundToInt(value01 * 100f) + "%");
	}

	public void Hide(bool hide) {
		SetActive(!hide);
	}
}
