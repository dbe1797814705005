/*
 * Stores six "FreeBlue/" paths: the icon plus "FreeBike" body, back and front suspension, and back
 * and front wheel.
 */
using UnityEngine;

public class FreeBlueID 
{
	public static string FREEBIKEBODY = "FreeBlue/FreeBikeBody";
	
	public static string FREEBIKESUSPENSIONBACK = "FreeBlue/FreeBikeSuspensionBack";
	public static string FREEBIKESUSPENSIONFRONT = "FreeBlue/FreeBikeSuspensionFront";
	
	public static string FREEBIKEWHEELBACK = "FreeBlue/FreeBikeWheelBack";
	public static string FREEBIKEWHEELFRONT = "FreeBlue/FreeBikeWheelFront";
	
	public static string ICON = "FreeBlue/Icon";
}
