/*
 * Holds three "ChromeLVL1/" paths: body, icon and wheel, in static fields.
 */
using UnityEngine;

public class ChromeLVL1ID 
{
	public static string BODY = "ChromeLVL1/Body";
	public static string ICON = "ChromeLVL1/Icon";
	public static string WHEEL = "ChromeLVL1/Wheel";
}
