// Stands in for the Google Play games plugin's achievement record (GPGAchievementMetadata).
public class GPGAchievementMetadata {
	public string achievementId;
	public int completedSteps;
	public int numberOfSteps;

	public float progress {
		get { return numberOfSteps > 0 ? (float)completedSteps / numberOfSteps : 0f; }
	}
}
