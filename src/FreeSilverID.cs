/*
 * Keeps six static "FreeSilver/" paths; five part names carry a "FreeBike" prefix, with separate
 * back and front suspension and wheel.
 */
using UnityEngine;

public class FreeSilverID 
{
	public static string FREEBIKEBODY = "FreeSilver/FreeBikeBody";

	public static string FREEBIKESUSPENSIONBACK = "FreeSilver/FreeBikeSuspensionBack";
	public static string FREEBIKESUSPENSIONFRONT = "FreeSilver/FreeBikeSuspensionFront";

	public static string FREEBIKEWHEELBACK = "FreeSilver/FreeBikeWheelBack";
	public static string FREEBIKEWHEELFRONT = "FreeSilver/FreeBikeWheelFront";

	public static string ICON = "FreeSilver/Icon";
}
