/// <summary>
/// The kinds of reward: a loot item or a bike, with invalid as the zero default.
/// </summary>
public enum RewardType {
	invalid,
	lootItemReward,
	bikeReward
}
