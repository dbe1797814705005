/*
 * Static relay for the backend's answers. Each On method raises its event only when there are
 * subscribers, and does nothing otherwise.
 */
using System;
using System.Collections.Generic;

public static class BackendEvents {

	/// <summary>
	/// The three lists arrive in this order: matches where it is the player's turn, matches where
	/// it is the opponent's turn, and finished matches.
	/// </summary>
	public static event Action<bool, bool, List<MultiplayerMatch>, List<MultiplayerMatch>, List<MultiplayerMatch>> MatchesReceivedEvent;
	public static event Action<MultiplayerMatch> MatchReceivedEvent;
	/// <summary>
	/// The bool tells whether the replay is the player's own turn or the opponent's.
	/// </summary>
	public static event Action<Valnevex.HttpResponse, MultiplayerMatch, bool> ReplayDataReceivedEvent;
	/// <summary>
	/// Carries the same match and isPlayer pair as the received event, for failed downloads.
	/// </summary>
	public static event Action<MultiplayerMatch, bool> ReplayDataFailedEvent;
	public static event Action TurnSetSuccessEvent;
	public static event Action TurnSetFailedEvent;
	public static event Action TurnFinalizedEvent;

	public static void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurnMatches, List<MultiplayerMatch> opponentTurnMatches, List<MultiplayerMatch> overMatches) {
		if (MatchesReceivedEvent != null) MatchesReceivedEvent(limitReached, versionCanCreateMatchup, playerTurnMatches, opponentTurnMatches, overMatches);
	}

	public static void OnMatchReceived(MultiplayerMatch match) {
		if (MatchReceivedEvent != null) MatchReceivedEvent(match);
	}

	public static void OnReplayDataReceived(Valnevex.HttpResponse response, MultiplayerMatch match, bool isPlayer) {
		if (ReplayDataReceivedEvent != null) ReplayDataReceivedEvent(response, match, isPlayer);
	}

	public static void OnReplayDataFailed(MultiplayerMatch match, bool isPlayer) {
		if (ReplayDataFailedEvent != null) ReplayDataFailedEvent(match, isPlayer);
	}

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
