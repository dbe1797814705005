/*
 * Keeps two static "HoverIvory/" paths, one for body and one for icon.
 */
using UnityEngine;

public class HoverIvoryID {

	public static string BODY = "HoverIvory/Body";
	public static string ICON = "HoverIvory/Icon";
}
