/*
 * Turns a crashed rider into a bouncing ball. When IsEnabled first becomes true on a crash,
 * SetupPrefab lifts the ragdoll, spawns the ball, fixes the ragdoll to it, builds an inner ring
 * collider and gives the first bounce. FixedUpdate adds slam velocity while two or more touches
 * are held and spends one bounce on each ground contact, with a 2 second cooldown. When no bounces
 * are left and the ball touches the ground, BreakawayCR waits 0.25 seconds, removes the joint and
 * colliders, scatters the pieces and disables the gadget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that tracks the abilities of the rider when a stunt ball is equipped
/// </summary>
public class RiderStuntBallBehaviour : RiderGadgetBehaviour
{
    /// <summary>
    /// The ring gets this many segments, giving 101 points with the first and last both at angle 0,
    /// so the ring closes.
    /// </summary>
    private const int INNER_MESH_COLLIDER_POINTS = 100;

    private StuntBallGadget _gadget;
    private StuntBallCollider _stuntBallCollider;
    private CurveMeshCollider _innerStuntBallCollider;
    private ParticleSystem _slammingFX;
    private Transform _pivot;
    /// <summary>
    /// Once set, this stops FixedUpdate from turning the gadget back on after the ball has
    /// shattered.
    /// </summary>
    private bool _broken;
    /// <summary>
    /// True during the 2 second cooldown after a bounce, so one landing spends only one bounce.
    /// </summary>
    private bool _bouncing;
    private bool _slamming;

    protected override void OnStart()
    {
        _gadget = AutoSingleton<GadgetsManager>.Instance.GetGadget(GadgetID.stuntBall) as StuntBallGadget;
        _gadget.Reset();
    }

    protected override void SetupPrefab()
    {
        // The ragdoll is raised 3.25 first, and the ball is then placed at the ragdoll's new
        // position.
        _rider.Rigidbody.transform.position += new Vector3(0, 3.25f, 0);
        _rider.EnableParticles(false);

        _prefab = Instantiate(Resources.Load("StuntBallPrefab")) as GameObject;
        _prefab.transform.parent = _rider.transform;
        // Only the ragdoll's horizontal speed carries into the ball.
        _prefab.rigidbody.velocity = new Vector3(_rider.Rigidbody.velocity.x, 0, 0);
        _prefab.transform.position = _rider.Rigidbody.transform.position;
        _prefab.transform.localRotation = Quaternion.identity;

        _pivot = _prefab.transform.Find("Pivot");
        if (_pivot != null)
        {
            _pivot.gameObject.SetActive(false);
        }

        // keep the rider inside the ball
        FixedJoint joint = _rider.Rigidbody.gameObject.AddComponent<FixedJoint>();
        if (joint != null)
        {
            joint.connectedBody = _prefab.rigidbody;
        }

        Collider[] riderColliders = _rider.GetComponentsInChildren<Collider>();
        _stuntBallCollider = _prefab.GetComponent<StuntBallCollider>();
        for (int i = 0; i < riderColliders.Length; i++)
        {
            // The ragdoll ignores the ball's outer sphere, so it collides only with the inner ring
            // built below.
            if (_stuntBallCollider.SphereCollider != riderColliders[i])
            {
                Physics.IgnoreCollision(riderColliders[i], _stuntBallCollider.SphereCollider);
            }
        }

        // build the inner shell the ragdoll bounces against
        List<CurvePoint> points = new List<CurvePoint>();
        for (int i = 0; i <= INNER_MESH_COLLIDER_POINTS; i++)
        {
            // The points lie on a circle of radius 2.4: for example, i = 25 gives angle π/2 and
            // the point (0, 2.4). Each point is paired with its own negated position, which points
            // toward the centre.
            float angle = i * 2f * Mathf.PI / INNER_MESH_COLLIDER_POINTS;
            float x = 2.4f * Mathf.Cos(angle);
            float y = 2.4f * Mathf.Sin(angle);
            Vector3 point = new Vector3(x, y, 0);
            points.Add(new CurvePoint(point, point * -1));
        }

        _innerStuntBallCollider = CurveMeshCollider.Create(_prefab.transform, points, "RagdollCollider", MetroSkin.Gadget, Resources.Load("StuntBall") as PhysicMaterial);
        _slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_prefab.transform);

        Bounce();
    }

    void Breakaway()
    {
        StartCoroutine(BreakawayCR());
    }

    IEnumerator BreakawayCR()
    {
        // The ball holds together for 0.25 seconds after the breaking contact.
        yield return new WaitForSeconds(0.25f);

        Destroy(_rider.Rigidbody.GetComponent<FixedJoint>());
        Destroy(_stuntBallCollider.SphereCollider);
        Destroy(_innerStuntBallCollider.Collider);
        _rider.EnableParticles(true);
        _prefab.GetComponentInChildren<MeshRenderer>().gameObject.SetActive(false);

        // shatter the ball into pieces
        RandomRange randomX = new RandomRange(-25f, 25f);
        RandomRange randomY = new RandomRange(20f, 30f);
        RandomRange randomAngularVelocity = new RandomRange(-15f, 15f);
        if (_pivot != null)
        {
            _pivot.gameObject.SetActive(true);
            foreach (Rigidbody piece in _pivot.GetComponentsInChildren<Rigidbody>())
            {
                // Each piece flies up at 20 to 30 and sideways at up to 25 either way, spinning at
                // up to 15 about z.
                piece.velocity = new Vector3(randomX.Pick(), randomY.Pick(), 0);
                piece.angularVelocity = new Vector3(0, 0, randomAngularVelocity.Pick());
            }
        }

        // The prefab is not destroyed here, so FixedUpdate still runs on the remains; _broken
        // keeps the gadget off.
        IsEnabled = false;
        PrefabSingleton<GameSoundManager>.Instance.PlayTangibleItemSound(TangibleItemSound.heavyIce);
    }

    void FixedUpdate()
    {
        if (_rider != null && _rider.BikeController != null && !_broken)
        {
            // IsEnabled follows the crash state until the ball breaks. Its first true value builds
            // the ball through the base setter.
            IsEnabled = _rider.BikeController.IsCrashed();
        }

        if (_prefab != null)
        {
            // Slamming needs at least two touches, and _gadget.Slam is added to the ball's
            // vertical velocity on every step.
            if (_rider.Input.NumberOfTouchesRegistered > 1)
            {
                if (!_slamming)
                {
                    _slamming = true;
                    if (_slammingFX != null)
                    {
                        _slammingFX.Play();
                    }
                    PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();
                }

                _prefab.rigidbody.velocity += new Vector3(0, _gadget.Slam, 0);
            }
            else
            {
                if (_slamming)
                {
                    _slamming = false;
                    if (_slammingFX != null)
                    {
                        _slammingFX.Stop();
                    }
                    PrefabSingleton<GameSoundManager>.Instance.StopSlamming();
                }
            }

            // A ground contact outside the cooldown spends one bounce. For example, with
            // BounceLeft at 1, a landing takes it to 0, and the check below breaks the ball on
            // that same step.
            if (_stuntBallCollider.IsTouchingGround && !_bouncing)
            {
                _gadget.BounceLeft -= 1;
                _bouncing = true;
                StartCoroutine(BounceCR());
            }

            if (!_broken && _gadget.BounceLeft == 0 && _stuntBallCollider.IsTouchingGround)
            {
                _broken = true;
                Breakaway();
            }
        }
    }

    IEnumerator BounceCR()
    {
        yield return new WaitForSeconds(2f);
        _bouncing = false;
    }

    void Bounce()
    {
        Vector3 force = new Vector3(0.55f, 0.35f, 0);
        Rigidbody rb = null;
        if (_prefab != null)
        {
            // The force is scaled by mass and applied as an impulse, so the velocity change does
            // not depend on mass. With Force 20 and a physics factor of 1, the ball gains (11, 7).
            force *= _gadget.Force * _prefab.rigidbody.mass;
            rb = _prefab.rigidbody;
        }

        force *= Device.GetPhysicsFactor();

        if (rb != null && !rb.isKinematic)
        {
            rb.AddForce(force, ForceMode.Impulse);
        }

        _bouncing = true;
        StartCoroutine(BounceCR());
    }
}
