using System;

public static class BackendEvents {

	public static event Action TurnSetSuccessEvent;
	public static event Action TurnSetFailedEvent;
	public static event Action TurnFinalizedEvent;

	public static void OnTurnSetSuccess() {
		if (TurnSetSuccessEvent != null) TurnSetSuccessEvent();
	}

	public static void OnTurnSetFailed() {
		if (TurnSetFailedEvent != null) TurnSetFailedEvent();
	}

	public static void OnTurnFinalized() {
		if (TurnFinalizedEvent != null) TurnFinalizedEvent();
	}
}
