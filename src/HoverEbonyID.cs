/*
 * Holds only two "HoverEbony/" paths, for the body and the icon.
 */
using UnityEngine;

public class HoverEbonyID {

	public static string BODY = "HoverEbony/Body";
	public static string ICON = "HoverEbony/Icon";
}
