using System;
using UnityEngine;

/// <summary>
/// The reward for liking the game's page: liking grants it once and marks it collected.
/// </summary>
public class FacebookLikeReward : MonoBehaviour {

	private Reward _reward;
	private Action _onCollected;

	public void Setup(Reward reward, Action onCollected) {
		_reward = reward;
		_onCollected = onCollected;
	}

	public void LikeBikeTrip() {
		_reward.Redeem();
		AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected = true;
		_onCollected();
	}
}
