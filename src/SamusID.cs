/*
 * Holds four "Samus/" paths: body, front suspension, icon and wheel.
 */
using UnityEngine;

public class SamusID 
{
	public static string BODY = "Samus/Body";
	public static string FRONTSUSPENSION = "Samus/FrontSuspension";
	public static string ICON = "Samus/Icon";
	public static string WHEEL = "Samus/Wheel";
}
