using UnityEngine;

/// <summary>
/// The credits (the Credits text asset, a line a label), scrolling up through its zone and starting
/// again from below once they have risen by the given span; a line out of the zone is hidden.
/// </summary>
public class MetroWidgetCredits : MetroLayout {

	private const float Speed = 30f;

	private float _span;
	private float _scroll;

	public static MetroWidgetCredits Create(float span) {
		MetroWidgetCredits credits = new GameObject("MetroWidgetCredits").AddComponent<MetroWidgetCredits>();
		credits._direction = Direction.vertical;
		credits._span = span;
		TextAsset text = Resources.Load("Credits", typeof(TextAsset)) as TextAsset;
		foreach (string line in text.text.Split('\n')) {
			credits.Add(MetroLabel.Create(line.Trim()));
		}
		return credits;
	}

	private void Update() {
		_scroll += Speed * Time.deltaTime;
		if (_scroll > _span) {
			_scroll -= 2f * _span;
		}
		SetOffset(new Vector3(0f, _scroll, 0f));
		Reflow();
		foreach (MetroWidget line in _childs) {
			line.SetActive(Mathf.Abs(line.transform.localPosition.y + _scroll) <= _zone.height * 0.5f);
		}
	}
}
