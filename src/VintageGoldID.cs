/*
 * Static body, front suspension, icon and wheel paths, each prefixed with VintageGold.
 */
using UnityEngine;
				
public class VintageGoldID
{
	public static string BODY = 		"VintageGold/Body";
	public static string FRONTSUSPENSION = 	"VintageGold/FrontSuspension";
	public static string ICON = 		"VintageGold/Icon";
	public static string WHEEL = 		"VintageGold/Wheel";
}
