/*
 * Shows the outcome of a multiplayer match. Setup builds the world from the match seed. If the
 * previous result was already seen, it goes straight to the result screen. Otherwise it pushes the
 * results HUD and starts ShowCR. ShowCR replays the opponent's and the player's runs as puppets,
 * waits until they finish or StopShow is called, and then shows the result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerResultsManager : AutoSingleton<MultiplayerResultsManager>
{
	#region Members

	MultiplayerMatch _match;
	float _startTime;

	MultiplayerResultsHud _hud;

	/// <summary>
	/// Set by StopShow; ShowCR checks it each frame to cut the replays short.
	/// </summary>
	bool _stop;
	#endregion
	
	#region Public

	public void Setup(LoadConfigGame configGame)
	{
		_match = (MultiplayerMatch)configGame.Match;

		PrefabSingleton<CameraGame>.Instance.Create();
		PrefabSingleton<CameraBackground>.Instance.Create();
		PrefabSingleton<GameSpecialFXManager>.Instance.Create();

		SeedUtil.SetSeed(_match.Seed);
		AutoSingleton<WorldManager>.Instance.Create(_match.GameMode, false, true, false);

		AutoSingleton<GroundManager>.Instance.OpponentDistance = _match.Matchup.Opponent.Turn.Score;
		
		PrefabSingleton<MusicManager>.Instance.PlayMultiGameMusic();

		// An already-seen result skips the replays and goes straight to the result screen.
		if (_match.Matchup.IsPreviousResultSeen)
		{
			ShowResultScreen();
		}
		else
		{
			_hud = MetroMenuPage.Create<MultiplayerResultsHud>();
			_hud.Setup(_match);
			AutoSingleton<MetroMenuStack>.Instance.Push(_hud);

			StartCoroutine(ShowCR());
		}
	}

	public float GetGameTimer()
	{
		return Time.time - _startTime;
	}

	public void StopShow()
	{
		_stop = true;
	}

	#endregion
	
	#region Enumerator

	IEnumerator ShowCR()
	{
		yield return new WaitForFixedUpdate();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		_startTime = Time.time;

		// Replay recording
		GameEvents.OnGameRecordStart();


		// Deserialize replay
		int replayVersion = Database.KeyValuesDB.Get(MULTIPLAYER.REPLAY_VERSION, 1);

		ReplayPuppet opponentPuppet = null;

		Replay opponentReplay = _match.GetOpponentReplay();
		// A replay is only played when it is non-empty and its version matches the configured
		// REPLAY_VERSION.
		if (opponentReplay != null && opponentReplay.GetLength() > 0 && opponentReplay.Version() == replayVersion)
		{
			// create opponentPuppet
			opponentPuppet = ReplayPuppet.Create(_match.Bike, opponentReplay, 10.0f, _match.OpponentInfo._displayName, _match.GetOpponentSkinsID(), false, _match.Matchup.Opponent.Turn.Score); 
			opponentPuppet.Play();

			// set Camera target
			PrefabSingleton<CameraGame>.Instance.SetTarget(opponentPuppet.GetTarget());
		}

		ReplayPuppet playerPuppet = null;

		Replay playerReplay = _match.GetPlayerReplay();
		if (playerReplay != null && playerReplay.GetLength() > 0 && playerReplay.Version() == replayVersion)
		{
			playerPuppet = ReplayPuppet.Create(_match.Bike, playerReplay, 20.0f, _match.PlayerInfo._displayName, AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(), false);
			playerPuppet.Play();
			// When both puppets exist, the opponent stays the main camera target and the player
			// becomes the secondary one.
			if (opponentPuppet != null)
			{
				PrefabSingleton<CameraGame>.Instance.SetSecondaryTarget(playerPuppet.GetTarget());
			}
			else
			{
				PrefabSingleton<CameraGame>.Instance.SetTarget(playerPuppet.GetTarget());
			}
		}

		// Wait for replay end
		if (opponentPuppet != null || playerPuppet != null)
		{
			// Ends when StopShow is called or when every puppet that was created reports IsOver;
			// with no puppets there is no wait at all.
			while (!_stop && ((opponentPuppet != null && !opponentPuppet.IsOver) || (playerPuppet != null && !playerPuppet.IsOver)))
			{
				yield return null;
			}
		}
		
		// show result
		if (AutoSingleton<MetroMenuStack>.Instance.Peek() != null && AutoSingleton<MetroMenuStack>.Instance.Peek() is GameHud)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop();
		}
		// wait 2 seconds if we have 2 replays
		if (opponentPuppet != null && playerPuppet != null)
		{
			// The two-second pause happens only when both replays were played.
			yield return new WaitForSeconds(2.0f);
		}

		GameEvents.OnGameRecordEnd(_match.Bike, _match.Matchup.Player.Turn.Score);

		ShowResultScreen();
	}

	void ShowResultScreen()
	{
		LootManager lootManager = AutoSingleton<LootManager>.Instance;
		int previousBucks = lootManager.Get(LootItemFactory.Create(LootItemType.buck)).Amount;
		int previousStars = lootManager.Get(LootItemFactory.Create(LootItemType.star)).Amount;

		MetroMenuEndRun endRun = MetroMenuPage.Create<MetroMenuMultiplayerModeEndRun>();
		// Score, distance, best and XP are passed as 0; only the current loot amounts and the
		// stamp count are real values.
		endRun.Setup(_match.Bike, 0, 0, 0, AutoSingleton<LevelsManager>.Instance.Current, 0,
		             previousBucks, previousStars, 0, MissionManager.GetStampCount(), null);
		
		AutoSingleton<MetroMenuStack>.Instance.Push(endRun);
	}
	#endregion
}
