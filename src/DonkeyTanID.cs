/*
 * Stores five "DonkeyTan/" part paths; every field is static and can be reassigned by any code.
 */
using UnityEngine;

public class DonkeyTanID 
{
	public static string BACKSUSPENSION = "DonkeyTan/BackSuspension";
	public static string BODY = "DonkeyTan/Body";
	public static string FRONTSUSPENSION = "DonkeyTan/FrontSuspension";
	public static string ICON = "DonkeyTan/Icon";
	public static string WHEEL = "DonkeyTan/Wheel";
}
