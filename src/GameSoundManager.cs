/*
 * Each sound group gets its own AudioSource, added in Awake, so one-shots, slamming, overdrive and
 * the looping sound can overlap. Play loads a clip by name, scales the given volume by the saved
 * sound volume, and starts the clip. All one-shots share one source, so a new one-shot cuts off
 * the one already playing. The looping sound fades because Update moves its volume toward
 * _loopingTarget.
 */
using UnityEngine;

public enum TangibleItemSound
{
	heavyIce
}

/// <summary>
/// The game's sounds: one-shot clips, the slamming and overdrive sounds, and one looping sound
/// that may fade in and out; clips come from Resources/Sounds by name, at the player's sound
/// volume.
/// </summary>
public class GameSoundManager : PrefabSingleton<GameSoundManager>
{
	public enum LoopingSound
	{
		Beep,
		jetPack
	}

	private AudioSource _oneShot;
	private AudioSource _slamming;
	private AudioSource _overdrive;
	private AudioSource _looping;
	/// <summary>
	/// The volume the looping source moves toward: the sound volume while the sound is on, 0 after
	/// StopLoopingSound.
	/// </summary>
	private float _loopingTarget;

	void Awake()
	{
		_oneShot = gameObject.AddComponent<AudioSource>();
		_slamming = gameObject.AddComponent<AudioSource>();
		_overdrive = gameObject.AddComponent<AudioSource>();
		_looping = gameObject.AddComponent<AudioSource>();
	}

	private float Volume
	{
		get { return AutoSingleton<PersistenceManager>.Instance.SoundsVolume; }
	}

	private void Play(AudioSource source, string clip, float volume, bool loop)
	{
		source.clip = Resources.Load("Sounds/" + clip, typeof(AudioClip)) as AudioClip;
		source.volume = volume * Volume;
		source.loop = loop;
		source.Play();
	}

	public void PlaySlamming()
	{
		Play(_slamming, "Slamming", 1f, true);
	}

	public void StopSlamming()
	{
		_slamming.Stop();
	}

	public void StartOverdriveSound()
	{
		Play(_overdrive, "Overdrive", 1f, true);
	}

	public void StopOverdriveSound()
	{
		_overdrive.Stop();
	}

	public void StartLoopingSound(LoopingSound sound, bool fade)
	{
		// With fade, the source starts silent and Update raises it; without fade, it starts at
		// full sound volume.
		_loopingTarget = Volume;
		Play(_looping, sound.ToString(), fade ? 0f : 1f, true);
	}

	public void StopLoopingSound(bool fade)
	{
		_loopingTarget = 0f;
		if (!fade)
		{
			_looping.Stop();
		}
	}

	void Update()
	{
		if (_looping.isPlaying)
		{
			// Moves 4 volume units a second, so a fade from 1 to 0 takes 0.25 s.
			_looping.volume = Mathf.MoveTowards(_looping.volume, _loopingTarget, 4f * Time.deltaTime);
			// Checking the target as well stops a fade-in, which starts at volume 0, from being
			// cut off at once.
			if (_looping.volume <= 0f && _loopingTarget <= 0f)
			{
				_looping.Stop();
			}
		}
	}

	public void PlayCollectibleSound(CollectibleType type)
	{
		// The clip name comes from the enum name; for example, star gives Collect_star.
		Play(_oneShot, "Collect_" + type, 1f, false);
	}

	public void PlayAccelSound()
	{
		Play(_oneShot, "Accel", 1f, false);
	}

	public void PlayStampSound()
	{
		Play(_oneShot, "Stamp", 1f, false);
	}

	public void PlayMineSound()
	{
		Play(_oneShot, "Mine", 1f, false);
	}

	public void PlayExplosionSound()
	{
		Play(_oneShot, "Explosion", 1f, false);
	}

	public void PlayRagdollHitSound(float volume)
	{
		Play(_oneShot, "RagdollHit", volume, false);
	}

	public void PlayRagdollHurtSound(float volume)
	{
		Play(_oneShot, "RagdollHurt", volume, false);
	}

	public void PlaySpringPowerupSound()
	{
		Play(_oneShot, "Spring", 1f, false);
	}

	public void PlayTangibleItemSound(TangibleItemSound sound)
	{
		Play(_oneShot, sound.ToString(), 1f, false);
	}

	public void PlayStuntBallBounceSound()
	{
		Play(_oneShot, "StuntBallBounce", 1f, false);
	}
}
