/// <summary>
/// Holds two static string keys, each the XP prefix plus its field name.
/// </summary>
public class XP
{
    public static string STUNT = "XP_STUNT";
    public static string ONEMETER = "XP_ONEMETER";
}
