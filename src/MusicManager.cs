using UnityEngine;

/// <summary>
/// Plays one looping music track at a time, kept across scene loads.
/// </summary>
public class MusicManager : PrefabSingleton<MusicManager> {

	private AudioSource _source;

	private void Awake() {
		DontDestroyOnLoad(gameObject);
		_source = gameObject.AddComponent<AudioSource>();
		_source.loop = true;
	}

	public void PlayTitleMusic() {
		Play("Music/Title");
	}

	public void PlaySoloGameMusic() {
		Play("Music/SoloGame");
	}

	public void PlayMultiGameMusic() {
		Play("Music/MultiGame");
	}

	private void Play(string clip) {
		_source.clip = Resources.Load(clip, typeof(AudioClip)) as AudioClip;
		_source.Play();
	}
}
