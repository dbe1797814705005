/// <summary>
/// Holds four identifiers, each RacudaYellow, a slash, then a part name, one wheel included.
/// </summary>
public class RacudaYellowID
{
    public static string BODY = "RacudaYellow/Body";
    public static string FRONTSUSPENSION = "RacudaYellow/FrontSuspension";
    public static string ICON = "RacudaYellow/Icon";
    public static string WHEEL = "RacudaYellow/Wheel";
}
