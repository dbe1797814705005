/*
 * Holds five "F1/" paths; except Icon, the part names are lower-camel-case, as in
 * "F1/backSuspension".
 */
using UnityEngine;

public class F1ID
{
	public static string ICON = "F1/Icon";
	public static string BACKSUSPENSION = "F1/backSuspension";
	public static string BODY = "F1/body";
	public static string FRONTSUSPENSION = "F1/frontSuspension";
	public static string WHEEL = "F1/wheel";
}
