/*
 * Stores four "RedSilver/" paths for body, front suspension, icon and wheel.
 */
using UnityEngine;

public class RedSilverID 
{
	public static string BODY = "RedSilver/Body";
	public static string FRONTSUSPENSION = "RedSilver/FrontSuspension";
	public static string ICON = "RedSilver/Icon";
	public static string WHEEL = "RedSilver/Wheel";
}
