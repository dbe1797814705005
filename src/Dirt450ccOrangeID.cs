/*
 * Holds five "Dirt450ccOrange/"-prefixed paths, with one Wheel path rather than separate front and
 * back wheel paths.
 */
using UnityEngine;

public class Dirt450ccOrangeID 
{
	public static string BACKSUSPENSION = "Dirt450ccOrange/BackSuspension";
	public static string BODY = "Dirt450ccOrange/Body";
	public static string FRONTSUSPENSION = "Dirt450ccOrange/FrontSuspension";
	public static string ICON = "Dirt450ccOrange/Icon";
	public static string WHEEL = "Dirt450ccOrange/Wheel";
}
