/*
 * Keeps four static path strings, each "America/" plus a part name.
 */
using UnityEngine;

public class AmericaID 
{
	public static string BODY = "America/Body";

	public static string FRONTSUSPENSION = "America/FrontSuspension";
	public static string ICON = "America/Icon";
	public static string WHEEL = "America/Wheel";
}
