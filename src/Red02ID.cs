/*
 * Holds four "Red02/" paths for body, front suspension, icon and wheel.
 */
using UnityEngine;

public class Red02ID 
{
	public static string BODY = "Red02/Body";
	public static string FRONTSUSPENSION = "Red02/FrontSuspension";
	public static string ICON = "Red02/Icon";
	public static string WHEEL = "Red02/Wheel";
}
