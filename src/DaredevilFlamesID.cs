/*
 * Holds five "DaredevilFlames/"-prefixed paths for body, icon, wheel and front and back
 * suspension, in mutable static fields.
 */
using UnityEngine;

public class DaredevilFlamesID 
{
	public static string BACKSUSPENSION = "DaredevilFlames/BackSuspension";
	public static string BODY = "DaredevilFlames/Body";

	public static string FRONTSUSPENSION = "DaredevilFlames/FrontSuspension";
	public static string ICON = "DaredevilFlames/Icon";
	public static string WHEEL = "DaredevilFlames/Wheel";
}
