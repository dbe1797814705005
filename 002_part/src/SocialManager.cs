using System;

/// <summary>
/// The player's sign-ins: Google Play through its plugin, Facebook through GameFacebookManager.
/// </summary>
public class SocialManager : AutoSingleton<SocialManager> {

	public event Action OnGameCenterAuthentificationEvent;

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		base.OnAwake();
	}

	public bool IsLoggedIn(SocialPlatform platform) {
		switch (platform) {
		case SocialPlatform.googlePlay:
			return PlayGameServices.isSignedIn();
		case SocialPlatform.facebook:
			return GameFacebookManager.IsLoggedIn();
		case SocialPlatform.offline:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Achievements listen for the sign-in first, so their metadata loads as soon as it succeeds.
	/// </summary>
	public void AuthenticateGooglePlay() {
		AutoSingleton<AchievementsManager>.Instance.RegisterAuthentication();
		PlayGameServices.authenticate();
	}

	public string GetGooglePlayID() {
		return PlayGameServices.isSignedIn() ? PlayGameServices.getLocalPlayerInfo().playerId : string.Empty;
	}

	public string GooglePlayPlayerAlias() {
		return PlayGameServices.isSignedIn() ? PlayGameServices.getLocalPlayerInfo().name : string.Empty;
	}

	public string GetFacebookID() {
		return Preference.GetString("FacebookPlayerId", string.Empty);
	}

	public string GetGameCenterID() {
		return string.Empty;
	}

	public string PlayerAlias() {
		return GameFacebookManager.IsLoggedIn() ? AutoSingleton<GameFacebookManager>.Instance.PlayerAlias() : GooglePlayPlayerAlias();
	}
}
