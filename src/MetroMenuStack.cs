using System.Collections.Generic;
using UnityEngine;

public enum MetroAnimation {
	fade,
	popup,
	slideDown,
	slideLeft,
	slideUp
}

/// <summary>
/// The pages on screen, the top one having the focus: a tap goes to the button of that page it falls
/// in (the innermost, if buttons nest). A page popped or replaced is destroyed; the page below it gets
/// the focus back.
/// </summary>
public class MetroMenuStack : AutoSingleton<MetroMenuStack> {

	private List<MetroMenuPage> _pages = new List<MetroMenuPage>();

	protected override void OnAwake() {
		AutoSingleton<InputManager>.Instance.TapEvent += OnTap;
	}

	protected override void OnDestroy() {
		if (InputManager.IsCreated()) {
			InputManager.Instance.TapEvent -= OnTap;
		}
		base.OnDestroy();
	}

	public void Push(MetroMenuPage page, MetroAnimation animation = MetroAnimation.fade) {
		_pages.Add(page);
		page.OnFocus();
	}

	public void Pop(MetroAnimation animation = MetroAnimation.fade) {
		RemoveTop();
		if (Peek() != null) {
			Peek().OnFocus();
		}
	}

	public void Replace(MetroMenuPage page, MetroAnimation animation) {
		RemoveTop();
		Push(page, animation);
	}

	public MetroMenuPage Peek() {
		return (_pages.Count > 0) ? _pages[_pages.Count - 1] : null;
	}

	private void OnTap(Vector3 screenPosition) {
		if (Peek() == null) {
			return;
		}
		Vector3 at = PrefabSingleton<CameraGUI>.Instance.ScreenToWorld(screenPosition);
		MetroButton hit = null;
		foreach (MetroButton button in Peek().GetComponentsInChildren<MetroButton>()) {
			if (button.Contains(at)) {
				hit = button;
			}
		}
		if (hit != null) {
			hit.Click();
		}
	}

	private void RemoveTop() {
		MetroMenuPage top = Peek();
		_pages.Remove(top);
		top.Destroy();
	}
}
