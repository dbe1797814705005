/*
 * Keeps five static path strings under "American/", including a back suspension path beside the
 * front one.
 */
using UnityEngine;

public class AmericanID 
{
	public static string BACKSUSPENSION = "American/BackSuspension";
	public static string BODY = "American/Body";
	public static string FRONTSUSPENSION = "American/FrontSuspension";
	public static string ICON = "American/Icon";
	public static string WHEEL = "American/Wheel";
}
