/*
 * Keeps three "ChromeLVL3/" paths, one each for body, icon and wheel.
 */
using UnityEngine;

public class ChromeLVL3ID 
{
	public static string BODY = "ChromeLVL3/Body";
	public static string ICON = "ChromeLVL3/Icon";
	public static string WHEEL = "ChromeLVL3/Wheel";
}
