/*
 * Holds four "BrownChimera/"-prefixed part paths in public static fields that any code may
 * reassign.
 */
using UnityEngine;

public class BrownChimeraID 
{
	public static string BODY = "BrownChimera/Body";
	public static string FRONTSUSPENSION = "BrownChimera/FrontSuspension";
	public static string ICON = "BrownChimera/Icon";
	public static string WHEEL = "BrownChimera/Wheel";
}
