/*
 * Stores two "HoverRed/" paths, body and icon, in reassignable static fields.
 */
using UnityEngine;

public class HoverRedID {

	public static string BODY = "HoverRed/Body";
	public static string ICON = "HoverRed/Icon";
}
