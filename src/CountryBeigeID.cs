/*
 * Stores four "CountryBeige/" part paths as static strings shared across the program.
 */
using UnityEngine;

public class CountryBeigeID 
{
	public static string BODY = "CountryBeige/Body";

	public static string FRONTSUSPENSION = "CountryBeige/FrontSuspension";
	public static string ICON = "CountryBeige/Icon";
	public static string WHEEL = "CountryBeige/Wheel";
}
