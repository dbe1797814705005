/*
 * Keeps five "RuggedGreen/"-prefixed paths for body, icon, wheel and both suspensions.
 */
using UnityEngine;

public class RuggedGreenID 
{
	public static string BACKSUSPENSION = "RuggedGreen/BackSuspension";
	public static string BODY = "RuggedGreen/Body";
	public static string FRONTSUSPENSION = "RuggedGreen/FrontSuspension";
	public static string ICON = "RuggedGreen/Icon";
	public static string WHEEL = "RuggedGreen/Wheel";
}
