/// <summary>
/// Resource paths of the menu sprites, all under the MenuSprite folder. MetroIcon passes them as
/// sprite ids to Resources.Load.
/// </summary>
public class MenuSpriteID {
	public static string BUCKS = "MenuSprite/bucks";
	public static string BUTTONOPTIONS = "MenuSprite/buttonOptions";
	public static string ICONBUCKS = "MenuSprite/iconBucks";
	public static string ICONCHANGEBIKE = "MenuSprite/iconChangeBike";
	public static string ICONFACEBOOK = "MenuSprite/iconFacebook";
	public static string ICONGOOGLEPLUS = "MenuSprite/iconGooglePlus";
	public static string ICONHOME = "MenuSprite/iconHome";
	/// <summary>
	/// Sprite of the badge on the frenzy button.
	/// </summary>
	public static string ICONITEMPURCHASEDSMALL = "MenuSprite/iconItemPurchasedSmall";
	public static string ICONLOCK = "MenuSprite/iconLock";
	public static string ICONMULTIPLAYER = "MenuSprite/iconMultiplayer";
	public static string ICONPLAY = "MenuSprite/iconPlay";
	public static string ICONRESTART = "MenuSprite/iconRestart";
	public static string ICONSINGLEPLAYER = "MenuSprite/iconSinglePlayer";
	public static string ICONSKIP = "MenuSprite/iconSkip";
	/// <summary>
	/// Icon of the frenzy button.
	/// </summary>
	public static string ICONSTARS = "MenuSprite/iconStars";
	public static string TROPHY = "MenuSprite/trophy";
}
