// Stands in for the Facebook SDK: not logged in at start; Login opens a session for a local user
// at once and raises FacebookEvents.SessionOpenedEvent.
using System;

public static class FacebookSdk {

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string UserName { get; private set; }
	public static string AccessToken { get; private set; }

	public static void Login(Action<bool> done) {
		UserName = Environment.UserName;
		UserId = "fb-" + UserName;
		AccessToken = Guid.NewGuid().ToString("N");
		IsLoggedIn = true;
		FacebookEvents.OnSessionOpened();
		done(true);
	}
}
