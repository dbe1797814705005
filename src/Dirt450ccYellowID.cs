/*
 * Keeps five "Dirt450ccYellow/" paths for body, icon, wheel, front suspension and back suspension,
 * in static fields.
 */
using UnityEngine;

public class Dirt450ccYellowID 
{
	public static string BACKSUSPENSION = "Dirt450ccYellow/BackSuspension";
	public static string BODY = "Dirt450ccYellow/Body";
	public static string FRONTSUSPENSION = "Dirt450ccYellow/FrontSuspension";
	public static string ICON = "Dirt450ccYellow/Icon";
	public static string WHEEL = "Dirt450ccYellow/Wheel";
}
