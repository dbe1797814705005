/// <summary>
/// The slamming tutorial's pause menu: sound FX, music and resume.
/// </summary>
public class MetroMenuSlamTutorialPause : MetroMenuPause {

	protected override MetroLayout CreateMiddleLayout() {
		MetroLayout middle = MetroLayout.Create(Direction.vertical);
		middle.Add(MetroSpacer.Create());
		return middle;
	}

	protected override MetroLayout CreateBottomLayout() {
		MetroLayout bottom = MetroLayout.Create(Direction.horizontal);
		bottom.Add(CreateSoundFXButton().SetMass(3f));
		bottom.Add(CreateMusicButton().SetMass(3f));
		bottom.Add(MetroSpacer.Create(4f));
		bottom.Add(CreateResumeButton().SetMass(6f));
		return bottom;
	}
}
