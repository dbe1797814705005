/// <summary>
/// Identifies a sign-in platform; SocialManager.IsLoggedIn treats offline as always signed in.
/// </summary>
public enum SocialPlatform {
	offline,
	googlePlay,
	facebook,
	gameCenter
}
