/*
 * Static path strings, all under VintageBlackWhite, naming its body, front suspension, icon and
 * wheel.
 */
using UnityEngine;
				
public class VintageBlackWhiteID
{
	public static string BODY = 		"VintageBlackWhite/Body";
	public static string FRONTSUSPENSION = 	"VintageBlackWhite/FrontSuspension";
	public static string ICON = 		"VintageBlackWhite/Icon";
	public static string WHEEL = 		"VintageBlackWhite/Wheel";
}
