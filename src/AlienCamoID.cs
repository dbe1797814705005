/*
 * Holds body, front suspension, icon and wheel paths, each under the "AlienCamo/" prefix.
 */
using UnityEngine;

public class AlienCamoID 
{
	public static string BODY = "AlienCamo/Body";
	public static string FRONTSUSPENSION = "AlienCamo/FrontSuspension";
	public static string ICON = "AlienCamo/Icon";
	public static string WHEEL = "AlienCamo/Wheel";
}
