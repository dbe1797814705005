/*
 * Stores four "EnforcerYellow/" paths in static fields shared by every caller of the class.
 */
using UnityEngine;

public class EnforcerYellowID 
{
	public static string BODY = "EnforcerYellow/Body";
	public static string FRONTSUSPENSION = "EnforcerYellow/FrontSuspension";
	public static string ICON = "EnforcerYellow/Icon";
	public static string WHEEL = "EnforcerYellow/Wheel";
}
