using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the engine's input each frame: a watched key pressed raises SystemEvents.KeyPressedEvent, a
/// touch that begins raises TapEvent with its screen position.
/// </summary>
public class InputManager : AutoSingleton<InputManager> {

	private List<KeyCode> _keys = new List<KeyCode>();

	public event Action<Vector3> TapEvent;

	protected override void OnAwake() {
		DontDestroyOnLoad(gameObject);
	}

	public void RegisterKeyToWatch(KeyCode key) {
		if (!_keys.Contains(key)) {
			_keys.Add(key);
		}
	}

	private void Update() {
		foreach (KeyCode key in _keys.ToArray()) {
			if (Input.GetKeyDown(key)) {
				SystemEvents.OnKeyPressedEvent(key);
			}
		}
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && TapEvent != null) {
				TapEvent(touch.position);
			}
		}
	}
}
