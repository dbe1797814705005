/*
 * Holds five "Dirt450ccBlue/" paths covering body, icon, a single wheel and both front and back
 * suspensions.
 */
using UnityEngine;

public class Dirt450ccBlueID 
{
	public static string BACKSUSPENSION = "Dirt450ccBlue/BackSuspension";
	public static string BODY = "Dirt450ccBlue/Body";
	public static string FRONTSUSPENSION = "Dirt450ccBlue/FrontSuspension";
	public static string ICON = "Dirt450ccBlue/Icon";
	public static string WHEEL = "Dirt450ccBlue/Wheel";
}
