/*
 * Holds four "ForestGreen/" paths: body, front suspension, icon and wheel, in static fields.
 */
using UnityEngine;

public class ForestGreenID 
{
	public static string BODY = "ForestGreen/Body";
	public static string FRONTSUSPENSION = "ForestGreen/FrontSuspension";
	public static string ICON = "ForestGreen/Icon";
	public static string WHEEL = "ForestGreen/Wheel";
}
