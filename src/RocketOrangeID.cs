/*
 * Holds five "RocketOrange/" paths for body, icon, wheel and front and back suspension, as static
 * fields.
 */
using UnityEngine;

public class RocketOrangeID 
{
	public static string BACKSUSPENSION = "RocketOrange/BackSuspension";
	public static string BODY = "RocketOrange/Body";
	public static string FRONTSUSPENSION = "RocketOrange/FrontSuspension";
	public static string ICON = "RocketOrange/Icon";
	public static string WHEEL = "RocketOrange/Wheel";
}
