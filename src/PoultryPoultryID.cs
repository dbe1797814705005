/// <summary>
/// Holds three identifiers, each PoultryPoultry, a slash, then a part name.
/// </summary>
public class PoultryPoultryID
{
    public static string BODY = "PoultryPoultry/Body";
    public static string ICON = "PoultryPoultry/Icon";
    public static string WHEEL = "PoultryPoultry/Wheel";
}
