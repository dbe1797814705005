/*
 * The same four static part paths as VintageBlackWhiteID, here each prefixed with VintageBlue.
 */
using UnityEngine;
				
public class VintageBlueID
{
	public static string BODY = 		"VintageBlue/Body";
	public static string FRONTSUSPENSION = 	"VintageBlue/FrontSuspension";
	public static string ICON = 		"VintageBlue/Icon";
	public static string WHEEL = 		"VintageBlue/Wheel";
}
