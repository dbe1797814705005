/*
 * Stores five "RocketWhite/" paths; the fields are static but not readonly, so they can be
 * reassigned.
 */
using UnityEngine;

public class RocketWhiteID 
{
	public static string BACKSUSPENSION = "RocketWhite/BackSuspension";
	public static string BODY = "RocketWhite/Body";
	public static string FRONTSUSPENSION = "RocketWhite/FrontSuspension";
	public static string ICON = "RocketWhite/Icon";
	public static string WHEEL = "RocketWhite/Wheel";
}
