/*
 * Wraps FacebookSdk login, saving the user's id and name to preferences and signalling listeners
 * once they are saved.
 */
using System;

/// <summary>
/// The player's Facebook session; the user's id and name are kept in the preferences the cloud
/// save carries over.
/// </summary>
public class GameFacebookManager : AutoSingleton<GameFacebookManager> {

	public static event Action OnUserInfoLoaded;

	private bool _loggingIn;

	protected override void OnAwake() {
		// Keeps the manager across scene loads, so a late login callback still finds it.
		DontDestroyOnLoad(this);
		base.OnAwake();
	}

	public static bool IsLoggedIn() {
		return FacebookSdk.IsLoggedIn;
	}

	public static string GetFacebookToken() {
		// Gives empty text instead of null when no token is held.
		return FacebookSdk.AccessToken ?? string.Empty;
	}

	public bool IsLoggingIn() {
		return _loggingIn;
	}

	public string PlayerAlias() {
		return Preference.GetString("FacebookPlayerAlias", string.Empty);
	}

	public void Login(Action onLoggedIn, bool allowLoginUI, Action onFailed) {
		// Stays true until the login callback runs, whether it succeeds or fails.
		_loggingIn = true;
		FacebookSdk.Login(delegate(bool success) {
			_loggingIn = false;
			if (!success) {
				if (onFailed != null) onFailed();
				return;
			}
			Preference.SetString("FacebookPlayerId", FacebookSdk.UserId);
			Preference.SetString("FacebookPlayerAlias", FacebookSdk.UserName);
			// Preferences are saved before the events fire, so handlers that read PlayerAlias see
			// the new name.
			Preference.Save();
			if (OnUserInfoLoaded != null) OnUserInfoLoaded();
			if (onLoggedIn != null) onLoggedIn();
		});
	}
}
