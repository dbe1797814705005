/*
 * Static hook that raises BootEvent on OnBoot for any subscribers.
 */
using System;

public static class AdEvents {

	public static event Action BootEvent;

	public static void OnBoot() {
		if (BootEvent != null) BootEvent();
	}
}
