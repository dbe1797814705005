// Stands in for the Google Play games plugin (PlayGameServices): not signed in at start; authenticate()
// signs in a local player; the achievements the host defines, and the steps sent to them, are kept in memory.
using System.Collections.Generic;

public static class PlayGameServices {

	private static GPGPlayerInfo _player;
	private static Dictionary<string, GPGAchievementMetadata> _achievements = new Dictionary<string, GPGAchievementMetadata>();

	/// <summary>Host side: defines an achievement as the games console would.</summary>
	public static void AddAchievement(string achievementId, int numberOfSteps) {
		_achievements[achievementId] = new GPGAchievementMetadata { achievementId = achievementId, numberOfSteps = numberOfSteps };
	}

	public static void authenticate() {
		_player = new GPGPlayerInfo { playerId = "g-" + System.Environment.UserName, name = System.Environment.UserName };
		GPGManager.OnAuthenticationSucceeded(_player.playerId);
	}

	public static void signOut() {
		_player = null;
	}

	public static bool isSignedIn() {
		return _player != null;
	}

	public static GPGPlayerInfo getLocalPlayerInfo() {
		return _player;
	}

	/// <summary>Copies, so the caller's changes don't reach what the service holds.</summary>
	public static List<GPGAchievementMetadata> getAllAchievementMetadata() {
		List<GPGAchievementMetadata> list = new List<GPGAchievementMetadata>();
		foreach (GPGAchievementMetadata a in _achievements.Values) {
			list.Add(new GPGAchievementMetadata { achievementId = a.achievementId, numberOfSteps = a.numberOfSteps, completedSteps = a.completedSteps });
		}
		return list;
	}

	public static void incrementAchievement(string achievementId, int numSteps) {
		GPGAchievementMetadata a;
		if (isSignedIn() && _achievements.TryGetValue(achievementId, out a)) {
			a.completedSteps = System.Math.Min(a.numberOfSteps, a.completedSteps + numSteps);
		}
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		GPGAchievementMetadata a;
		if (isSignedIn() && _achievements.TryGetValue(achievementId, out a)) {
			a.completedSteps = a.numberOfSteps;
		}
	}

	public static void showAchievements() {
	}

	public static void showLeaderboards() {
	}
}
