/*
 * Holds six "Dirt650CCGreenPurple/" paths with separate front and back wheel entries, plus body,
 * icon and both front and back suspensions.
 */
using UnityEngine;

public class Dirt650CCGreenPurpleID 
{
	public static string BACKSUSPENSION = "Dirt650CCGreenPurple/BackSuspension";
	public static string BODY = "Dirt650CCGreenPurple/Body";
	public static string FRONTSUSPENSION = "Dirt650CCGreenPurple/FrontSuspension";
	public static string ICON = "Dirt650CCGreenPurple/Icon";
	public static string WHEELBACK = "Dirt650CCGreenPurple/WheelBack";
	public static string WHEELFRONT = "Dirt650CCGreenPurple/WheelFront";
}
