/*
 * Holds five "SpeedsterBrit/" paths for body, icon, wheel and front and back suspension, as static
 * fields.
 */
using UnityEngine;

public class SpeedsterBritID 
{
	public static string BACKSUSPENSION = "SpeedsterBrit/BackSuspension";
	public static string BODY = "SpeedsterBrit/Body";
	public static string FRONTSUSPENSION = "SpeedsterBrit/FrontSuspension";
	public static string ICON = "SpeedsterBrit/Icon";
	public static string WHEEL = "SpeedsterBrit/Wheel";
}
