/*
 * Holds five "F2/" paths with capitalized part names such as "F2/BackSuspension" and "F2/Wheel".
 */
using UnityEngine;

public class F2ID 
{
	public static string BACKSUSPENSION = "F2/BackSuspension";
	public static string BODY = "F2/Body";
	public static string FRONTSUSPENSION = "F2/FrontSuspension";
	public static string ICON = "F2/Icon";
	public static string WHEEL = "F2/Wheel";
}
