using UnityEngine;

/// <summary>
/// Class that tracks the abilities of the rider when a jetpack is equipped
/// </summary>
public class RiderJetPackBehaviour : RiderGadgetBehaviour
{
    private ParticleSystem _particles;
    private JetPackGadget _gadget;

    protected override void SetupPrefab()
    {
        _prefab = Instantiate(Resources.Load("JetPackPrefab")) as GameObject;
        _prefab.transform.parent = _rider.Rigidbody.transform;
        _prefab.transform.localPosition = Vector3.zero;
        _prefab.transform.localRotation = Quaternion.identity;
        _particles = _prefab.GetComponentInChildren<ParticleSystem>();
    }

    void Breakaway()
    {
        PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound(true);
        Destroy(_prefab);
        _particles = null;
        _prefab = null;
    }

    protected override void OnStart()
    {
        // The gadget entry depends on whether the single-player manager exists.
        _gadget = AutoSingleton<GadgetsManager>.Instance.GetGadget(AutoSingleton<SinglePlayerGameManager>.IsCreated() ? GadgetID.jetPack : GadgetID.jetPackD) as JetPackGadget;
        _gadget.Reset();
    }

    void FixedUpdate()
    {
        if (_rider != null && _rider.BikeController != null)
        {
            // Enabled while crashed with gas left. The first true builds the prefab, which
            // breaks away when the gas runs out.
            IsEnabled = _rider.BikeController.IsCrashed() && _gadget.GasLeft > 0;
        }

        if (_prefab != null)
        {
            if (_rider.Input.NumberOfTouchesRegistered > 0)
            {
                if (_particles != null && _particles.isStopped)
                {
                    PrefabSingleton<GameSoundManager>.Instance.StartLoopingSound(GameSoundManager.LoopingSound.jetPack, true);
                    _particles.Play();
                }

                // Thrust is mostly up and slightly forward, scaled by Force. As an acceleration,
                // it ignores mass.
                Vector3 force = new Vector3(0.2f, 0.8f, 0);
                Rigidbody rb = null;
                if (_rider != null)
                {
                    force *= _gadget.Force;
                    rb = _rider.Rigidbody;
                }

                if (rb != null && !rb.isKinematic)
                {
                    rb.AddForce(force, ForceMode.Acceleration);
                }

                float groundHeight = AutoSingleton<GroundManager>.Instance.GetGroundHeight(rb.position.x);
                float heightFromGround = rb.position.y - groundHeight;
                // Above MaxHeight, vertical speed is damped over 5 units: with MaxHeight 10 and
                // height 12, t = min((12 - 10) / 5, 1) = 0.4. x is capped at MaxSpeed and z is
                // reset to 0.
                rb.velocity = new Vector3(Mathf.Min(rb.velocity.x, _gadget.MaxSpeed), heightFromGround > _gadget.MaxHeight ? Mathf.Lerp(rb.velocity.y, 0, Mathf.Min((heightFromGround - _gadget.MaxHeight) / 5, 1)) : rb.velocity.y);
                // Gas drains by the step length, so GasLeft counts seconds of thrust. An empty
                // jetpack breaks away.
                _gadget.GasLeft -= Time.fixedDeltaTime;
                if (_gadget.GasLeft <= 0)
                {
                    Breakaway();
                }
            }
            else
            {
                if (_particles != null && _particles.isPlaying)
                {
                    PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound(true);
                    _particles.Stop();
                }
            }
        }
    }
}
