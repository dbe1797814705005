/*
 * Keeps four "CountrySilver/" paths in static fields; reassigning one affects every later reader.
 */
using UnityEngine;

public class CountrySilverID 
{
	public static string BODY = "CountrySilver/Body";

	public static string FRONTSUSPENSION = "CountrySilver/FrontSuspension";
	public static string ICON = "CountrySilver/Icon";
	public static string WHEEL = "CountrySilver/Wheel";
}
