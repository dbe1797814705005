/*
 * Raises a static event when a Facebook session opens.
 */
using System;

public static class FacebookEvents {

	public static event Action SessionOpenedEvent;

	public static void OnSessionOpened() {
		if (SessionOpenedEvent != null) SessionOpenedEvent();
	}
}
