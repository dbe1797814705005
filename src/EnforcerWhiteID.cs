/*
 * Keeps four static "EnforcerWhite/" paths for body, front suspension, icon and wheel.
 */
using UnityEngine;

public class EnforcerWhiteID 
{
	public static string BODY = "EnforcerWhite/Body";
	public static string FRONTSUSPENSION = "EnforcerWhite/FrontSuspension";
	public static string ICON = "EnforcerWhite/Icon";
	public static string WHEEL = "EnforcerWhite/Wheel";
}
