/*
 * Holds five "RapidoBlack/" paths for body, icon, wheel and both suspensions, in static fields.
 */
using UnityEngine;

public class RapidoBlackID 
{
	public static string BACKSUSPENSION = "RapidoBlack/BackSuspension";
	public static string BODY = "RapidoBlack/Body";
	public static string FRONTSUSPENSION = "RapidoBlack/FrontSuspension";
	public static string ICON = "RapidoBlack/Icon";
	public static string WHEEL = "RapidoBlack/Wheel";
}
