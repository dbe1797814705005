using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raises OnButtonClicked when the menu stack hands it a tap that fell in its zone, or when one of its
/// special keys is pressed while its page is the top of the stack and it is shown.
/// </summary>
public class MetroButton : MetroWidget {

	private List<KeyCode> _keys = new List<KeyCode>();

	public MetroLabel Label { get; private set; }

	public bool IsDefaultNavigatorKey {
		set {
			if (value) {
				AddSpecialKey(KeyCode.Return);
			}
		}
	}

	public static MetroButton Create() {
		return new GameObject("MetroButton").AddComponent<MetroButton>();
	}

	public static MetroButton Create(string label) {
		MetroButton button = Create();
		button.Label = MetroLabel.Create(label);
		button.Add(button.Label);
		return button;
	}

	private void OnDestroy() {
		SystemEvents.KeyPressedEvent -= OnKeyPressed;
	}

	public void AddSpecialKey(KeyCode key) {
		AutoSingleton<InputManager>.Instance.RegisterKeyToWatch(key);
		if (_keys.Count == 0) {
			SystemEvents.KeyPressedEvent += OnKeyPressed;
		}
		_keys.Add(key);
	}

	internal bool Contains(Vector3 worldPosition) {
		Vector3 center = transform.position;
		return _shown && new Rect(center.x - _zone.width * 0.5f, center.y - _zone.height * 0.5f, _zone.width, _zone.height).Contains(worldPosition);
	}

	private void OnKeyPressed(KeyCode key) {
		if (_keys.Contains(key) && HasFocus()) {
			Click();
		}
	}

	private bool HasFocus() {
		MetroWidget root = this;
		while (root.Parent != null) {
			root = root.Parent;
		}
		return _shown && gameObject.activeInHierarchy && root == AutoSingleton<MetroMenuStack>.Instance.Peek();
	}

	internal void Click() {
		if (OnButtonClicked != null) {
			OnButtonClicked();
		}
	}
}
