/*
 * OnStart puts the menu frame behind the content before the base start runs; ViewRect scales the
 * GUI camera's screen by _width and _height, and the helpers give subclasses a wrap length and a
 * close button that pops on click or Escape.
 */
using UnityEngine;

/// <summary>
/// A page in a frame over part of the screen (_width and _height are shares of it).
/// </summary>
public class MetroPopupPage : MetroMenuPage {

	protected float _width = 0.8f;
	protected float _height = 0.8f;

	protected CameraGUI Camera {
		get { return PrefabSingleton<CameraGUI>.Instance; }
	}

	protected override void OnStart() {
		AddSlice9Background(MetroSkin.Slice9MenuFrame);
		base.OnStart();
	}

	protected override Rect ViewRect() {
		// Starting at minus the share of the half screen centres the rect: at 0.8 it spans -0.8 to
		// +0.8 of each half size.
		return new Rect(-Camera.HalfScreenWidth * _width, -Camera.HalfScreenHeight * _height, Camera.ScreenWidth * _width, Camera.ScreenHeight * _height);
	}

	protected int GetPopupMsgWrapLength() {
		return Mathf.RoundToInt(40f * _width);
	}

	protected void AddPopupCloseButton() {
		MetroButton close = MetroButton.Create("X");
		close.AddSpecialKey(KeyCode.Escape);
		close.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		};
		MetroLayout top = MetroLayout.Create(Direction.horizontal);
		top.Add(MetroSpacer.Create(9f));
		top.Add(close);
		MetroLayout corner = MetroLayout.Create(Direction.vertical);
		corner.Add(top);
		corner.Add(MetroSpacer.Create(9f));
		Add(corner);
	}
}
