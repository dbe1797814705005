using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public static class RewardFactory
{
	/// <summary>
	/// Builds a group from parsed JSON entries. A null list gives an empty group, and entries whose
	/// Type is missing or unknown are skipped, as are rewards whose RewardType is.
	/// </summary>
	public static RewardGroup FromArrayList(ArrayList al)
	{
		RewardGroup rewardGroup = new RewardGroup ();
		if (al == null)
			return rewardGroup;

		foreach (var obj in al)
		{
			Hashtable jsonData = obj as Hashtable;

			RewardGroup.RewardsType type = EnumUtil.Parse<RewardGroup.RewardsType> (
				JsonUtil.ExtractString (jsonData, "Type", string.Empty),
				RewardGroup.RewardsType.invalid
				);

			if (type != RewardGroup.RewardsType.invalid)
			{
				List<Reward> list = new List<Reward>();

				Hashtable[] rewardsData = JsonUtil.ExtractArrayList (jsonData, "Rewards").ToArray (typeof(Hashtable)) as Hashtable[];

				for (int i=0; i<rewardsData.Length; ++i)
				{
					Reward reward = Create (rewardsData[i]);
					if (reward != null)
						list.Add( reward );
				}

				if (al != null)
				{
					switch (type)
					{
						case RewardGroup.RewardsType.fix:
							rewardGroup.AddFixRewards(list);
							break;
						case RewardGroup.RewardsType.random:
							// Each "random" entry becomes its own weighted list, so GetRewards
							// picks one reward from it per call.
							WeightedList<Reward> weightedRewards = new WeightedList<Reward>( SeedUtil.GetRandomSeed() );
							list.ForEach( r => { weightedRewards.Add(r, r.Weight); });
							rewardGroup.AddWeightedRewards( weightedRewards );
							break;
					}
				}
			}
		}

		return rewardGroup;
	}
	
	/// <summary>
	/// Returns null for a missing or unknown RewardType, which the lists built above leave out.
	/// </summary>
	public static Reward Create (Hashtable jsonData)
	{
		RewardType type = EnumUtil.Parse<RewardType> (
			JsonUtil.ExtractString (jsonData, "RewardType", string.Empty, false), 
			RewardType.invalid
			);
		// Weight defaults to 1 and only matters inside a "random" entry.
		int weight = JsonUtil.ExtractInt (jsonData, "Weight", 1, false);
		
		switch (type)
		{
			case RewardType.lootItemReward:
				return CreateLootItemReward (jsonData, weight);
			case RewardType.bikeReward:
				return CreateBikeReward (jsonData, weight);
		}
		
		Debug.LogWarning ("Invalid reward");
		return null;
	}
	
	static private Reward CreateLootItemReward (Hashtable jsonData, int weight)
	{
		Inventory inventory = new Inventory (JsonUtil.ExtractHashtable (jsonData, "Inventory"));
		return new LootItemReward (weight, inventory);
	}
	
	static private Reward CreateBikeReward (Hashtable jsonData, int weight)
	{
		string bikeID = JsonUtil.ExtractString (jsonData, "BikeID", string.Empty);
		return new BikeReward (weight, bikeID);
	}
}
