/*
 * Plays the bike's engine start clip once, then a looping clip whose pitch follows speed or boost
 * and whose volume follows the pause state. Clips are picked by bike category. Awake reads
 * BikeController and BikeBoost, so both must already be on the object when this is added. A crash
 * event stops the coroutine and mutes the source.
 */
using UnityEngine;
using System.Collections;
using System;

public class BikeEngineSound : MonoBehaviour
{
    private AudioClip _soundEngineStart;
    private AudioClip _soundEngineLoop;
    private float _invMaxSpeed;
    private BikeController _bike;
    private BikeBoost _bikeBoost;
    private AudioSource _audio;
    private float _setupVolume;

    public void Awake()
    {
        _audio = this.gameObject.AddComponent<AudioSource>();

        _bike = this.GetComponent<BikeController>();
        GameEvents.CrashEvent += OnCrash; //Don't muck the sound!
        _bikeBoost = this.GetComponent<BikeBoost>();

        BikeCategory category = _bike.Bike.BikeConfig.Category;
        String clipStart = string.Empty;
        String clipLoop = string.Empty;
        
        switch (category)
        {
            case BikeCategory.motocross:
                clipStart = "MotocrossEngineStart";
                clipLoop = "MotocrossEngineLoop";
                break;
            case BikeCategory.touring:
                clipStart = "TouringEngineStart";
                clipLoop = "TouringEngineLoop";
                break;
            case BikeCategory.speed:
                clipStart = "SpeedEngineStart";
                clipLoop = "SpeedEngineLoop";
                break;
            default:
            // Any unlisted category falls through to the scooter clips.
            case BikeCategory.scooter:
                clipStart = "ScooterEngineStart";
                clipLoop = "ScooterEngineLoop";
                break;
        }

        _soundEngineStart = Resources.Load(clipStart) as AudioClip;
        _soundEngineLoop = Resources.Load(clipLoop) as AudioClip;
    }

    void Start()
    {
        _setupVolume = 0.1f;
        // The inverse of max speed is computed once so the pitch update can multiply instead of
        // divide.
        _invMaxSpeed = 1f / _bike.Bike.BikeConfig.MaxSpeed;

        StartCoroutine(PlayCR());
    }

    IEnumerator PlayCR()
    {
        _audio.clip = _soundEngineStart;
        // The start clip plays at setup volume times the user's sound volume. The loop starts at
        // half of that, and UpdateVolume eases it back up.
        _audio.volume = _setupVolume * AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
        _audio.pitch = 1f;
        _audio.loop = false;
        _audio.Play();

        // Waits a frame at a time until the start clip has finished.
        while (_audio.isPlaying)
        {
            yield return null;
        }
        // Loop
        _audio.clip = _soundEngineLoop;
        _audio.volume = _setupVolume * 0.5f * AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
        _audio.loop = true;
        _audio.Play();

        while (true)
        {
            UpdateLoopPitch();
            UpdateVolume();
            yield return null;
        }
    }

    private void UpdateLoopPitch()
    {
        float velMagnitude = _bike.Velocity.magnitude;
        // Speed over max speed, limited to 0..1, is overridden by 1 while boosting and 1.25 while
        // mega boosting. The target pitch is 0.7 plus that value. Example: max 20 and speed 10
        // give a target of 1.2. The pitch eases toward it at 10·deltaTime per frame.
        float speedFactor = Mathf.Clamp(velMagnitude * _invMaxSpeed, 0.0f, 1.0f);
        if (_bikeBoost.IsMegaBoosting())
        {
            speedFactor = 1.25f;
        }
        else if (_bikeBoost.IsBoosting())
        {
            speedFactor = 1.0f;
        }

        _audio.pitch = Mathf.Lerp(_audio.pitch, 0.7f + speedFactor, 10f * Time.deltaTime);
    }

    private void UpdateVolume()
    {
        bool isPausedNow = AutoSingleton<PauseManager>.Instance.IsPaused();
        float targetVolume = isPausedNow ? 0 : _setupVolume * AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
        // While paused, volume moves 5% of the way to silence per frame whatever the frame time;
        // otherwise it eases at deltaTime per frame.
        _audio.volume = Mathf.Lerp(_audio.volume, targetVolume, isPausedNow ? 0.05f : Time.deltaTime);
    }

    //Silences bike sounds when the player crashes, and keeps the loop from starting after it
    private void OnCrash()
    {
        StopAllCoroutines();
        _audio.Stop();
        _audio.volume = 0;
    }

    void OnDisable()
    {
        GameEvents.CrashEvent -= OnCrash;
    }
}
