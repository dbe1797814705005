/*
 * Keeps five "DonkeyStripe/" paths for body, icon, wheel and the two suspensions, in shared static
 * fields.
 */
using UnityEngine;

public class DonkeyStripeID 
{
	public static string BACKSUSPENSION = "DonkeyStripe/BackSuspension";
	public static string BODY = "DonkeyStripe/Body";
	public static string FRONTSUSPENSION = "DonkeyStripe/FrontSuspension";
	public static string ICON = "DonkeyStripe/Icon";
	public static string WHEEL = "DonkeyStripe/Wheel";
}
