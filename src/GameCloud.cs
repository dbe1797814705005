using System.Collections;

public class GameCloud
{
	public static Credentials CreateCredentials()
	{
		Hashtable hashtable = MiniJsonExtensions.hashtableFromJson(Preference.GetString("Backend", "{}"));
		string rid = JsonUtil.ExtractString(hashtable, "Rid", null, false);
		string rpwd = JsonUtil.ExtractString(hashtable, "Rpwd", null, false);
		string gameCenterID = AutoSingleton<SocialManager>.Instance.GetGameCenterID();
		string id_AndroidGameCenter = string.Empty;
		string nick_GooglePlay = StringUtil.TruncName(AutoSingleton<SocialManager>.Instance.GooglePlayPlayerAlias(), 1);
		string id_GooglePlay = AutoSingleton<SocialManager>.Instance.GetGooglePlayID();
		string nick_Facebook = AutoSingleton<GameFacebookManager>.Instance.PlayerAlias();
		string id_Facebook = AutoSingleton<SocialManager>.Instance.GetFacebookID();
		string token_Facebook = GameFacebookManager.GetFacebookToken();
		return new Credentials(rid, rpwd, string.Empty, id_Facebook, token_Facebook, nick_Facebook, gameCenterID, id_AndroidGameCenter, id_GooglePlay, nick_GooglePlay);
	}

	public static Credentials CreateCredentials(Identity identity)
	{
		string id_AndroidGameCenter = string.Empty;
		string nick_GooglePlay = ((identity.GoogleId != AutoSingleton<SocialManager>.Instance.GetGooglePlayID()) ? string.Empty : StringUtil.TruncName(AutoSingleton<SocialManager>.Instance.GooglePlayPlayerAlias(), 1));
		string nick_Facebook = ((identity.FacebookId != AutoSingleton<SocialManager>.Instance.GetFacebookID()) ? string.Empty : AutoSingleton<GameFacebookManager>.Instance.PlayerAlias());
		return new Credentials(identity.Rid(), identity.Pwd(), string.Empty, identity.FacebookId, GameFacebookManager.GetFacebookToken(), nick_Facebook, identity.GameCenterId, id_AndroidGameCenter, identity.GoogleId, nick_GooglePlay);
	}

	public static Hashtable GetPrivateData()
	{
		return Preference.Data();
	}

	public static Hashtable GetPublicData()
	{
		Hashtable hashtable = new Hashtable();
		System.Collections.Generic.Dictionary<SkinSection, SkinConfig> currentSkins = AutoSingleton<SkinsManager>.Instance.GetCurrentSkins();
		hashtable["headSkinID"] = ((!currentSkins.ContainsKey(SkinSection.head)) ? string.Empty : currentSkins[SkinSection.head].SkinID);
		hashtable["bodySkinID"] = ((!currentSkins.ContainsKey(SkinSection.body)) ? string.Empty : currentSkins[SkinSection.body].SkinID);
		return hashtable;
	}

	public static void OnOverwriteData(Hashtable newPreferenceData)
	{
		Hashtable hashtable = Preference.Data();
		if (newPreferenceData == null)
		{
			newPreferenceData = new Hashtable();
		}
		string text = "FacebookPlayerId";
		string text2 = "FacebookPlayerAlias";
		string text3 = "FacebookLoginHistory";
		string text4 = "OldValnevexID";
		newPreferenceData[text] = ((!hashtable.ContainsKey(text)) ? string.Empty : hashtable[text]);
		newPreferenceData[text2] = ((!hashtable.ContainsKey(text2)) ? string.Empty : hashtable[text2]);
		newPreferenceData[text4] = ((!hashtable.ContainsKey(text4)) ? string.Empty : hashtable[text4]);
		newPreferenceData[text3] = ((!hashtable.ContainsKey(text3)) ? string.Empty : hashtable[text3]);
		Preference.OverwriteData(newPreferenceData);
		BackendCloudEvents.OnGameLoadedFromCloud();
	}

	public static bool AutoResolveProfileConflict(HashedProfileData conflictingProfile)
	{
		int xP = AutoSingleton<LevelsManager>.Instance.Current.GetXP();
		int xP2 = GetXP(conflictingProfile.PrivateData);
		bool result = xP2 > xP;
		if (xP == xP2)
		{
			int bucksTransactionCount = AutoSingleton<PersistenceManager>.Instance.BucksTransactionCount;
			int num = 0;
			if (conflictingProfile.PrivateData != null)
			{
				num = JsonUtil.ExtractInt(conflictingProfile.PrivateData, "_bucksTransactionCount", 0, false);
				result = num > bucksTransactionCount;
				if (bucksTransactionCount == num)
				{
					LootItem lootItem = LootItemFactory.Create("buck");
					int amount = AutoSingleton<LootManager>.Instance.Get(lootItem).Amount;
					int num2 = 0;
					string text = JsonUtil.ExtractString(conflictingProfile.PrivateData, "LootManager", null, false);
					if (!string.IsNullOrEmpty(text))
					{
						Hashtable hashtable = MiniJsonExtensions.hashtableFromJson(text);
						Hashtable hash = JsonUtil.ExtractHashtable(hashtable, "LootInventory", new Hashtable(), false);
						LootManager.LootInventory lootInventory = new LootManager.LootInventory(hash);
						num2 = ((!lootInventory.ContainsKey(lootItem)) ? 0 : lootInventory[lootItem].Amount);
					}
					result = num2 > amount;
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
			return Database.KeyValuesDB.Get<int>(BACKEND.USE_CLOUD, 0) == 1;
		}
		SilentDebug.LogWarning("GameCloud wasn't able to read KeyValue USE_CLOUD. Return FALSE", null);
		return false;
	}
}
