/// <summary>
/// Groups string keys by feature: every class holds only public static string fields, and most
/// values are the class name, an underscore and the field name, so MULTIPLAYER.TIMER holds
/// "MULTIPLAYER_TIMER". The prefix keeps keys distinct where field names repeat, since
/// ACTIONPROPS.MIN_DISTANCE gives "ACTIONPROPS_MIN_DISTANCE" while PICKUPS.MIN_DISTANCE gives
/// "PICKUPS_MIN_DISTANCE". No class has instance members or methods, so callers read the fields
/// directly without creating objects. Because the fields are static rather than const, readers get
/// the stored value at run time instead of a copy inlined at compile time.
/// </summary>
public class SOCIAL_CONFIG
{	
	public static string LOGIN_TIMER_ONPAUSE = "SOCIAL_LOGIN_TIMER_ONPAUSE";
}
public class TIMER
{
	public static string VALIDATION_ENABLED = "TIMER_VALIDATION_ENABLED";
}
public class CRATE
{
	public static string ITEMS = "CRATE_ITEMS";
	public static string MIN_ITEMS = "CRATE_MIN_ITEMS";
	public static string MAX_ITEMS = "CRATE_MAX_ITEMS";
	
}
public class FACEBOOK
{
	public static string MAX_FRIENDS = "FACEBOOK_MAX_FRIENDS";
	public static string SELECT_ALL_FRIENDS = "FACEBOOK_SELECT_ALL_FRIENDS";
	public static string SELECT_ALL_MAX = "FACBEOOK_SELECT_ALL_MAX";
	public static string LIKE_REWARD = "FACEBOOK_LIKE_REWARD";
	public static string MAX_PICTURES = "FACEBOOK_MAX_PICTURES";
}
public class MULTIPLAYER
{
	public static string RETRY_BASE_PRICE = "MULTIPLAYER_RETRY_BASE_PRICE";
	public static string RETRY_POW = "MULTIPLAYER_RETRY_POW";
	public static string TIMER = "MULTIPLAYER_TIMER";
	public static string UNLOCK_LEVEL = "MULTIPLAYER_UNLOCK_LEVEL";
	public static string WIN_PRICE = "MULTIPLAYER_WIN_PRICE";
    public static string REPLAY_VERSION = "MULTIPLAYER_REPLAY_VERSION";
    public static string MODE_ENABLED = "MULTIPLAYER_MODE_ENABLED";
    public static string RANDOM_ENABLED = "MULTIPLAYER_RANDOM_ENABLED";
    public static string RETRY_TIME = "MULTIPLAYER_RETRY_TIME";
}
public class LOBBY
{
	public static string PULL_UPDATE_TIMER = "LOBBY_PULL_UPDATE_TIMER";

}
public class PROPS
{
	public static string PROBABILITY = "PROPS_PROBABILITY";
}
public class SHOP
{
	public static string STARS_FOR_BUCKS = "SHOP_STARS_FOR_BUCKS";
}
public class ACTIONPROPS
{
	public static string MIN_DISTANCE = "ACTIONPROPS_MIN_DISTANCE";
	public static string MAX_DISTANCE = "ACTIONPROPS_MAX_DISTANCE";
}
public class PICKUPS
{
	public static string MIN_DISTANCE = "PICKUPS_MIN_DISTANCE";
	public static string MAX_DISTANCE = "PICKUPS_MAX_DISTANCE";
}
public class STUNTS
{
	public static string DECAY = "STUNTS_DECAY";	
	public static string MAX_DECAY = "STUNTS_MAX_DECAY";	
	public static string MAX_ITEMS = "STUNTS_MAX_ITEMS";
}
public class STATS
{
	public static string MAX_VALUE = "STATS_MAX_VALUE";
}
public class RECEIPT
{
	public static string UNKNOWN_VALIDATION = "RECEIPT_UNKNOWN_VALIDATION";
}
public class GROUND
{
	public static string SAMPLING1_MAX = "GROUND_SAMPLING1_MAX";
	public static string SAMPLING1_MIN = "GROUND_SAMPLING1_MIN";
	public static string SAMPLING1_FACTOR = "GROUND_SAMPLING1_FACTOR";
	public static string SAMPLING1_START = "GROUND_SAMPLING1_START";
	public static string SAMPLING1_NOISEY = "GROUND_SAMPLING1_NOISEY";
	public static string SAMPLING2_START = "GROUND_SAMPLING2_START";
	public static string SAMPLING2_NOISEY = "GROUND_SAMPLING2_NOISEY";
	public static string SAMPLING2_FACTOR = "GROUND_SAMPLING2_FACTOR";
	
	public static string HMAX_CUTOFF_DISTANCE = "GROUND_HMAX_CUTOFF_DISTANCE";
	
	public static string H1_MIN = "GROUND_H1_MIN";
	public static string H1_MAX = "GROUND_H1_MAX";
	
	public static string H2_MIN = "GROUND_H2_MIN";
	public static string H2_MAX = "GROUND_H2_MAX";
	
	public static string SLOPE_NOISEY = "GROUND_SLOPE_NOISEY";
	public static string SLOPE_FACTOR = "GROUND_SLOPE_FACTOR";
}
public class TUTORIAL
{
	public static string SLAM_TARGET = "TUTORIAL_SLAM_TARGET";
	public static string SLAM_LEVEL = "TUTORIAL_SLAM_LEVEL";
}
public class BIKE
{
	public static string MEGA_BOOST_FACTOR = "BIKE_MEGA_BOOST_FACTOR";
}
public class RATE
{
	public static string EVERY_N_GAME = "RATE_EVERY_N_GAME";
	public static string AFTER_LEVEL = "RATE_AFTER_LEVEL";
}
public class SPECIAL_OFFERS
{
	public static string ID = "SPECIAL_OFFERS_ID";
}
public class FRENZY
{
	public static string TIMER = "FRENZY_TIMER";
	public static string RANDOM_FACTOR = "FRENZY_RANDOM_FACTOR";
	public static string HEIGHT = "FRENZY_HEIGHT";
	public static string RANGE_X = "FRENZY_RANGE_X";
	public static string RANGE_Y = "FRENZY_RANGE_Y";
	public static string STARTING_Y = "FRENZY_STARTING_Y";
	public static string BUY_RUN_ENABLE = "FRENZY_BUY_RUN_ENABLE";
	public static string NEXT_RUN_HOUR = "FRENZY_NEXT_RUN_HOUR";
}
