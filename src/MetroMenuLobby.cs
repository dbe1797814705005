/*
 * Builds the page and asks the backend for the matches if the credentials are valid. The list is
 * filled when the matches event arrives. Tapping an open row makes its match the current one,
 * refreshes it and covers the screen with the loading overlay. The single-match event then starts
 * the replay fetches. A counter of outstanding fetches loads the game once each one has either
 * succeeded or failed. The backend handlers are subscribed in OnAwake and removed in Cleanup when
 * the page is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's matches from the server. One waiting for the player opens: its results to see, or
/// its turn to play, once the replays the mode shows are fetched. One waiting for the opponent is
/// only listed. The lobby tutorial shows the first time.
/// </summary>
public class MetroMenuLobby : MetroMenuPage {

	private MetroLayout _list;
	/// <summary>
	/// Fetches not yet answered, plus one held by OnMatchReceived while it starts them. The game
	/// loads when it reaches zero.
	/// </summary>
	private int _replaysPending;

	public MetroMenuPage Setup() {
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		root.Add(MetroLabel.Create("txt_multiplayer").SetStyle(MetroStyle.UnderlinedCenteredTitle));
		_list = MetroLayout.Create(Direction.vertical);
		_list.SetMass(5f);
		root.Add(_list);
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		back.OnButtonClicked += delegate {
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fade);
		};
		root.Add(back);
		// With invalid credentials no request is made here.
		if (AutoSingleton<BackendManager>.Instance.ArePlayerCredentialsValid()) {
			AutoSingleton<BackendMatchupManager>.Instance.GetMatches();
		}
		return this;
	}

	protected override void OnAwake() {
		BackendEvents.MatchesReceivedEvent += OnMatchesReceived;
		BackendEvents.MatchReceivedEvent += OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent += OnReplayDataReceived;
		BackendEvents.ReplayDataFailedEvent += OnReplayDataFailed;
	}

	protected override void Cleanup() {
		BackendEvents.MatchesReceivedEvent -= OnMatchesReceived;
		BackendEvents.MatchReceivedEvent -= OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent -= OnReplayDataReceived;
		BackendEvents.ReplayDataFailedEvent -= OnReplayDataFailed;
	}

	protected override void OnStart() {
		AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.lobby, delegate {});
		base.OnStart();
	}

	private void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurnMatches, List<MultiplayerMatch> opponentTurnMatches, List<MultiplayerMatch> overMatches) {
		// Clearing first means each batch replaces the rows instead of adding to them.
		_list.Clear();
		foreach (MultiplayerMatch mm in playerTurnMatches) {
			// Player-turn matches open both for a turn to play and for results to see. Only the
			// status text differs.
			AddRow(mm, mm.IsPlayableForPlayer() ? "txt_endRunPlayTurn" : "txt_lobbyResult", true);
		}
		foreach (MultiplayerMatch mm in opponentTurnMatches) {
			AddRow(mm, "txt_endRunWaitingOpponentTurn", false);
		}
		foreach (MultiplayerMatch mm in overMatches) {
			AddRow(mm, "txt_lobbyOver", true);
		}
		_list.Reflow();
	}

	private void AddRow(MultiplayerMatch mm, string status, bool opens) {
		MetroButton row = MetroButton.Create();
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		row.Add(layout);
		// A match with no opponent info yet shows the pending-opponent text in place of a name.
		layout.Add(MetroLabel.Create((mm.OpponentInfo == null) ? "txt_endRunPendingOpponent" : mm.OpponentInfo._displayName));
		layout.Add(MetroLabel.Create(status).SetMass(2f));
		if (opens) {
			row.SetStyle(MetroStyle.Highlight);
			row.OnButtonClicked += delegate {
				AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded = mm;
				AutoSingleton<BackendMatchupManager>.Instance.RefreshCurrentMatch();
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
			};
		}
		_list.Add(row);
	}

	/// <summary>
	/// A turn to play shows the opponent's replay; results show both.
	/// </summary>
	private void OnMatchReceived(MultiplayerMatch mm) {
		// Starting at 1 keeps a reply that arrives while fetches are still starting from reaching
		// zero early. The ReplayDone call below releases that hold. Example: results with both
		// URLs go 1, 2, 3, then back to 2, and the two replies bring the count to 0.
		_replaysPending = 1;
		FetchReplay(mm.Matchup.Opponent.Turn.ReplayUrl, mm);
		// Results also show the player's own replay, so it is fetched too.
		if (!mm.IsPlayableForPlayer()) {
			FetchReplay(mm.Matchup.Player.Turn.ReplayUrl, mm);
		}
		// With no URLs to fetch, this call alone drops the count to 0 and loads the game at once.
		ReplayDone(mm);
	}

	private void FetchReplay(string url, MultiplayerMatch mm) {
		// An empty URL is neither counted nor fetched, so nothing waits on it.
		if (!string.IsNullOrEmpty(url)) {
			_replaysPending++;
			AutoSingleton<BackendMatchupManager>.Instance.GetMatchupTurnReplayData(url, mm);
		}
	}

	private void OnReplayDataReceived(Valnevex.HttpResponse response, MultiplayerMatch mm, bool isPlayer) {
		(isPlayer ? mm.Matchup.Player : mm.Matchup.Opponent).Turn.SetReplayDataFromReplayUrl(response.GetStringBody());
		ReplayDone(mm);
	}

	private void OnReplayDataFailed(MultiplayerMatch mm, bool isPlayer) {
		// A failed fetch still counts as done, so the game loads without that replay data.
		ReplayDone(mm);
	}

	private void ReplayDone(MultiplayerMatch mm) {
		// The load is started by whichever call brings the count from 1 to 0.
		if (--_replaysPending == 0) {
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(mm), false);
		}
	}
}
