/*
 * Holds six "FreeBlack/" paths; apart from the icon, part names start with "FreeBike" and split
 * suspension and wheel into back and front.
 */
using UnityEngine;

public class FreeBlackID
{
	public static string FREEBIKEBODY = "FreeBlack/FreeBikeBody";
	
	public static string FREEBIKESUSPENSIONBACK = "FreeBlack/FreeBikeSuspensionBack";
	public static string FREEBIKESUSPENSIONFRONT = "FreeBlack/FreeBikeSuspensionFront";
	
	public static string FREEBIKEWHEELBACK = "FreeBlack/FreeBikeWheelBack";
	public static string FREEBIKEWHEELFRONT = "FreeBlack/FreeBikeWheelFront";
	
	public static string ICON = "FreeBlack/Icon";
}
