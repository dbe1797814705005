/*
 * Holds four "Red01/" paths: body, front suspension, icon and wheel.
 */
using UnityEngine;

public class Red01ID 
{
	public static string BODY = "Red01/Body";
	public static string FRONTSUSPENSION = "Red01/FrontSuspension";
	public static string ICON = "Red01/Icon";
	public static string WHEEL = "Red01/Wheel";
}
