/*
 * Holds four "E1/" paths: back suspension, body, icon and wheel.
 */
using UnityEngine;

public class E1ID 
{
	public static string BACKSUSPENSION = "E1/BackSuspension";
	public static string BODY = "E1/Body";
	public static string ICON = "E1/Icon";
	public static string WHEEL = "E1/Wheel";
}
