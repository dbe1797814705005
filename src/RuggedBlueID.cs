/*
 * Holds five "RuggedBlue/" paths: back suspension, body, front suspension, icon and wheel.
 */
using UnityEngine;

public class RuggedBlueID 
{
	public static string BACKSUSPENSION = "RuggedBlue/BackSuspension";
	public static string BODY = "RuggedBlue/Body";
	public static string FRONTSUSPENSION = "RuggedBlue/FrontSuspension";
	public static string ICON = "RuggedBlue/Icon";
	public static string WHEEL = "RuggedBlue/Wheel";
}
