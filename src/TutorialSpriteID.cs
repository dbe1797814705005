/// <summary>
/// Resource paths of tutorial sprites, held in mutable static fields.
/// </summary>
public class TutorialSpriteID {
	public static string SLAMTUTORIAL01 = "TutorialSprite/slamTutorial01";
	public static string TUTORIALLOBBY = "TutorialSprite/tutorialLobby";
}
