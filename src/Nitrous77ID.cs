/// <summary>
/// Holds five string identifiers joining Nitrous77 to part names, with front and back wheels
/// separate.
/// </summary>
public class Nitrous77ID
{
    public static string BODY = "Nitrous77/Body";
    public static string FRONTSUSPENSION = "Nitrous77/FrontSuspension";
    public static string ICON = "Nitrous77/Icon";
    public static string WHEELBACK = "Nitrous77/WheelBack";
    public static string WHEELFRONT = "Nitrous77/WheelFront";
}
