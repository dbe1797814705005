/*
 * Keeps five "F3/"-prefixed paths for body, icon, wheel and front and back suspension.
 */
using UnityEngine;

public class F3ID 
{
	public static string BACKSUSPENSION = "F3/BackSuspension";
	public static string BODY = "F3/Body";
	public static string FRONTSUSPENSION = "F3/FrontSuspension";
	public static string ICON = "F3/Icon";
	public static string WHEEL = "F3/Wheel";
}
