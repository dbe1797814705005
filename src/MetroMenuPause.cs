using UnityEngine;

/// <summary>
/// Base of the pause menus: the game is paused from the moment the page is made; the resume button
/// (or Escape) lets it run again and closes the page. The subclass lays out the middle and the bottom,
/// with the sound FX, music and resume buttons made here.
/// </summary>
public abstract class MetroMenuPause : MetroMenuPage {

	protected abstract MetroLayout CreateMiddleLayout();

	protected abstract MetroLayout CreateBottomLayout();

	protected override void OnAwake() {
		AutoSingleton<PauseManager>.Instance.Pause();
	}

	protected override void OnStart() {
		AddSolidBackground(MetroSkin.SemiTransparent);
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		root.Add(CreateMiddleLayout().SetMass(4f));
		root.Add(CreateBottomLayout());
		base.OnStart();
	}

	protected MetroWidget CreateSoundFXButton() {
		MetroButton button = MetroButton.Create(SoundFXText());
		button.OnButtonClicked += delegate {
			PersistenceManager persistence = AutoSingleton<PersistenceManager>.Instance;
			persistence.SoundsVolume = (persistence.SoundsVolume > 0f) ? 0f : 1f;
			button.Label.SetText(SoundFXText());
		};
		return button;
	}

	protected MetroWidget CreateMusicButton() {
		AudioSource music = PrefabSingleton<MusicManager>.Instance.GetComponent<AudioSource>();
		MetroButton button = MetroButton.Create(MusicText(music));
		button.OnButtonClicked += delegate {
			music.mute = !music.mute;
			button.Label.SetText(MusicText(music));
		};
		return button;
	}

	protected MetroWidget CreateResumeButton() {
		MetroButton button = MetroSkin.CreateMenuButton("txt_continue", MenuSpriteID.ICONPLAY, 1.5f, true);
		button.AddSpecialKey(KeyCode.Escape);
		button.SetStyle(MetroStyle.Highlight);
		button.OnButtonClicked += delegate {
			AutoSingleton<PauseManager>.Instance.Resume();
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		};
		return button;
	}

	private static string SoundFXText() {
		return "txt_pauseSoundFX".Localize((AutoSingleton<PersistenceManager>.Instance.SoundsVolume > 0f ? "txt_on" : "txt_off").Localize());
	}

	private static string MusicText(AudioSource music) {
		return "txt_pauseMusic".Localize((music.mute ? "txt_off" : "txt_on").Localize());
	}
}
