/*
 * Keeps four "Red03/" part paths: body, front suspension, icon and wheel.
 */
using UnityEngine;

public class Red03ID 
{
	public static string BODY = "Red03/Body";
	public static string FRONTSUSPENSION = "Red03/FrontSuspension";
	public static string ICON = "Red03/Icon";
	public static string WHEEL = "Red03/Wheel";
}
