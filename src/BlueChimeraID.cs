/*
 * Keeps four part paths, each built as "BlueChimera/" plus a part name.
 */
using UnityEngine;

public class BlueChimeraID 
{
	public static string BODY = "BlueChimera/Body";
	public static string FRONTSUSPENSION = "BlueChimera/FrontSuspension";
	public static string ICON = "BlueChimera/Icon";
	public static string WHEEL = "BlueChimera/Wheel";
}
