/*
 * Holds four path strings, each "AirBikeLv3/" followed by a part name, as static fields.
 */
using UnityEngine;

public class AirBikeLv3ID 
{
	public static string BODY = "AirBikeLv3/Body";
	public static string ICON = "AirBikeLv3/Icon";
	public static string WHEEL = "AirBikeLv3/Wheel";
	public static string WHEELINVISIBLE = "AirBikeLv3/WheelInvisible";
}
