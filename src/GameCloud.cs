/*
 * Builds login credentials for a cloud save backend from stored preferences and social account
 * IDs, and supplies the data to upload: every preference as private data and the current head and
 * body skin IDs as public data. Downloaded data replaces local preferences, except for four local
 * keys that are carried over. Profile conflicts are settled by comparing XP, then bucks
 * transaction counts, then buck amounts, with each tier consulted only on a tie. CanUseCloud gates
 * cloud use on a key-value flag.
 */
using System.Collections;

public class GameCloud
{
	public static Credentials CreateCredentials()
	{
		// The Backend preference holds a JSON string. With the "{}" default the table is empty, so
		// Rid and Rpwd come back null when nothing was stored.
		Hashtable backend = Preference.GetString("Backend", "{}").hashtableFromJson();
		string rid = JsonUtil.ExtractString(backend, "Rid", null, false);
		string rpwd = JsonUtil.ExtractString(backend, "Rpwd", null, false);
		string gameCenterID = AutoSingleton<SocialManager>.Instance.GetGameCenterID();
		string id_AndroidGameCenter = string.Empty;
		string nick_GooglePlay = StringUtil.TruncName(AutoSingleton<SocialManager>.Instance.GooglePlayPlayerAlias(), 1);
		string id_GooglePlay = AutoSingleton<SocialManager>.Instance.GetGooglePlayID();
		string nick_Facebook = AutoSingleton<GameFacebookManager>.Instance.PlayerAlias();
		string id_Facebook = AutoSingleton<SocialManager>.Instance.GetFacebookID();
		string token_Facebook = GameFacebookManager.GetFacebookToken();
		// The third argument and the Android Game Center ID are always passed as empty strings.
		return new Credentials(rid, rpwd, string.Empty, id_Facebook, token_Facebook, nick_Facebook, gameCenterID, id_AndroidGameCenter, id_GooglePlay, nick_GooglePlay);
	}

	public static Credentials CreateCredentials(Identity identity)
	{
		string id_AndroidGameCenter = string.Empty;
		// A nickname is filled only when the identity's ID matches the account signed in on this
		// device. Otherwise it is empty, so another identity never carries the local player's
		// alias.
		string nick_GooglePlay = (identity.GoogleId == AutoSingleton<SocialManager>.Instance.GetGooglePlayID()) ? StringUtil.TruncName(AutoSingleton<SocialManager>.Instance.GooglePlayPlayerAlias(), 1) : string.Empty;
		string nick_Facebook = (identity.FacebookId == AutoSingleton<SocialManager>.Instance.GetFacebookID()) ? AutoSingleton<GameFacebookManager>.Instance.PlayerAlias() : string.Empty;
		return new Credentials(identity.Rid(), identity.Pwd(), string.Empty, identity.FacebookId, GameFacebookManager.GetFacebookToken(), nick_Facebook, identity.GameCenterId, id_AndroidGameCenter, identity.GoogleId, nick_GooglePlay);
	}

	public static Hashtable GetPrivateData()
	{
		return Preference.Data();
	}

	public static Hashtable GetPublicData()
	{
		Hashtable publicData = new Hashtable();
		System.Collections.Generic.Dictionary<SkinSection, SkinConfig> currentSkins = AutoSingleton<SkinsManager>.Instance.GetCurrentSkins();
		// A missing section gives an empty string instead of a failed dictionary lookup.
		publicData["headSkinID"] = currentSkins.ContainsKey(SkinSection.head) ? currentSkins[SkinSection.head].SkinID : string.Empty;
		publicData["bodySkinID"] = currentSkins.ContainsKey(SkinSection.body) ? currentSkins[SkinSection.body].SkinID : string.Empty;
		return publicData;
	}

	public static void OnOverwriteData(Hashtable newPreferenceData)
	{
		Hashtable currentData = Preference.Data();
		if (newPreferenceData == null)
		{
			newPreferenceData = new Hashtable();
		}
		string facebookPlayerIdKey = "FacebookPlayerId";
		string facebookPlayerAliasKey = "FacebookPlayerAlias";
		string facebookLoginHistoryKey = "FacebookLoginHistory";
		string oldValnevexIdKey = "OldValnevexID";
		// These four keys always keep their current local values over anything in the incoming
		// data. A key absent locally is written as an empty string, never taken from the cloud
		// copy.
		newPreferenceData[facebookPlayerIdKey] = currentData.ContainsKey(facebookPlayerIdKey) ? currentData[facebookPlayerIdKey] : string.Empty;
		newPreferenceData[facebookPlayerAliasKey] = currentData.ContainsKey(facebookPlayerAliasKey) ? currentData[facebookPlayerAliasKey] : string.Empty;
		newPreferenceData[oldValnevexIdKey] = currentData.ContainsKey(oldValnevexIdKey) ? currentData[oldValnevexIdKey] : string.Empty;
		newPreferenceData[facebookLoginHistoryKey] = currentData.ContainsKey(facebookLoginHistoryKey) ? currentData[facebookLoginHistoryKey] : string.Empty;
		Preference.OverwriteData(newPreferenceData);
		// Fired only after the overwrite, so listeners read the new data.
		BackendCloudEvents.OnGameLoadedFromCloud();
	}

	public static bool AutoResolveProfileConflict(HashedProfileData conflictingProfile)
	{
		int localXP = AutoSingleton<LevelsManager>.Instance.Current.GetXP();
		int cloudXP = GetXP(conflictingProfile.PrivateData);
		// True means the cloud profile wins. For example, local XP 120 and cloud XP 150 gives
		// true, while equal XP falls through to the transaction counts.
		bool result = cloudXP > localXP;
		if (localXP == cloudXP)
		{
			int bucksTransactionCount = AutoSingleton<PersistenceManager>.Instance.BucksTransactionCount;
			int cloudBucksTransactionCount = 0;
			// With equal XP and null private data, the result stays false and the local profile is
			// kept.
			if (conflictingProfile.PrivateData != null)
			{
				cloudBucksTransactionCount = JsonUtil.ExtractInt(conflictingProfile.PrivateData, "_bucksTransactionCount", 0, false);
				result = cloudBucksTransactionCount > bucksTransactionCount;
				if (bucksTransactionCount == cloudBucksTransactionCount)
				{
					LootItem lootItem = LootItemFactory.Create("buck");
					int bucks = AutoSingleton<LootManager>.Instance.Get(lootItem).Amount;
					int cloudBucks = 0;
					string lootManagerJson = JsonUtil.ExtractString(conflictingProfile.PrivateData, "LootManager", null, false);
					// Missing or empty LootManager JSON leaves cloudBucks at 0.
					if (!string.IsNullOrEmpty(lootManagerJson))
					{
						Hashtable lootManagerData = lootManagerJson.hashtableFromJson();
						Hashtable inventoryData = JsonUtil.ExtractHashtable(lootManagerData, "LootInventory", new Hashtable(), false);
						LootManager.LootInventory lootInventory = new LootManager.LootInventory(inventoryData);
						cloudBucks = lootInventory.ContainsKey(lootItem) ? lootInventory[lootItem].Amount : 0;
					}
					// This is the last tie-breaker, so a full tie returns false and the local
					// profile is kept.
					result = cloudBucks > bucks;
				}
			}
		}
		return result;
	}

	private static int GetXP(Hashtable privateData)
	{
		return JsonUtil.ExtractInt(privateData, "XP", 0, false);
	}

	public static bool CanUseCloud()
	{
		if (Database.KeyValuesDB != null)
		{
			// The flag must be exactly 1. A missing key reads as 0, which disables the cloud.
			return Database.KeyValuesDB.Get<int>(BACKEND.USE_CLOUD, 0) == 1;
		}
		// If the key-value database is not available yet, the cloud is treated as disabled.
		SilentDebug.LogWarning("GameCloud wasn't able to read KeyValue USE_CLOUD. Return FALSE", null);
		return false;
	}
}
