/*
 * Holds five "DonkeyBrown/"-prefixed part paths, including both front and back suspension, in
 * static fields.
 */
using UnityEngine;

public class DonkeyBrownID 
{
	public static string BACKSUSPENSION = "DonkeyBrown/BackSuspension";
	public static string BODY = "DonkeyBrown/Body";
	public static string FRONTSUSPENSION = "DonkeyBrown/FrontSuspension";
	public static string ICON = "DonkeyBrown/Icon";
	public static string WHEEL = "DonkeyBrown/Wheel";
}
