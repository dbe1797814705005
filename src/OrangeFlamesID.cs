/*
 * Holds four "OrangeFlames/" paths for body, front suspension, icon and wheel, as static fields.
 */
using UnityEngine;

public class OrangeFlamesID 
{
	public static string BODY = "OrangeFlames/Body";

	public static string FRONTSUSPENSION = "OrangeFlames/FrontSuspension";
	public static string ICON = "OrangeFlames/Icon";
	public static string WHEEL = "OrangeFlames/Wheel";
}
