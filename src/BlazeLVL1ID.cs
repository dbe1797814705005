/*
 * Holds five "BlazeLVL1/"-prefixed paths for body, icon, wheel and both suspensions, as static
 * fields.
 */
using UnityEngine;

public class BlazeLVL1ID 
{
	public static string BACKSUSPENSION = "BlazeLVL1/BackSuspension";
	public static string BODY = "BlazeLVL1/Body";
	public static string FRONTSUSPENSION = "BlazeLVL1/FrontSuspension";
	public static string ICON = "BlazeLVL1/Icon";
	public static string WHEEL = "BlazeLVL1/Wheel";
}
