/*
 * MetroStyle lists the styles a widget stores through SetStyle. MetroSkin keeps the shared values
 * as public static fields, changeable at runtime, and its helpers compose MetroButton, MetroIcon,
 * MetroLayout and MetroLabel into ready widgets, or load the main menu background and set a layer
 * through a whole tree.
 */
using UnityEngine;

public enum MetroStyle {
	CenteredTitle,
	SubTitle,
	GooglePlay,
	SmallWhiteSquareButtonLabel,
	Highlight,
	UnderlinedCenteredTitle,
	Facebook,
	Transparent,
	StarCounter,
	PopupMsg,
	WarningPopupMsg
}

/// <summary>
/// The menus' look: font sizes (TextMesh character sizes), frame sprites, colours, layers, and the
/// compound buttons the menus share.
/// </summary>
public static class MetroSkin {

	public static float FontVeryBig = 2f;
	public static float FontBig = 1.5f;
	public static float FontSmall = 0.8f;
	public static float FontVerySmall = 0.6f;
	public static Color SemiTransparent = new Color(0f, 0f, 0f, 0.5f);
	public static float MetroAnimationDuration = 0.3f;
	/// <summary>
	/// Resources paths, loaded as sprites by MetroSlice9.
	/// </summary>
	public static string Slice9MenuFrame = "MetroSkin/menuFrame";
	public static string Slice9Separator = "MetroSkin/separator";
	public static string Slice9StatsMeterFill = "MetroSkin/statsMeterFill";
	public static string Slice9StatsMeterFillNegative = "MetroSkin/statsMeterFillNegative";
	public static string Slice9NitroMeterFill = "MetroSkin/nitroMeterFill";
	public static int ClippedEveryplayLayer = 8;
	public static int Gadget = 9;

	public static MetroButton CreateMenuButton(string label, string spriteId, float scale, bool iconLeft) {
		MetroButton button = MetroButton.Create(label);
		MetroIcon icon = MetroIcon.Create(spriteId, scale);
		// The icon goes in as a child of the button, held at its left or right edge by alignment.
		icon.SetAlignment(iconLeft ? MetroAlign.Left : MetroAlign.Right);
		button.Add(icon);
		return button;
	}

	public static MetroWidget CreateSquareButtonLayout(string label, string spriteId, float scale, MetroStyle style) {
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		// Mass 2 gives the icon double the label's default share.
		layout.Add(MetroIcon.Create(spriteId, scale).SetMass(2f));
		layout.Add(MetroLabel.Create(label).SetStyle(style));
		return layout;
	}

	public static void GetMainMenuBackground(Transform parent) {
		GameObject background = new GameObject("MainMenuBackground");
		background.transform.parent = parent;
		// Local z 1, the same depth as MetroQuad.
		background.transform.localPosition = new Vector3(0f, 0f, 1f);
		background.AddComponent<SpriteRenderer>().sprite = Resources.Load("MetroSkin/mainMenuBackground", typeof(Sprite)) as Sprite;
	}

	public static void SetLayer(GameObject gameObject, int layer) {
		gameObject.layer = layer;
		// Recursion reaches every descendant, since children do not take a parent's layer in
		// Unity.
		foreach (Transform child in gameObject.transform) {
			SetLayer(child.gameObject, layer);
		}
	}
}
