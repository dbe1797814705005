/// <summary>
/// Holds five string identifiers, each the Nitrous6 prefix and a slash before a part name.
/// </summary>
public class Nitrous6ID
{
    public static string BODY = "Nitrous6/Body";
    public static string FRONTSUSPENSION = "Nitrous6/FrontSuspension";
    public static string ICON = "Nitrous6/Icon";
    public static string WHEELBACK = "Nitrous6/WheelBack";
    public static string WHEELFRONT = "Nitrous6/WheelFront";
}
