/*
 * Keeps five static paths, each "DaredevilMurica/" followed by a part name such as Body or
 * BackSuspension.
 */
using UnityEngine;

public class DaredevilMuricaID 
{
	public static string BACKSUSPENSION = "DaredevilMurica/BackSuspension";
	public static string BODY = "DaredevilMurica/Body";

	public static string FRONTSUSPENSION = "DaredevilMurica/FrontSuspension";
	public static string ICON = "DaredevilMurica/Icon";
	public static string WHEEL = "DaredevilMurica/Wheel";
}
