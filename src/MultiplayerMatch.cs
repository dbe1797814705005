/*
 * Wraps one match hashtable from the server. Read fills the id, seed, game mode and Matchup, and
 * every getter reaches the player's or the opponent's turn through that Matchup, so Read must run
 * before any of them. The constructor then picks the bike to ride. GameMode, Bike, RetryCount and
 * Retry are the values the game can change between server answers, and RetryCount feeds the retry
 * price.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the player's matches, as the server last answered it (Read), with what the game keeps of
/// it meanwhile: the bike, the game mode and the retries of the turn being played.
/// </summary>
public class MultiplayerMatch {

	public MultiplayerMatch(Hashtable data) {
		Read(data);
		Hashtable bike = Matchup.Player.Profile.ExtractHashtable("Bike");
		List<Bike> unlocked = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes();
		// The bike comes from the profile's "Bike" entry if there is one. Otherwise it is the
		// unlocked bike whose id matches the "lastSelectedBike" preference, or else the first
		// unlocked bike, which needs at least one bike to be unlocked.
		Bike = (bike != null) ? Bike.FromJsonData(bike) : unlocked.Find(b => b.BikeConfig.BikeID == Preference.GetString("lastSelectedBike", string.Empty)) ?? unlocked[0];
	}

	public int Id { get; private set; }
	public int Seed { get; private set; }
	public GameMode GameMode { get; set; }
	public Matchup Matchup { get; private set; }
	public Bike Bike { get; set; }
	public int RetryCount { get; set; }
	public bool Retry { get; set; }

	public User PlayerInfo {
		get { return Matchup.Player.User; }
	}

	public User OpponentInfo {
		get { return Matchup.Opponent.User; }
	}

	public void Read(Hashtable data) {
		Id = data.ExtractInt("Id", 0);
		Seed = data.ExtractInt("Seed", 0);
		// multiplayerRandom is the default handed to EnumUtil.Parse for this match's mode.
		GameMode = EnumUtil.Parse(data.ExtractString("GameMode"), GameMode.multiplayerRandom);
		Matchup = new Matchup(data);
	}

	public bool IsPlayerTurnFinalized() {
		return Matchup.Player.Turn.Finalized;
	}

	public bool IsPlayableForPlayer() {
		// The match is playable only while the matchup is ACTIVE, it is not showing a previous
		// result, and the player's turn is not finalized.
		return Matchup.State == MatchupState.ACTIVE && !Matchup.IsPreviousResult && !IsPlayerTurnFinalized();
	}

	public bool PlayerNeedsToSeeResultsScreen() {
		return !Matchup.IsPreviousResultSeen;
	}

	public int GetPlayerXp() {
		return Matchup.Player.Turn.Xp;
	}

	public int GetPlayerStars() {
		return Matchup.Player.Turn.Stars;
	}

	public int GetPlayerRetryCount() {
		return Matchup.Player.Turn.RetryCount;
	}

	public int GetPlayerCrashDistance() {
		return Matchup.Player.Turn.CrashDistance;
	}

	public int GetOpponentScore() {
		return Matchup.Opponent.Turn.Score;
	}

	public int GetOpponentCrashDistance() {
		return Matchup.Opponent.Turn.CrashDistance;
	}

	/// <summary>
	/// The base price times RETRY_POW for each retry already taken: 10, 20, 40... stars by default.
	/// </summary>
	public Price GetRetryPrice() {
		KeyValuesDatabase kvdb = Database.KeyValuesDB;
		Price basePrice = Price.FromJsonData(kvdb.Get(MULTIPLAYER.RETRY_BASE_PRICE, "{}").hashtableFromJson());
		// Takes the larger of the local and server retry counts, so a retry counted on only one
		// side still raises the price. With a base of 10, a pow of 2 and 3 retries, the price is
		// 10 × 8 = 80.
		int retries = Mathf.Max(RetryCount, GetPlayerRetryCount());
		return new Price(basePrice.LootItem, Mathf.RoundToInt(basePrice.Amount * Mathf.Pow(kvdb.Get(MULTIPLAYER.RETRY_POW, 2f), retries)));
	}

	public Replay GetPlayerReplay() {
		return Replay.FromJsonData(Matchup.Player.Turn.ReplayData);
	}

	public Replay GetOpponentReplay() {
		return Replay.FromJsonData(Matchup.Opponent.Turn.ReplayData);
	}

	public Dictionary<SkinSection, string> GetOpponentSkinsID() {
		// Missing skin ids come back as empty strings, so both keys are always present.
		Dictionary<SkinSection, string> skins = new Dictionary<SkinSection, string>();
		skins[SkinSection.head] = Matchup.Opponent.Profile.ExtractString("headSkinID", string.Empty);
		skins[SkinSection.body] = Matchup.Opponent.Profile.ExtractString("bodySkinID", string.Empty);
		return skins;
	}
}
