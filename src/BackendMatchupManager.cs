using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's client for the server's matchups. The answers come through BackendEvents, most a frame
/// later as over the network; the match being played, CurrentMatchLoaded, is updated in place.
/// </summary>
public class BackendMatchupManager : AutoSingleton<BackendMatchupManager> {

	public MultiplayerMatch CurrentMatchLoaded { get; set; }

	protected override void OnAwake() {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Sorted for the player: its turn (or a result to see), the opponent's turn, and over. Answered
	/// at once, so a page asking as it opens lists them before the page below it is hidden.
	/// </summary>
	public void GetMatches() {
		Credentials c = CurrentCredentials();
		List<MultiplayerMatch> playerTurn = new List<MultiplayerMatch>();
		List<MultiplayerMatch> opponentTurn = new List<MultiplayerMatch>();
		List<MultiplayerMatch> over = new List<MultiplayerMatch>();
		foreach (Hashtable data in GameServer.GetMatchups(c.Rid, c.Pwd).hashtableFromJson().ExtractArrayList("Matchups")) {
			MultiplayerMatch mm = new MultiplayerMatch(data);
			(mm.IsPlayableForPlayer() || mm.PlayerNeedsToSeeResultsScreen() ? playerTurn : (mm.Matchup.State == MatchupState.OVER) ? over : opponentTurn).Add(mm);
		}
		BackendEvents.OnMatchesReceived(false, true, playerTurn, opponentTurn, over);
	}

	public void RefreshCurrentMatch() {
		Credentials c = CurrentCredentials();
		CurrentMatchLoaded.Read(GameServer.GetMatchup(c.Rid, c.Pwd, CurrentMatchLoaded.Id).hashtableFromJson());
		MultiplayerMatch mm = CurrentMatchLoaded;
		Answer(() => BackendEvents.OnMatchReceived(mm));
	}

	/// <summary>
	/// A new round of the finished current match, played first by the player on the bike given.
	/// </summary>
	public void Rematch(Bike bike) {
		Credentials c = CurrentCredentials();
		MultiplayerMatch mm = CurrentMatchLoaded;
		mm.Read(GameServer.Rematch(c.Rid, c.Pwd, mm.Id).hashtableFromJson());
		mm.Bike = bike;
		Answer(() => BackendEvents.OnMatchReceived(mm));
	}

	public void GetMatchupTurnReplayData(string url, MultiplayerMatch mm) {
		string body = GameServer.GetReplay(url);
		bool isPlayer = url == mm.Matchup.Player.Turn.ReplayUrl;
		Answer(delegate {
			if (body != null) {
				BackendEvents.OnReplayDataReceived(new Valnevex.HttpResponse(body), mm, isPlayer);
			} else {
				BackendEvents.OnReplayDataFailed(mm, isPlayer);
			}
		});
	}

	/// <summary>
	/// Sends the run as the player's turn, with the bike and skins it was ridden with.
	/// </summary>
	public void SetTurn(int score, int xp, int stars, int retryCount, int crashDistance, Replay replay) {
		Credentials c = CurrentCredentials();
		MultiplayerMatch mm = CurrentMatchLoaded;
		Hashtable profile = GameCloud.GetPublicData();
		profile["Bike"] = mm.Bike.ToJsonData();
		string answer = GameServer.SetTurn(c.Rid, c.Pwd, mm.Id, score, xp, stars, retryCount, crashDistance, (replay != null) ? replay.ToJsonData() : null, profile);
		if (answer != null) {
			mm.Read(answer.hashtableFromJson());
		}
		Answer(delegate {
			if (answer != null) {
				BackendEvents.OnTurnSetSuccess();
			} else {
				BackendEvents.OnTurnSetFailed();
			}
		});
	}

	public void FinalizeTurn() {
		Credentials c = CurrentCredentials();
		CurrentMatchLoaded.Read(GameServer.FinalizeTurn(c.Rid, c.Pwd, CurrentMatchLoaded.Id).hashtableFromJson());
		Answer(BackendEvents.OnTurnFinalized);
	}

	private Credentials CurrentCredentials() {
		return AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();
	}

	private void Answer(Action answer) {
		StartCoroutine(AnswerCR(answer));
	}

	private IEnumerator AnswerCR(Action answer) {
		yield return null;
		answer();
	}
}
