/*
 * Holds four "AirBikeLv2/"-prefixed path strings in public static fields shared by all callers.
 */
using UnityEngine;

public class AirBikeLv2ID 
{
	public static string BODY = "AirBikeLv2/Body";
	public static string ICON = "AirBikeLv2/Icon";
	public static string WHEEL = "AirBikeLv2/Wheel";
	public static string WHEELINVISIBLE = "AirBikeLv2/WheelInvisible";
}
