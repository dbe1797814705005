/*
 * Holds four "BlazeLVL2/"-prefixed paths, covering body, icon and front and back suspension.
 */
using UnityEngine;

public class BlazeLVL2ID 
{
	public static string BACKSUSPENSION = "BlazeLVL2/BackSuspension";
	public static string BODY = "BlazeLVL2/Body";
	public static string FRONTSUSPENSION = "BlazeLVL2/FrontSuspension";
	public static string ICON = "BlazeLVL2/Icon";
}
