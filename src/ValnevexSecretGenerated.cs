/// <summary>
/// Holds compile-time string constants for third-party service IDs and keys, Facebook sharing
/// settings and game server base addresses, with separate iphone, android or amazon variants where
/// a service differs by platform. Because every member is const, C# copies each value into any
/// assembly that references it at compile time, so changing a value here takes effect only after
/// those assemblies are rebuilt.
/// </summary>
public static class ValnevexSecretGenerated {
public const string Vungle_iphone = "YOUR_VUNGLE_IPHONE_APP_ID";
public const string Facebook_picture_url = "http://studio.example/images/game-logo.png";
public const string Playhaven_token_iphone = "YOUR_PLAYHAVEN_IPHONE_TOKEN";
public const string Facebook_webpage_id = "YOUR_FACEBOOK_PAGE_ID";
public const string Tapjoy_secret_android = "YOUR_TAPJOY_ANDROID_SECRET";
public const string Playhaven_token_android = "YOUR_PLAYHAVEN_ANDROID_TOKEN";
public const string Google_cloud_messaging_android = "YOUR_GCM_SENDER_ID";
public const string Tapjoy_id_android = "YOUR_TAPJOY_ANDROID_APP_ID";
public const string secret = "YOUR_SERVER_SECRET";
public const string Flurry_amazon_key = "YOUR_FLURRY_AMAZON_KEY";
public const string Facebook_game_app_id = "YOUR_FACEBOOK_APP_ID";
/// <summary>
/// This URL ends in a slash, so text appended to it needs no extra separator.
/// </summary>
public const string Facebook_achievement_url = "http://game.example/fbachievement/";
public const string Tapjoy_id_iphone = "YOUR_TAPJOY_IPHONE_APP_ID";
public const string Playhaven_secret_android = "YOUR_PLAYHAVEN_ANDROID_SECRET";
public const string Facebook_application_name = "Extreme Bike Trip";
/// <summary>
/// Neither server base address ends in a slash, so any path joined to one must begin with its own
/// separator.
/// </summary>
public const string serverURL = "https://game-server.example";
public const string Playhaven_secret_iphone = "YOUR_PLAYHAVEN_IPHONE_SECRET";
public const string Vungle_android = "YOUR_VUNGLE_ANDROID_APP_ID";
public const string Flurry_iphone_key = "YOUR_FLURRY_IPHONE_KEY";
public const string Facebook_link_url = "http://game.example";
public const string Google_purchase_encoded64key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
public const string Tapjoy_secret_iphone = "YOUR_TAPJOY_IPHONE_SECRET";
public const string serverStageURL = "https://game-server-stage.example";
public const string Flurry_android_key = "YOUR_FLURRY_ANDROID_KEY";
}
