/*
 * Stores five "SoldierSand/" paths, a Cart path among them, in reassignable static fields.
 */
using UnityEngine;

public class SoldierSandID 
{
	public static string BODY = "SoldierSand/Body";
	public static string CART = "SoldierSand/Cart";
	public static string FRONTSUSPENSION = "SoldierSand/FrontSuspension";
	public static string ICON = "SoldierSand/Icon";
	public static string WHEEL = "SoldierSand/Wheel";
}
