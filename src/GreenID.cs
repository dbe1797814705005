/*
 * Holds five "Green/" paths for body, icon, wheel and front and back suspension.
 */
using UnityEngine;

public class GreenID 
{
	public static string BACKSUSPENSION = "Green/BackSuspension";
	public static string BODY = "Green/Body";
	public static string FRONTSUSPENSION = "Green/FrontSuspension";
	public static string ICON = "Green/Icon";
	public static string WHEEL = "Green/Wheel";
}
