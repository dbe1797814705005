/*
 * Holds four "AlienBlack/"-prefixed part paths; the fields aren't readonly, so any assignment
 * changes them globally.
 */
using UnityEngine;

public class AlienBlackID 
{
	public static string BODY = "AlienBlack/Body";
	public static string FRONTSUSPENSION = "AlienBlack/FrontSuspension";
	public static string ICON = "AlienBlack/Icon";
	public static string WHEEL = "AlienBlack/Wheel";
}
