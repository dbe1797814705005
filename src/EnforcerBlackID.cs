/*
 * Holds four "EnforcerBlack/" part paths: body, front suspension, icon and wheel, as static
 * fields.
 */
using UnityEngine;

public class EnforcerBlackID 
{
	public static string BODY = "EnforcerBlack/Body";
	public static string FRONTSUSPENSION = "EnforcerBlack/FrontSuspension";
	public static string ICON = "EnforcerBlack/Icon";
	public static string WHEEL = "EnforcerBlack/Wheel";
}
