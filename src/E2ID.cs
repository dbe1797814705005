/*
 * Holds four "E2/" paths for back suspension, body, icon and wheel.
 */
using UnityEngine;

public class E2ID 
{
	public static string BACKSUSPENSION = "E2/BackSuspension";
	public static string BODY = "E2/Body";
	public static string ICON = "E2/Icon";
	public static string WHEEL = "E2/Wheel";
}
