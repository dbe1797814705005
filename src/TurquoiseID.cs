/*
 * Holds four "Turquoise/" paths, with Wells alongside body, icon and wheel.
 */
using UnityEngine;

public class TurquoiseID 
{
	public static string BODY = "Turquoise/Body";
	public static string ICON = "Turquoise/Icon";
	public static string WELLS = "Turquoise/Wells";
	public static string WHEEL = "Turquoise/Wheel";
}
