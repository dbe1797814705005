/*
 * Keeps five "RocketRed/" part paths, including separate front and back suspension entries.
 */
using UnityEngine;

public class RocketRedID 
{
	public static string BACKSUSPENSION = "RocketRed/BackSuspension";
	public static string BODY = "RocketRed/Body";
	public static string FRONTSUSPENSION = "RocketRed/FrontSuspension";
	public static string ICON = "RocketRed/Icon";
	public static string WHEEL = "RocketRed/Wheel";
}
