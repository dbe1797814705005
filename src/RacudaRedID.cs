/// <summary>
/// Holds four slash-separated RacudaRed identifiers for body, front suspension, icon and wheel.
/// </summary>
public class RacudaRedID
{
    public static string BODY = "RacudaRed/Body";
    public static string FRONTSUSPENSION = "RacudaRed/FrontSuspension";
    public static string ICON = "RacudaRed/Icon";
    public static string WHEEL = "RacudaRed/Wheel";
}
