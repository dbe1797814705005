/// <summary>
/// Holds three PoultryPurple identifiers: body, icon and a single wheel.
/// </summary>
public class PoultryPurpleID
{
    public static string BODY = "PoultryPurple/Body";
    public static string ICON = "PoultryPurple/Icon";
    public static string WHEEL = "PoultryPurple/Wheel";
}
