/*
 * Stores four "Yellow/" paths: body, icon, wells and wheel.
 */
using UnityEngine;

public class YellowID 
{
	public static string BODY = "Yellow/Body";
	public static string ICON = "Yellow/Icon";
	public static string WELLS = "Yellow/Wells";
	public static string WHEEL = "Yellow/Wheel";
}
