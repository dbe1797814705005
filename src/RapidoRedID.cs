/*
 * Stores five "RapidoRed/" paths: back suspension, body, front suspension, icon and wheel.
 */
using UnityEngine;

public class RapidoRedID 
{
	public static string BACKSUSPENSION = "RapidoRed/BackSuspension";
	public static string BODY = "RapidoRed/Body";
	public static string FRONTSUSPENSION = "RapidoRed/FrontSuspension";
	public static string ICON = "RapidoRed/Icon";
	public static string WHEEL = "RapidoRed/Wheel";
}
