/*
 * Stores four static paths under "BlueFlames/": body, front suspension, icon and wheel.
 */
using UnityEngine;

public class BlueFlamesID 
{
	public static string BODY = "BlueFlames/Body";

	public static string FRONTSUSPENSION = "BlueFlames/FrontSuspension";
	public static string ICON = "BlueFlames/Icon";
	public static string WHEEL = "BlueFlames/Wheel";
}
