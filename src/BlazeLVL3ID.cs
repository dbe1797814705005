/*
 * Holds five "BlazeLVL3/"-prefixed paths for body, icon, wheel and front and back suspension.
 */
using UnityEngine;

public class BlazeLVL3ID 
{
	public static string BACKSUSPENSION = "BlazeLVL3/BackSuspension";
	public static string BODY = "BlazeLVL3/Body";
	public static string FRONTSUSPENSION = "BlazeLVL3/FrontSuspension";
	public static string ICON = "BlazeLVL3/Icon";
	public static string WHEEL = "BlazeLVL3/Wheel";
}
