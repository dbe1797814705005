/*
 * Keeps five "SpeedsterGreen/"-prefixed paths in static fields shared by every reader of the
 * class.
 */
using UnityEngine;

public class SpeedsterGreenID 
{
	public static string BACKSUSPENSION = "SpeedsterGreen/BackSuspension";
	public static string BODY = "SpeedsterGreen/Body";
	public static string FRONTSUSPENSION = "SpeedsterGreen/FrontSuspension";
	public static string ICON = "SpeedsterGreen/Icon";
	public static string WHEEL = "SpeedsterGreen/Wheel";
}
