/// <summary>
/// Holds four identifiers under RacudaOrange, adding a front suspension entry beside one wheel.
/// </summary>
public class RacudaOrangeID
{
    public static string BODY = "RacudaOrange/Body";
    public static string FRONTSUSPENSION = "RacudaOrange/FrontSuspension";
    public static string ICON = "RacudaOrange/Icon";
    public static string WHEEL = "RacudaOrange/Wheel";
}
