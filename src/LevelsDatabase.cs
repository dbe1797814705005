using System.Collections;
using System.Collections.Generic;

public struct LevelConfig {
	public int Level;
	public int XP;
	public ArrayList Rewards;

	public static LevelConfig Invalid = new LevelConfig();
}

/// <summary>
/// Each row is a level, the total XP that reaches it and the reward groups (JSON, as
/// RewardFactory.FromArrayList reads them) granted on reaching it.
/// </summary>
public class LevelsDatabase : BackedDatabase {

	private Dictionary<int, LevelConfig> _levels;

	public LevelsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Levels";
	}
	protected override void ParseConfig(string config) {
		_levels = new Dictionary<int, LevelConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			int level = data.GetInt(index, "Level");

			if (level > 0) {
				LevelConfig levelConfig = new LevelConfig();
				levelConfig.Level = level;
				levelConfig.XP = data.GetInt(index, "XP");
				levelConfig.Rewards = data.GetString(index, "Rewards").arrayListFromJson();
				_levels.Add(level, levelConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public LevelConfig GetLevelConfig(int level) {
		if (_levels.ContainsKey(level)) {
			return _levels[ level ];
		}

		return LevelConfig.Invalid;
	}

	/// <summary>
	/// The highest level whose XP the given total reaches; level 1 below every threshold.
	/// </summary>
	public int GetLevelForXP(int xp) {
		int result = 1;
		foreach (LevelConfig levelConfig in _levels.Values) {
			if (xp >= levelConfig.XP && levelConfig.Level > result) {
				result = levelConfig.Level;
			}
		}
		return result;
	}

	public Dictionary<int, LevelConfig> GetConfigs() {
		return _levels;
	}
}
