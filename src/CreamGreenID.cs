/*
 * Holds an icon path and four part paths under "CreamGreen/", where body, wheel and both
 * suspensions carry a "Retro" name prefix.
 */
using UnityEngine;

public class CreamGreenID 
{
	public static string ICON = "CreamGreen/Icon";
	public static string RETROBACKSUSPENSION = "CreamGreen/RetroBackSuspension";
	
	public static string RETROBODY = "CreamGreen/RetroBody";
	
	public static string RETROFRONTSUSPENSION = "CreamGreen/RetroFrontSuspension";
	
	public static string RETROWHEEL = "CreamGreen/RetroWheel";
}
