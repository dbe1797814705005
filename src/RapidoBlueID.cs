/*
 * Keeps five "RapidoBlue/"-prefixed part paths; any assignment to a field changes it program-wide.
 */
using UnityEngine;

public class RapidoBlueID 
{
	public static string BACKSUSPENSION = "RapidoBlue/BackSuspension";
	public static string BODY = "RapidoBlue/Body";
	public static string FRONTSUSPENSION = "RapidoBlue/FrontSuspension";
	public static string ICON = "RapidoBlue/Icon";
	public static string WHEEL = "RapidoBlue/Wheel";
}
