/*
 * Static hook that raises GameLoadedFromCloudEvent for any subscribers.
 */
using System;

public static class BackendCloudEvents {

	public static event Action GameLoadedFromCloudEvent;

	public static void OnGameLoadedFromCloud() {
		if (GameLoadedFromCloudEvent != null) GameLoadedFromCloudEvent();
	}
}
