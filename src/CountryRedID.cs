/*
 * Stores four "CountryRed/" part paths: body, front suspension, icon and wheel.
 */
using UnityEngine;

public class CountryRedID 
{
	public static string BODY = "CountryRed/Body";

	public static string FRONTSUSPENSION = "CountryRed/FrontSuspension";
	public static string ICON = "CountryRed/Icon";
	public static string WHEEL = "CountryRed/Wheel";
}
