/*
 * AddComponent runs Awake at once, so the TextMesh exists before Create sets the text. Layout
 * reapplies the anchor and alignment from the widget's alignment each time the label is laid out.
 */
using UnityEngine;

/// <summary>
/// Text, localized, shown by an engine TextMesh anchored as the label is aligned.
/// </summary>
public class MetroLabel : MetroWidget {

	private TextMesh _text;

	public static MetroLabel Create(string text) {
		MetroLabel label = new GameObject("MetroLabel").AddComponent<MetroLabel>();
		label.SetText(text);
		return label;
	}

	private void Awake() {
		_text = gameObject.AddComponent<TextMesh>();
		_text.anchor = TextAnchor.MiddleCenter;
		_text.alignment = TextAlignment.Center;
	}

	public void SetText(string text, object[] args = null) {
		// The text is a localization key, and args fill its placeholders.
		_text.text = (args == null) ? text.Localize() : text.Localize(args);
	}

	public MetroWidget SetFont(float characterSize) {
		_text.characterSize = characterSize;
		return this;
	}

	public void SetColor(Color color) {
		_text.color = color;
	}

	public void AddOutline() {
		// Replaces the renderer's shared material with the outline font material loaded from
		// Resources.
		GetComponent<Renderer>().sharedMaterial = Resources.Load("MetroSkin/fontOutline", typeof(Material)) as Material;
	}

	public override void Layout(Rect zone) {
		base.Layout(zone);
		// Left and Right map to the matching side, and any other alignment is centered.
		_text.anchor = (_alignment == MetroAlign.Left) ? TextAnchor.MiddleLeft : (_alignment == MetroAlign.Right) ? TextAnchor.MiddleRight : TextAnchor.MiddleCenter;
		_text.alignment = (_alignment == MetroAlign.Left) ? TextAlignment.Left : (_alignment == MetroAlign.Right) ? TextAlignment.Right : TextAlignment.Center;
	}
}
