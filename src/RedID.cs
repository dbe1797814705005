/*
 * Holds five "Red/" paths, adding a back suspension to body, front suspension, icon and wheel.
 */
using UnityEngine;

public class RedID 
{
	public static string BACKSUSPENSION = "Red/BackSuspension";
	public static string BODY = "Red/Body";
	public static string FRONTSUSPENSION = "Red/FrontSuspension";
	public static string ICON = "Red/Icon";
	public static string WHEEL = "Red/Wheel";
}
