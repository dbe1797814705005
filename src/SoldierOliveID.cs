/*
 * Keeps five "SoldierOlive/" paths: body, cart, front suspension, icon and wheel, in static
 * fields.
 */
using UnityEngine;

public class SoldierOliveID 
{
	public static string BODY = "SoldierOlive/Body";
	public static string CART = "SoldierOlive/Cart";
	public static string FRONTSUSPENSION = "SoldierOlive/FrontSuspension";
	public static string ICON = "SoldierOlive/Icon";
	public static string WHEEL = "SoldierOlive/Wheel";
}
