/// <summary>
/// Player settings and flags, kept in Preference; the preferences are saved when the app is suspended.
/// </summary>
public class PersistenceManager : AutoSingleton<PersistenceManager> {

	/// <summary>
	/// Each setting lives in Preference under its own key and reads as its default until it is set.
	/// Volume is stored as a whole percent.
	/// </summary>
	private PersistentInt _soundsVolume = new PersistentInt("SoundsVolume", 100);
	private PersistentInt _language = new PersistentInt("Language", (int)Language.en);
	private PersistentInt _facebookLikeRewardCollected = new PersistentInt("FacebookLikeRewardCollected", 0);
	private PersistentInt _useEveryPlay = new PersistentInt("UseEveryPlay", 0);
	private PersistentInt _bucksTransactionCount = new PersistentInt("_bucksTransactionCount", 0);

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		base.OnAwake();
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			// Saves only when the app goes to the background, not when it resumes. The true is
			// passed on to the before-save event.
			Preference.Save(true);
		}
	}

	public float SoundsVolume {
		get { return _soundsVolume.Get() / 100f; }
		// The setter rounds to a whole percent: 0.456 is stored as 46 and reads back as 0.46.
		set { _soundsVolume.Set(UnityEngine.Mathf.RoundToInt(value * 100f)); }
	}

	public Language Language {
		get { return (Language)_language.Get(); }
		set { _language.Set((int)value); }
	}

	public bool FacebookLikeRewardCollected {
		get { return _facebookLikeRewardCollected.Get() != 0; }
		set { _facebookLikeRewardCollected.Set(value ? 1 : 0); }
	}

	public bool UseEveryPlay {
		// This setting has only a getter here.
		get { return _useEveryPlay.Get() != 0; }
	}

	public int BucksTransactionCount {
		get { return _bucksTransactionCount.Get(); }
		set { _bucksTransactionCount.Set(value); }
	}
}
