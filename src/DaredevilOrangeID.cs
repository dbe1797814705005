/*
 * Stores five "DaredevilOrange/" part paths; since the fields aren't readonly, any assignment
 * changes them for all users.
 */
using UnityEngine;

public class DaredevilOrangeID 
{
	public static string BACKSUSPENSION = "DaredevilOrange/BackSuspension";
	public static string BODY = "DaredevilOrange/Body";

	public static string FRONTSUSPENSION = "DaredevilOrange/FrontSuspension";
	public static string ICON = "DaredevilOrange/Icon";
	public static string WHEEL = "DaredevilOrange/Wheel";
}
