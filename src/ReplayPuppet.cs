/*
 * Plays a replay back on a ghost bike and rider. Create builds the objects, maps recorded
 * transform paths onto child transforms, applies skins, optionally dims the renderers and attaches
 * this component through Setup. Play then runs a coroutine that walks the frames at the replay's
 * rate, fires effects for events, interpolates each mapped transform, spins the wheels and sets
 * IsOver at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplayPuppet : MonoBehaviour
{
    private Replay _replay;

    /// <summary>
    /// Transforms found under the bike, each paired with its recorded frame list. Playback indexes
    /// every list by the same frame number.
    /// </summary>
    private Dictionary<Transform, List<ReplayFrame>> _samples;

    private List<Transform> _wheels;

    private float _invWheelCircumference;

    private Transform _bikeTransform;

    private Transform _target;

    private BikeCrashBehaviour _crashBehaviour;

    private int _distance;

    public bool IsOver { get; private set; }

    public Bike Bike { get; private set; }

    /// <summary>
    /// Resolves the head and body skin names into SkinConfigs through the SkinsManager and forwards
    /// to the other Create. The skins dictionary must hold both sections.
    /// </summary>
    public static ReplayPuppet Create(Bike bike, Replay replay, float zOffset, string displayName, Dictionary<SkinSection, string> skins, bool fade, int distance = 0)
    {
        Dictionary<SkinSection, SkinConfig> skinConfigs = new Dictionary<SkinSection, SkinConfig>();
        skinConfigs.Add(SkinSection.head, AutoSingleton<SkinsManager>.Instance.GetSkin(SkinSection.head, skins[SkinSection.head]));
        skinConfigs.Add(SkinSection.body, AutoSingleton<SkinsManager>.Instance.GetSkin(SkinSection.body, skins[SkinSection.body]));
        return Create(bike, replay, zOffset, displayName, skinConfigs, fade, distance);
    }

    public static ReplayPuppet Create(Bike bike, Replay replay, float zOffset, string displayName, Dictionary<SkinSection, SkinConfig> skins, bool fade, int distance = 0)
    {
        GameObject bikeObject = bike.VisualInstance;
        bikeObject.transform.position = Vector3.forward * zOffset;
        bikeObject.name = "Bike";
        GameObject riderObject = UnityEngine.Object.Instantiate(Resources.Load("Basic/GhostRider"), Vector3.forward * zOffset, Quaternion.identity) as GameObject;
        riderObject.name = "Rider";
        // The rider is a child of the bike during the path lookup below, so recorded paths through
        // a child named "Rider" resolve to its transforms.
        riderObject.transform.parent = bikeObject.transform;
        Dictionary<Transform, List<ReplayFrame>> playedSamples = new Dictionary<Transform, List<ReplayFrame>>();
        Dictionary<string, List<ReplayFrame>> samples = replay.GetSamples();
        foreach (string key in samples.Keys)
        {
            int slash = key.IndexOf('/');
            // Drops the first path segment and searches the rest under the bike. A key such as
            // "Bike/Pivot/Wheel" looks up "Pivot/Wheel", and a key with no slash maps to the bike
            // root. Paths that match nothing are skipped.
            Transform part = (slash >= 0) ? bikeObject.transform.Find(key.Remove(0, slash + 1)) : bikeObject.transform;
            if (part != null)
            {
                playedSamples.Add(part, samples[key]);
            }
        }
        RiderController rider = riderObject.GetComponent<RiderController>();
        SkinConfig headSkin = skins[SkinSection.head];
        SkinConfig bodySkin = skins[SkinSection.body];
        rider.ApplySkin(headSkin);
        rider.ApplySkin(bodySkin);
        if (fade)
        {
            foreach (Renderer renderer in bikeObject.GetComponentsInChildren<Renderer>())
            {
                if (renderer.material.HasProperty("_Color"))
                {
                    Color color = renderer.material.color;
                    // Unity scales all four channels, alpha included, so an opaque colour ends at
                    // 75% brightness and 0.75 alpha.
                    color *= 0.75f;
                    renderer.material.color = color;
                }
            }
        }
        bikeObject.name = "GhostBike";
        riderObject.name = "GhostRider";
        // Detaching happens after the lookup, so the rider's transforms stay in the sample map and
        // are still moved by playback, now as a separate root object.
        riderObject.transform.parent = null;
        Transform butt = rider._butt;
        MetroWidgetGhostIndicator.Create(butt, displayName, "RiderSprite/" + headSkin.Path + "/Helmet", distance);
        // The indicator follows the rider's butt transform, which also becomes the playback target
        // for crash-time effects and the distance check.
        return bikeObject.AddComponent<ReplayPuppet>().Setup(bike, replay, playedSamples, butt, distance);
    }

    private ReplayPuppet Setup(Bike bike, Replay replay, Dictionary<Transform, List<ReplayFrame>> samples, Transform target, int distance)
    {
        Bike = bike;
        _crashBehaviour = gameObject.AddComponent<BikeCrashBehaviour>();
        _bikeTransform = transform;
        _target = target;
        _distance = distance;
        _replay = replay;
        _samples = samples;
        MetroSkin.SetLayer(gameObject, 0);
        _wheels = new List<Transform>();
        Transform pivot = _bikeTransform.Find("Pivot");
        // Only direct children of the child named "Pivot" whose names contain "Wheel" are spun
        // during playback.
        foreach (Transform child in pivot)
        {
            if (child.name.Contains("Wheel"))
            {
                _wheels.Add(child);
            }
        }
        if (_wheels.Count <= 0)
        {
            Debug.LogWarning("Giving up on rotating wheels on bike: " + name);
        }
        else
        {
            float radius = RendererBounds.ComputeBounds(_wheels[0]).extents.x;
            // 6.28318548 is 2π. For example, an x extent of 0.5 gives a circumference of about
            // 3.14 and a factor of about 0.318.
            _invWheelCircumference = 1f / (6.28318548f * radius);
        }
        return this;
    }

    public Transform GetTarget()
    {
        return _target;
    }

    public void Play()
    {
        StartCoroutine(PlayReplayCR());
    }

    private IEnumerator PlayReplayCR()
    {
        IsOver = false;
        int len = _replay.GetLength();
        int rate = _replay.Rate();
        float invRate = 1f / rate;
        // Starts at 1 because each step interpolates from frame i-1 to frame i. A replay shorter
        // than two frames ends at once with IsOver set.
        int i = 1;
        int eventIdx = 0;
        // Frame i is due at startingTime + i / rate. At rate 15, frame 1 is due at 0.067 s and
        // frame 15 at 1 s.
        float startingTime = Time.time;
        float time = startingTime;
        List<ReplayEvent> events = _replay.GetEvents();
        ParticleSystem megaBoostFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddBikeMegaBoostFX(_bikeTransform);
        ParticleSystem slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_target);
        ParticleSystem forceItemFX = null;
        bool crashed = false;
        while (i < len)
        {
            // Events fire in list order before moving toward frame i, so an event stamped k fires
            // as playback heads to frame k, and frame 0 events fire with frame 1. The list must be
            // ordered by frame, which recording produces.
            while (eventIdx >= 0 && eventIdx < events.Count && events[eventIdx].Frame() <= i)
            {
                switch (events[eventIdx].EventType())
                {
                    case ReplayEvent.Type.overdriveStart:
                        megaBoostFX.Play();
                        PrefabSingleton<GameSoundManager>.Instance.StartOverdriveSound();
                        break;
                    case ReplayEvent.Type.overdriveStop:
                        megaBoostFX.Stop();
                        PrefabSingleton<GameSoundManager>.Instance.StopOverdriveSound();
                        break;
                    case ReplayEvent.Type.slamStart:
                        slammingFX.Play();
                        PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();
                        break;
                    case ReplayEvent.Type.slamEnd:
                        slammingFX.Stop();
                        PrefabSingleton<GameSoundManager>.Instance.StopSlamming();
                        break;
                    case ReplayEvent.Type.forceItemStart:
                        // After a crash, the effect attaches to the rider target instead of the
                        // bike.
                        forceItemFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddAccelLinesFX(crashed ? _target : _bikeTransform);
                        forceItemFX.Play();
                        PrefabSingleton<GameSoundManager>.Instance.PlayAccelSound();
                        break;
                    case ReplayEvent.Type.forceItemStop:
                        if (forceItemFX != null)
                        {
                            forceItemFX.Stop();
                            forceItemFX = null;
                        }
                        break;
                    case ReplayEvent.Type.mineItem:
                        Vector3 pos = crashed ? _target.position : _bikeTransform.position;
                        pos += new Vector3(1f, -0.5f, 0f);
                        AutoSingleton<ExplosionManager>.Instance.Explode(pos, true, true, true);
                        break;
                    case ReplayEvent.Type.crash:
                        crashed = true;
                        megaBoostFX.Stop();
                        PrefabSingleton<GameSoundManager>.Instance.StopOverdriveSound();
                        AutoSingleton<ExplosionManager>.Instance.Explode(_bikeTransform.position, true, true, false);
                        _crashBehaviour.OnCrash();
                        break;
                }
                eventIdx++;
            }
            if (megaBoostFX.isPlaying)
            {
                megaBoostFX.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
            }
            if (slammingFX.isPlaying)
            {
                slammingFX.transform.rotation = Quaternion.identity;
            }
            if (forceItemFX != null && forceItemFX.isPlaying)
            {
                forceItemFX.transform.localRotation = Quaternion.identity;
            }
            float prevFrametime = startingTime + (i - 1) * invRate;
            float frameTime = startingTime + i * invRate;
            // Runs once per rendered frame until the clock passes the due time. Due times are
            // absolute and time keeps any overshoot, so playback stays tied to real time.
            while (time < frameTime)
            {
                float t = Mathf.InverseLerp(prevFrametime, frameTime, time);
                float prevTXPos = _bikeTransform.position.x;
                foreach (Transform part in _samples.Keys)
                {
                    List<ReplayFrame> samples = _samples[part];
                    ReplayFrame prevFrame = samples[i - 1];
                    // Needs at least len frames in every list. Recording adds one frame to every
                    // path per tick, which keeps the lists equal in length.
                    ReplayFrame frame = samples[i];
                    Vector2 prevPosition = prevFrame.Position();
                    Quaternion prevRotation = prevFrame.Rotation();
                    Vector2 position = frame.Position();
                    Quaternion rotation = frame.Rotation();
                    Vector2 lerpedPosition = Vector2.Lerp(prevPosition, position, t);
                    Quaternion lerpedRotation = Quaternion.Lerp(prevRotation, rotation, t);
                    // Keeps each part's current z, since frames carry only x and y.
                    part.position = new Vector3(lerpedPosition.x, lerpedPosition.y, part.position.z);
                    part.rotation = lerpedRotation;
                }
                if (_wheels.Count > 0)
                {
                    float travelled = _bikeTransform.position.x - prevTXPos;
                    foreach (Transform wheel in _wheels)
                    {
                        // Rolls by the x distance the bike root moved in this step. With a factor
                        // of 0.318, moving 1 unit turns each wheel about -114.6 degrees.
                        wheel.Rotate(0f, 0f, travelled * _invWheelCircumference * -360f);
                    }
                }
                int targetDistance = Mathf.CeilToInt(_target.position.x);
                // Once the target passes the distance, the flag call repeats on every rendered
                // step after that.
                if (_distance > 0 && targetDistance >= _distance)
                {
                    AutoSingleton<GroundManager>.Instance.ShowOpponentFlag();
                }
                yield return null;
                time += Time.deltaTime;
            }
            i++;
        }
        IsOver = true;
        yield break;
    }
}
