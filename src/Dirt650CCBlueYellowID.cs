/*
 * Holds six "Dirt650CCBlueYellow/" paths; the wheel is split into WheelBack and WheelFront,
 * alongside body, icon and both suspensions.
 */
using UnityEngine;

public class Dirt650CCBlueYellowID 
{
	public static string BACKSUSPENSION = "Dirt650CCBlueYellow/BackSuspension";
	public static string BODY = "Dirt650CCBlueYellow/Body";
	public static string FRONTSUSPENSION = "Dirt650CCBlueYellow/FrontSuspension";
	public static string ICON = "Dirt650CCBlueYellow/Icon";
	public static string WHEELBACK = "Dirt650CCBlueYellow/WheelBack";
	public static string WHEELFRONT = "Dirt650CCBlueYellow/WheelFront";
}
