/// <summary>
/// Holds three slash-separated identifiers under PoultryGreen, with one shared wheel entry.
/// </summary>
public class PoultryGreenID
{
    public static string BODY = "PoultryGreen/Body";
    public static string ICON = "PoultryGreen/Icon";
    public static string WHEEL = "PoultryGreen/Wheel";
}
