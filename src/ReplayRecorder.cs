/*
 * Records this object and its children into a Replay. StartRecording creates a fresh replay and
 * starts a coroutine that samples every child Rigidbody's transform at the replay's rate. Game
 * events received meanwhile are stored as replay events stamped with the latest sampled frame.
 * StopRecording ends sampling, and the replay stays readable through GetReplay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplayRecorder : MonoBehaviour
{
    private Replay _replay;

    private bool _stop;

    private void Awake()
    {
        // Handlers stay attached for the component's whole life, but each one ignores events until
        // StartRecording has created a replay.
        GameEvents.CrashEvent += OnCrash;
        GameEvents.BoostStateChangedEvent += OnBoostStateChanged;
        GameEvents.SlammingStateChangedEvent += OnSlammingStateChanged;
        GameEvents.MineItemCollidedEvent += OnMineItemCollided;
        GameEvents.ForceItemCollidedEvent += OnForceItemCollided;
    }

    private void OnDestroy()
    {
        GameEvents.CrashEvent -= OnCrash;
        GameEvents.BoostStateChangedEvent -= OnBoostStateChanged;
        GameEvents.SlammingStateChangedEvent -= OnSlammingStateChanged;
        GameEvents.MineItemCollidedEvent -= OnMineItemCollided;
        GameEvents.ForceItemCollidedEvent -= OnForceItemCollided;
    }

    private void OnCrash()
    {
        if (_replay != null)
        {
            _replay.AddEvent(ReplayEvent.Type.crash);
        }
    }

    private void OnBoostStateChanged(BikeBoost.BoostState previous, BikeBoost.BoostState current)
    {
        if (_replay != null)
        {
            // Entering megaBoost from any state starts overdrive, and leaving it for any state
            // stops overdrive. Changes between other states record nothing.
            if (current == BikeBoost.BoostState.megaBoost)
            {
                _replay.AddEvent(ReplayEvent.Type.overdriveStart);
            }
            else if (previous == BikeBoost.BoostState.megaBoost)
            {
                _replay.AddEvent(ReplayEvent.Type.overdriveStop);
            }
        }
    }

    private void OnSlammingStateChanged(bool slamming)
    {
        if (_replay != null)
        {
            _replay.AddEvent(slamming ? ReplayEvent.Type.slamStart : ReplayEvent.Type.slamEnd);
        }
    }

    private void OnMineItemCollided()
    {
        if (_replay != null)
        {
            _replay.AddEvent(ReplayEvent.Type.mineItem);
        }
    }

    private void OnForceItemCollided(bool entered)
    {
        if (_replay != null)
        {
            _replay.AddEvent(entered ? ReplayEvent.Type.forceItemStart : ReplayEvent.Type.forceItemStop);
        }
    }

    public void StartRecording()
    {
        _stop = false;
        _replay = new Replay();
        StartCoroutine(RecordReplayCR());
    }

    public void StopRecording()
    {
        _stop = true;
    }

    private IEnumerator RecordReplayCR()
    {
        int rate = _replay.Rate();
        int fixedRate = Device.GetFixedUpdateRate();
        // Number of fixed steps between samples. For example, with 60 fixed updates per second and
        // rate 15, a sample is taken every 4 steps.
        int deltaRate = fixedRate / rate;
        Dictionary<Transform, string> targets = new Dictionary<Transform, string>();
        // Bodies are gathered once, so bodies added later are not recorded. Each body is keyed by
        // its hierarchy path, which playback resolves again.
        Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < rbs.Length; i++)
        {
            Rigidbody rb = rbs[i];
            Transform bodyTransform = rb.transform;
            targets.Add(bodyTransform, bodyTransform.GetPath());
        }
        while (!_stop)
        {
            // One frame per body per tick keeps every path's list the same length, which playback
            // relies on.
            foreach (Transform key in targets.Keys)
            {
                _replay.AddSample(targets[key], new ReplayFrame(key));
            }
            int i = 0;
            // Checking _stop here lets StopRecording end the coroutine within one fixed step
            // rather than after the whole wait.
            while (i < deltaRate && !_stop)
            {
                yield return new WaitForFixedUpdate();
                i++;
            }
        }
    }

    public Replay GetReplay()
    {
        return _replay;
    }
}
