using System;

/// <summary>
/// The player's sign-ins: Google Play through its plugin, Facebook through GameFacebookManager; and the
/// local leaderboards.
/// </summary>
public class SocialManager : AutoSingleton<SocialManager> {

	public event Action OnGameCenterAuthentificationEvent;

	private ScoreProviderLocal _localScores;

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		_localScores = new ScoreProviderLocal();
		GameEvents.GameEndedEvent += OnGameEnded;
		base.OnAwake();
	}

	/// <summary>
	/// Every run's distance and bucks go to the local leaderboards, with the bike that rode it.
	/// </summary>
	private void OnGameEnded(int distance, int stars, int bucks, int starsSingleJump, int ragdollDistance, int level, int totalStars, string bikeID) {
		_localScores.SubmitScore(LeaderboardType.longestDistance, string.Empty, distance, bikeID);
		_localScores.SubmitScore(LeaderboardType.mostBucksPickedUpSingleRun, string.Empty, bucks, bikeID);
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
