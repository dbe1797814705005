/*
 * Holds five "CreamRed/" paths; apart from the icon, each part name starts with "Retro", as in
 * "CreamRed/RetroBody".
 */
using UnityEngine;

public class CreamRedID 
{
	public static string ICON = "CreamRed/Icon";
	public static string RETROBACKSUSPENSION = "CreamRed/RetroBackSuspension";
	
	public static string RETROBODY = "CreamRed/RetroBody";
	
	public static string RETROFRONTSUSPENSION = "CreamRed/RetroFrontSuspension";
	
	public static string RETROWHEEL = "CreamRed/RetroWheel";
}
