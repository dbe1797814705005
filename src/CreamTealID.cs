/*
 * Holds five "CreamTeal/" paths whose non-icon part names all begin with "Retro", such as
 * "CreamTeal/RetroWheel".
 */
using UnityEngine;

public class CreamTealID 
{
	public static string ICON = "CreamTeal/Icon";
	public static string RETROBACKSUSPENSION = "CreamTeal/RetroBackSuspension";
	
	public static string RETROBODY = "CreamTeal/RetroBody";
	
	public static string RETROFRONTSUSPENSION = "CreamTeal/RetroFrontSuspension";
	
	public static string RETROWHEEL = "CreamTeal/RetroWheel";
}
