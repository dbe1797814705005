/*
 * Holds three "ChromeLVL2/" paths for body, icon and wheel, as static fields.
 */
using UnityEngine;

public class ChromeLVL2ID 
{
	public static string BODY = "ChromeLVL2/Body";
	public static string ICON = "ChromeLVL2/Icon";
	public static string WHEEL = "ChromeLVL2/Wheel";
}
