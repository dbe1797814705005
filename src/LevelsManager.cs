using System.Collections.Generic;

/// <summary>
/// The player's XP, saved under "XP", and the level it reaches in the Levels table.
/// </summary>
public class LevelsManager : AutoSingleton<LevelsManager> {

	private PersistentInt _xp = new PersistentInt("XP", 0);
	private List<List<Reward>> _levelUpRewards = new List<List<Reward>>();

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		base.OnAwake();
	}

	public Level Current {
		get {
			int xp = _xp.Get();
			return new Level(Database.LevelsDB.GetLevelForXP(xp), xp);
		}
	}

	/// <summary>
	/// Adds the XP and draws the rewards of every level it reaches, one list a level; true when a
	/// level was gained.
	/// </summary>
	public bool RegisterXP(int xp) {
		int previousLevel = Current.Value;
		_xp.Set(_xp.Get() + xp);
		_levelUpRewards = new List<List<Reward>>();
		for (int level = previousLevel + 1; level <= Current.Value; level++) {
			_levelUpRewards.Add(RewardFactory.FromArrayList(Database.LevelsDB.GetLevelConfig(level).Rewards).GetRewards());
		}
		return _levelUpRewards.Count > 0;
	}

	public List<List<Reward>> GetCurrentLevelUpRewards() {
		return _levelUpRewards;
	}
}
