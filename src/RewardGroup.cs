using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds rewards that are always granted, plus weighted lists that each yield one random reward.
/// </summary>
public class RewardGroup {

	public enum RewardsType
	{
		invalid = -1,
		fix = 0,
		random = 1,
	}

	private List<Reward> _fixedRewards;
	private List<WeightedList<Reward>> _randomRewards;

	public RewardGroup()
	{
		_fixedRewards = new List<Reward>();
		_randomRewards = new List<WeightedList<Reward>>();
	}
	
	public void AddFixRewards( List<Reward> rewards )
	{
		_fixedRewards.AddRange(rewards);
	}
	
	public void AddWeightedRewards( WeightedList<Reward> rewards )
	{
		_randomRewards.Add (rewards);
	}
	
	/// <summary>
	/// Builds a fresh list on every call, with all fixed rewards first and then one pick per
	/// weighted list, so the picks can differ between calls.
	/// </summary>
	public List<Reward> GetRewards()
	{
		List<Reward> rewards = new List<Reward>();
		rewards.AddRange(_fixedRewards);
		foreach( var wl in _randomRewards )
		{
			// A list with nothing to pick (no reward left, or no weight) gives no reward.
			Reward pick = wl.Pick();
			if( pick != null )
				rewards.Add( pick );
		}
		return rewards;
	}

	public ArrayList ToJsonData()
	{
		ArrayList groups = new ArrayList ();

		// Fixed Rewards
		if (_fixedRewards != null && _fixedRewards.Count > 0) 
		{
			Hashtable fixedRewardGroup = new Hashtable();
			fixedRewardGroup["Type"] = RewardsType.fix.ToString();

			ArrayList rewardJsonList = new ArrayList();
			foreach( var r in _fixedRewards )
				rewardJsonList.Add( r.ToJson() );

			fixedRewardGroup["Rewards"] = rewardJsonList;
			groups.Add( fixedRewardGroup );
		}

		// Random Rewards
		// Each weighted list is written as its own "random" entry, so reading this back gives one
		// weighted list and one pick per list again.
		foreach( var r in _randomRewards )
		{
			Hashtable randomRewardGroup = new Hashtable();
			randomRewardGroup["Type"] = RewardsType.random.ToString();

			ArrayList rewardJsonList = new ArrayList();
			List<WeightedList<Reward>.ListElement<Reward>> list = r.GetList();
			foreach( var e in list )
				rewardJsonList.Add( e.obj.ToJson() );
			randomRewardGroup["Rewards"] = rewardJsonList;
			groups.Add( randomRewardGroup );
		}

		return groups;
	}
}
