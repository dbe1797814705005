/*
 * Stores five static "RuggedPurple/" paths, each the prefix followed by a part name such as Wheel.
 */
using UnityEngine;

public class RuggedPurpleID 
{
	public static string BACKSUSPENSION = "RuggedPurple/BackSuspension";
	public static string BODY = "RuggedPurple/Body";
	public static string FRONTSUSPENSION = "RuggedPurple/FrontSuspension";
	public static string ICON = "RuggedPurple/Icon";
	public static string WHEEL = "RuggedPurple/Wheel";
}
