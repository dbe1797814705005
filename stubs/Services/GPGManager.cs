// Stands in for the Google Play games plugin's event hub (GPGManager).
using System;

public static class GPGManager {

	public static event Action<string> authenticationSucceededEvent;

	public static void OnAuthenticationSucceeded(string playerId) {
		if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
	}
}
