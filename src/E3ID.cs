/*
 * Keeps four "E3/" paths: back suspension, body, icon and wheel.
 */
using UnityEngine;

public class E3ID 
{
	public static string BACKSUSPENSION = "E3/BackSuspension";
	public static string BODY = "E3/Body";
	public static string ICON = "E3/Icon";
	public static string WHEEL = "E3/Wheel";
}
