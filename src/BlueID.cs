/*
 * Holds four "Blue/" paths; Wells sits beside body, icon and wheel.
 */
using UnityEngine;

public class BlueID 
{
	public static string BODY = "Blue/Body";
	public static string ICON = "Blue/Icon";
	public static string WELLS = "Blue/Wells";
	public static string WHEEL = "Blue/Wheel";
}
