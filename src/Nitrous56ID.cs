/// <summary>
/// Holds five string identifiers, each built as the Nitrous56 prefix, a slash, then a part name.
/// </summary>
public class Nitrous56ID
{
    public static string BODY = "Nitrous56/Body";
    public static string FRONTSUSPENSION = "Nitrous56/FrontSuspension";
    public static string ICON = "Nitrous56/Icon";
    public static string WHEELBACK = "Nitrous56/WheelBack";
    public static string WHEELFRONT = "Nitrous56/WheelFront";
}
