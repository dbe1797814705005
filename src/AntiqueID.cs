/*
 * Holds four "Antique/"-prefixed part paths in mutable static fields.
 */
using UnityEngine;

public class AntiqueID 
{
	public static string BODY = "Antique/Body";
	public static string FRONTSUSPENSION = "Antique/FrontSuspension";
	public static string ICON = "Antique/Icon";
	public static string WHEEL = "Antique/Wheel";
}
