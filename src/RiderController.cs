/*
 * Drives a ragdoll rider attached to a bike. Setup pins the butt, hands and feet onto named target
 * points on the bike, ties any loose joints to the bike's rigidbody, narrows the head hinge and
 * applies skins. On a crash, OnCrash aims the camera at the ragdoll, removes the joints tied to
 * the bike, restores the head hinge and launches the body. While crashed, FixedUpdate turns tilt
 * into spin and slam input into a downward push with the limb motors on, and it rotates a
 * stretched-limb check across hands, feet and head. Awake must run before Position, Velocity or
 * Rigidbody are read, since it sets the main body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RiderController : MonoBehaviour
{
    /// <summary>
    /// Set only by the BikeController overload of Setup. While it is null, FixedUpdate and
    /// DoABarrelRoll skip their bike logic.
    /// </summary>
    private BikeController _bike = null;
    /// <summary>
    /// Changed only in FixedUpdate, and each change is announced through
    /// GameEvents.OnSlammingStateChanged.
    /// </summary>
    public bool Slamming { get; private set; }

    /// <summary>
    /// SetupJointMotors reads hingeJoint on every entry of _legs, _feet, _arms and _hands without a
    /// check, so each entry is expected to carry a HingeJoint.
    /// </summary>
    public Transform[] _hands = null;
    public Transform[] _feet = null;
    public Transform[] _arms = null;
    public Transform[] _legs = null;
    /// <summary>
    /// Awake takes the rigidbody on this transform as the main ragdoll body. When it is null, Setup
    /// skips the whole bike attachment.
    /// </summary>
    public Transform _butt = null;
    public Transform _head = null;

    InputController _riderInputController;
    Rigidbody _mainRagdollRigidbody = null;
    /// <summary>
    /// Breakaway finds the joints it must destroy by comparing each connectedBody with this
    /// reference.
    /// </summary>
    Rigidbody _bikeRigidbodyAnchor = null;

    /// <summary>
    /// These hold the head hinge's own limits and spring. Setup saves them before narrowing the
    /// hinge, and Breakaway puts them back.
    /// </summary>
    JointLimits _originalHeadJL;
    JointSpring _originalHeadJS;

    ParticleSystem _slammingFX = null;
    RiderGadgetBehaviour _gadgetBehaviour = null;
    RiderCollider[] _colliders = null;

    /// <summary>
    /// Fail-safe checks run over one section per physics step. none pauses the rotation while a
    /// collider removal coroutine is running, because the switch in FixedUpdate has no case for it.
    /// </summary>
    enum FailSafeSection
    {
        hands,
        feet,
        head,
        none
    };
    FailSafeSection _currentSection = FailSafeSection.hands;

    public Vector3 Position
    {
        get { return _mainRagdollRigidbody.position;  }
    }

    public Vector3 Velocity
    {
        get { return _mainRagdollRigidbody.velocity; }
    }

    public Rigidbody Rigidbody
    {
        get { return _mainRagdollRigidbody; }
    }

    public BikeController BikeController
    {
        get { return _bike; }
    }

    public RiderGadgetBehaviour Gadget
    {
        get { return _gadgetBehaviour; }
    }

    public bool IsGadgetEnabled
    {
        get { return _gadgetBehaviour != null && _gadgetBehaviour.IsEnabled; }
    }

    public InputController Input
    {
        get 
        {
            // While crashed with an enabled gadget (either kind), input moves to a
            // JetPackInputController; otherwise it moves to a RiderInputController. The component
            // is swapped only when the current one is of the other kind, so repeated reads return
            // the same object. A component already on the GameObject is reused before a new one is
            // added.
            if (_bike.IsCrashed() && IsGadgetEnabled)
            {
                if (_riderInputController == null || _riderInputController is RiderInputController)
                {
                    _riderInputController = GetComponent<JetPackInputController>() ?? gameObject.AddComponent<JetPackInputController>();
                    _riderInputController.InputEnabled = true;
                }
            }
            else
            {
                if (_riderInputController == null || !(_riderInputController is RiderInputController))
                {
                    _riderInputController = GetComponent<RiderInputController>() ?? gameObject.AddComponent<RiderInputController>();
                    _riderInputController.InputEnabled = true;
                }
            }

            return _riderInputController;
        }
    }

    void Awake()
    {
        // Every later use of Position, Velocity, Rigidbody and the crash forces goes through this
        // body.
        _mainRagdollRigidbody = _butt.GetComponent<Rigidbody>();
        _colliders = GetComponentsInChildren<RiderCollider>();
    }

    public void AddGadget(GadgetID id)
    {
        switch (id)
        {
            case GadgetID.stuntBall:
                _gadgetBehaviour = gameObject.AddComponent<RiderStuntBallBehaviour>();
                break;
            case GadgetID.jetPack:
                _gadgetBehaviour = gameObject.AddComponent<RiderJetPackBehaviour>();
                break;
        }
    }

    /// <summary>
    /// The GameObject overload leaves _bike untouched, so only this overload enables the crash,
    /// tilt and slam handling.
    /// </summary>
    public void Setup(BikeController bike, Dictionary<SkinSection, SkinConfig> currentSkins, float headMinAngle, float headMaxAngle, float headTargetAngle)
    {
        _bike = bike;
        Setup(bike.gameObject, currentSkins, headMinAngle, headMaxAngle, headTargetAngle);
    }

    public void Setup(GameObject bikeGO, Dictionary<SkinSection, SkinConfig> currentSkins, float headMinAngle, float headMaxAngle, float headTargetAngle)
    {
        // Only the bike attachment depends on _butt; the head hinge and the skins are still set up
        // without it.
        if (_butt != null)
        {
            _bikeRigidbodyAnchor = bikeGO.rigidbody;
            Transform bikeTransform = bikeGO.transform;
            Transform handsTarget = bikeTransform.Find("HandsTarget");
            Transform feetTarget = bikeTransform.Find("FeetTarget");
            Transform buttTarget = bikeTransform.Find("ButtTarget");

            // All hands share one target and all feet share another, so several parts can be
            // placed on the same point.
            SetupTarget(buttTarget, _butt);

            foreach (Transform hand in _hands)
            {
                SetupTarget(handsTarget, hand);
            }

            foreach (Transform foot in _feet)
            {
                SetupTarget(feetTarget, foot);
            }

            // needed so they don't get disconnected
            Joint[] joints = GetComponentsInChildren<Joint>();
            // This runs after SetupTarget has moved each part, and ties every joint still lacking
            // a body to the bike.
            foreach (Joint j in joints)
            {
                if (j.connectedBody == null)
                {
                    j.connectedBody = _bikeRigidbodyAnchor;
                }
            }

			_slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_butt);
        }

        // try to make the head less rangy........
        if (_head != null && _head.hingeJoint != null)
        {
            // keep around the original cool stuff.............
            HingeJoint hj = _head.hingeJoint;
            // Saved so that Breakaway can restore the full range once the rider leaves the bike.
            _originalHeadJL = hj.limits;
            _originalHeadJS = hj.spring;

            // use the values passed in to change the head joint constraints...............
            JointLimits newJL = new JointLimits();
            // The limits come from the arguments but keep the original bounce. For example, -20
            // and 20 allow the head to swing 20 degrees either way.
            newJL.min = headMinAngle;
            newJL.max = headMaxAngle;
            newJL.minBounce = _originalHeadJL.minBounce;
            newJL.maxBounce = _originalHeadJL.maxBounce;

            hj.limits = newJL;

            // use the passed in values to change the head joint spring.............
            JointSpring newJS = new JointSpring();
            newJS.spring = _originalHeadJS.spring;
            newJS.damper = _originalHeadJS.damper;
            // The spring strength and damping stay as they were; only the rest angle is replaced.
            newJS.targetPosition = headTargetAngle;

            hj.spring = newJS;
        }

        // Skins are applied in dictionary order. Only the helmet and body sections change anything
        // in ApplySkin.
        foreach (SkinConfig sc in currentSkins.Values)
        {
            ApplySkin(sc);
        }
    }

    /// <summary>
    /// Moves riderTarget so that the anchor of its first joint without a connected body, scaled by
    /// lossyScale, lands on the bike target in x and y, while z is kept. For example, with the
    /// target at (3,1,0), anchor (0.5,0,0), lossyScale 2 and the rider at z 0.4, the part moves to
    /// (2,1,0.4). The anchor is scaled but not rotated. A part with no unconnected joint is not
    /// moved.
    /// </summary>
    void SetupTarget(Transform bikeTarget, Transform riderTarget)
    {
        // ensure non-null references
        if (bikeTarget != null && riderTarget != null)
        {
            Joint[] joints = riderTarget.GetComponents<Joint>();
            foreach (Joint j in joints)
            {
                if (j.connectedBody == null)
                {
                    Vector3 anchor = j.anchor;
                    anchor.Scale(riderTarget.lossyScale);

                    riderTarget.position = new Vector3(bikeTarget.position.x,
                                                 bikeTarget.position.y,
                                                 riderTarget.position.z) - anchor;

                    break;
                }
            }
        }
    }

    public void EnableParticles(bool enable)
    {
        // Inactive emitters are included so that a later call with true can turn them back on.
        ParticleEmitter[] parts = GetComponentsInChildren<ParticleEmitter>(true);
        foreach (ParticleEmitter p in parts)
        {
            p.gameObject.SetActive(enable);
        }
    }

    public void ApplySkin(SkinConfig sc)
    {
        // The helmet loads "RiderSprite/<Path>/Helmet" onto the Pivot/Head/Helmet mesh. For the
        // body, each renderer whose name lacks "Helmet" loads a prefab named after its own
        // GameObject. A part with no matching prefab keeps its current look.
        if (sc.Section == SkinSection.helmet)
        {
            GameObject helmetPrefab = Resources.Load("RiderSprite/" + sc.Path + "/" + "Helmet", typeof(GameObject)) as GameObject;
            Transform helmetMesh = transform.Find("Pivot").Find("Head").Find("Helmet");
            if (helmetPrefab != null && helmetMesh != null)
            {
                Renderer r = helmetMesh.renderer;
                if (r != null)
                {
                    r.material = helmetPrefab.GetComponent<Renderer>().sharedMaterial;
                    helmetMesh.gameObject.GetComponent<MeshFilter>().mesh = helmetPrefab.GetComponent<MeshFilter>().sharedMesh;
                }
            }
        }
        else if (sc.Section == SkinSection.body)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                if (!r.gameObject.name.Contains("Helmet"))
                {
                    GameObject prefab = Resources.Load("RiderSprite/" + sc.Path + "/" + r.gameObject.name, typeof(GameObject)) as GameObject;
                    if (prefab != null)
                    {
                        r.material = prefab.GetComponent<Renderer>().sharedMaterial;
                        r.gameObject.GetComponent<MeshFilter>().mesh = prefab.GetComponent<MeshFilter>().sharedMesh;
                    }
                }
            }
        }
    }

    public void OnCrash()
    {
        // The camera target is switched before the ragdoll is freed and pushed.
        PrefabSingleton<CameraGame>.Instance.SetTarget(GetCameraTarget());
        // The ties to the bike are removed before the launch force is added, so the force is not
        // held back by joints still attached to the bike.
        Breakaway();
        DoABarrelRoll();
    }
	
	bool IsTouchingGround()
	{
		// Returns true if any RiderCollider touches the ground. With no colliders it returns
		// false, which leaves slamming allowed.
		if(_colliders != null)
		{
			foreach(RiderCollider c in _colliders)
			{
				if(c.IsTouchingGround)
					return true;
			}
		}
		
		return false;
	}

    void Breakaway()
    {
        // Unparenting stops the ragdoll from following the bike's transform.
        transform.parent = null;
        Joint[] joints = GetComponentsInChildren<Joint>();
        foreach (Joint j in joints)
        {
            // Only the joints that Setup tied to the bike are destroyed; joints inside the ragdoll
            // stay.
            if (j.connectedBody == _bikeRigidbodyAnchor)
            {
                Destroy(j);
            }
        }

        // loosen up the head joints............
        if (_head != null && _head.hingeJoint != null)
        {
            HingeJoint hj = _head.hingeJoint;
            hj.limits = _originalHeadJL;
            hj.spring = _originalHeadJS;
        }
    }

    void DoABarrelRoll()
    {
        if (_mainRagdollRigidbody != null && _bike != null)
        {
            // The spring effect runs alongside the normal launch force and does not replace it.
            if (AutoSingleton<PowerupManager>.Instance.IsPowerupActivated(PowerupID.spring))
            {
                StartCoroutine(ShowSpringEffect());
            }

            // do our funky thang..........
            Vector3 force = _bike.RiderForceOnExplosion;

            // The bike supplies the launch force, which is scaled by the device physics factor.
            _mainRagdollRigidbody.AddForce(force * Device.GetPhysicsFactor());
        }

        // harden our rigidbodies, as someone gets real high in terms of velocity
        Component[] rigidbodies = transform.GetComponentsInChildren(typeof(Rigidbody));
        foreach (Rigidbody r in rigidbodies)
        {
            r.interpolation = RigidbodyInterpolation.Interpolate;
            r.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        }
    }

    IEnumerator ShowSpringEffect()
    {
		PrefabSingleton<GameSoundManager>.Instance.PlaySpringPowerupSound();

		ParticleSystem fx = PrefabSingleton<GameSpecialFXManager>.Instance.AddSpringLinesFX(_mainRagdollRigidbody.transform);
        fx.Play();
        // For 1.5 seconds the lines are rotated every frame to follow the ragdoll's velocity.
        Duration delay = new Duration(1.5f);
        while (!delay.IsDone())
        {
            Vector3 target = new Vector3(0, -1, 0);
            // Vector3.Angle is unsigned. Falling straight down gives 0, so the lines rotate 90
            // degrees; moving right or left gives 90, so they rotate 180 degrees.
            float angle = Vector3.Angle(target, Velocity) + 90;
            fx.transform.rotation = Quaternion.Euler(0, 0, angle);
            yield return null;
        }

        fx.Stop();
        yield return null;
    }

    Transform GetCameraTarget()
    {
        return _mainRagdollRigidbody == null ? null : _mainRagdollRigidbody.transform;
    }

    public bool HasStoppedMoving()
    {
        // Returns true when IsBelowScreen reports true for the ragdoll's height plus 20. It also
        // returns true when the ragdoll is slow (squared speed under 2, about 1.41 units per
        // second) or moving left faster than 5, and the gadget is absent, disabled, or has a body
        // that is equally slow or moving back. An enabled gadget with no body blocks the second
        // case.
        return (PrefabSingleton<CameraGame>.Instance.IsBelowScreen(_mainRagdollRigidbody.transform.position.y + 20) ||
                ((_mainRagdollRigidbody.velocity.sqrMagnitude < 2f
                  || _mainRagdollRigidbody.velocity.x < -5)
                 && (_gadgetBehaviour == null ||
                     !_gadgetBehaviour.IsEnabled ||
                     (_gadgetBehaviour.Rigidbody != null && (_gadgetBehaviour.Rigidbody.velocity.sqrMagnitude < 2f ||
                     _gadgetBehaviour.Rigidbody.velocity.x < -5)))));
    }

    void FixedUpdate()
    {
        // Reading Input here may swap the input component, for example right after the crash turns
        // a gadget on.
        if (_bike != null && Input.InputEnabled)
        {
            // The furthest x is recorded on every step while input is enabled, both before and
            // after the crash.
            AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMaxDistance(_bike.Bike, Position.x);

            if (_bike.IsCrashed())
            {
                float tilt = Input.Tilt;
                if (tilt != 0)
                {
                    float currentRotationalVelocity = _mainRagdollRigidbody.angularVelocity.z;
                    float switchMultiplier = 1;

                    // If tilt and spin have opposite signs, the push is stronger. For example,
                    // tilt 1 against an angular z of -2 gives a multiplier of 1.3. Inside
                    // FixedUpdate, Time.deltaTime equals the fixed step, so a 0.02 step adds 26 to
                    // the angular z.
                    if (tilt * currentRotationalVelocity < 0) // switching directions
                        switchMultiplier = 1.3f;

                    _mainRagdollRigidbody.angularVelocity += new Vector3(0, 0, 1000f * tilt * switchMultiplier * Time.deltaTime);
                }

                // A slam needs the slam input and no RiderCollider on the ground. The motors,
                // lines and sound start only on the first step of a slam.
                if (Input.Slam && !IsTouchingGround())
                {
                    if (!Slamming)
                    {
                        Slamming = true;
                        GameEvents.OnSlammingStateChanged(Slamming);
						
						SetupJointMotors(true);
						
						if(_slammingFX != null)
						{
							_slammingFX.Play();
						}
						
						PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();
                    }

                    // for no reason, our particles attached to the center will flip flop, but we don't want them to, 
                    // so we'll take matters into our own hands......
					if(_slammingFX != null)
					{
						_slammingFX.transform.rotation = Quaternion.identity;
					}
						
                    // This is applied every physics step. At a 0.02 step it pulls down an extra 75
                    // units per second each second.
                    _mainRagdollRigidbody.velocity += new Vector3(0, -1.5f, 0);
                }
                else
                {
                    // Releasing slam or touching the ground ends the slam and undoes each start
                    // effect.
                    if (Slamming)
                    {
                        Slamming = false;
                        GameEvents.OnSlammingStateChanged(Slamming);
						
						SetupJointMotors(false);
						
						if(_slammingFX != null)
						{
							_slammingFX.Stop();
						}
						
						PrefabSingleton<GameSoundManager>.Instance.StopSlamming();
                    }
                }

                // The section is advanced before its check runs. If a limb fails, the coroutine
                // sets none before its first yield, which overrides the advance and stops checks
                // until that limb recovers. Only the first failing hand or foot is handled on each
                // pass.
                switch (_currentSection)
                {
                    case FailSafeSection.hands:
                        {
                            _currentSection = FailSafeSection.feet;
                            foreach (Transform t in _hands)
                            {
                                if (!DoFailSafeCheck(t))
                                {
                                    StartCoroutine(DoFailSafeColliderRemovalCR(t));
                                    break;
                                }
                            }
                            break;
                        }
                    case FailSafeSection.feet:
                        {
                            _currentSection = FailSafeSection.head;
                            foreach (Transform t in _feet)
                            {
                                if (!DoFailSafeCheck(t))
                                {
                                    StartCoroutine(DoFailSafeColliderRemovalCR(t));
                                    break;
                                }
                            }
                            break;
                        }
                    case FailSafeSection.head:
                        {
                            _currentSection = FailSafeSection.hands;
                            if (!DoFailSafeCheck(_head))
                            {
                                StartCoroutine(DoFailSafeColliderRemovalCR(_head));
                            }
                            break;
                        }
                }
            }
        }
    }

    bool DoFailSafeCheck(Transform t)
    {
        // Returns true when there is no hinge or no connected body. Otherwise the part passes only
        // while it is within 2 units of that body: for example, an offset of (1.5,1.5,0) has a
        // squared length of 4.5 and fails.
        HingeJoint j = t.hingeJoint;
        if (j != null)
        {
            Rigidbody rb = j.connectedBody;
            if (rb != null)
            {
                Vector3 diff = t.position - rb.position;
                return (diff.sqrMagnitude < 4f);
            }
        }

        return true;
    }

    IEnumerator DoFailSafeColliderRemovalCR(Transform t)
    {
        // With no collider, the checks pause for nothing and the coroutine finishes at once.
        _currentSection = FailSafeSection.none;
        Collider c = t.collider;
        if (c != null)
        {
            c.enabled = false;
            // The collider stays off until the part is back within range, so it can pass through
            // whatever was holding it. Checks resume at hands whichever section failed.
            while (!DoFailSafeCheck(t))
            {
                yield return new WaitForFixedUpdate();
            }

            c.enabled = true;
        }
        _currentSection = FailSafeSection.hands;
    }
	
	/// <summary>
	/// The motors of legs, feet, arms and hands are switched together; they are on only while
	/// slamming.
	/// </summary>
	void SetupJointMotors(bool useMotor)
	{		
		foreach(Transform t in _legs)
		{
			t.hingeJoint.useMotor = useMotor;
		}
		
		foreach(Transform t in _feet)
		{
			t.hingeJoint.useMotor = useMotor;
		}
		
		foreach(Transform t in _arms)
		{
			t.hingeJoint.useMotor = useMotor;
		}
		
		foreach(Transform t in _hands)
		{
			t.hingeJoint.useMotor = useMotor;
		}
	}
}
