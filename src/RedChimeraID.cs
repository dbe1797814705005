/*
 * Holds four "RedChimera/" paths in static fields: body, front suspension, icon and wheel.
 */
using UnityEngine;

public class RedChimeraID 
{
	public static string BODY = "RedChimera/Body";
	public static string FRONTSUSPENSION = "RedChimera/FrontSuspension";
	public static string ICON = "RedChimera/Icon";
	public static string WHEEL = "RedChimera/Wheel";
}
