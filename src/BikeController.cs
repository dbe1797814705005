/*
 * Drives a physics bike each fixed step: wheels accelerate while there is gas or boost and brake
 * otherwise, tilt input spins the body, slam input pushes it while airborne, and speed and spin
 * are clamped to the configured limits. Setup has to be called first, because it adds the sibling
 * components, fills the wheel array, configures the rigidbody and colliders, subscribes to the
 * game setup events and attaches a rider. Crash is reached from an overturned body contact or from
 * rolling backwards with no gas while not boosting. It runs only once. While the setup flag is on,
 * the speed cap is lowered and leaning is limited.
 */
using UnityEngine;
using System.Collections;

public class BikeController : MonoBehaviour
{
	public Bike Bike { get; private set; }
	public BikeBoost BikeBoost { get; private set; }
	public BikeGas BikeGas { get; private set; }
	public bool Slamming { get; private set; }
	public RiderController RiderController { get; private set; }
	public RiderAnalyser RiderAnalyser { get; private set; }
	public Vector3 RiderForceOnExplosion { get; set; }
	public bool IsInSetup { get { return _inSetup; } }
	/// <summary>
	/// Returns the BikeInputController already on this object, adding one the first time if none
	/// exists, and caches it.
	/// </summary>
	public InputController Input
	{ 
		get 
		{
			if (_bikeInputController == null)
			{
				_bikeInputController = GetComponent<BikeInputController>();
				if (_bikeInputController == null)
				{
					_bikeInputController = gameObject.AddComponent<BikeInputController>();
				}
			}
			return _bikeInputController; 
		} 
	}

	public GameObject _frontWheel;
	public Transform[] _extraWheels;
	public GameObject _backWheel;

	public Transform[] _visuals;
	public Transform[] _colliders;

    /// <summary>
    /// Built once from Bike on first read and cached; read before Setup assigns Bike, it would be
    /// built from a null Bike and keep that result.
    /// </summary>
    public BikeSettings Settings
    {
        get
        {
            if (_settings == null)
            {
                _settings = BikeSettings.Create(Bike);
            }

            return _settings;
        }
    }

	protected Transform _transform;

	private Rigidbody _rigidbody;
	private BikeWheel[] _bikeWheels;
	private bool _crashed;
	private bool _inSetup;
	private bool _hillClimb;

	private ParticleSystem _slammingFX;
	private BikeInputController _bikeInputController;
    private SphereCollider _magnetCollider;
    private BikeSettings _settings;

    /// <summary>
    /// Bike is assigned before Settings is first read below and before SetupRider reads
    /// Bike.BikeConfig, so this order matters.
    /// </summary>
    public void Setup(Bike bike)
	{
		gameObject.AddComponent<BikeCrashBehaviour>();

		Bike = bike;

        this.RiderForceOnExplosion = new Vector3(1500, 4500, 0f);

        // Wheels set up
        _bikeWheels = new BikeWheel[2 + _extraWheels.Length];

        // Index 1 is the back wheel and index 0 the front; the loop below makes only index 1
        // driven and every other wheel free-wheeling.
        _bikeWheels[1] = _backWheel.AddComponent<BikeWheel>();

        _bikeWheels[0] = _frontWheel.AddComponent<BikeWheel>();

		for (int i = 0; i < _extraWheels.Length; i++)
		{
			// Extra wheels are fetched rather than added, so each must already carry a BikeWheel;
			// they occupy indices 2 and up.
			_bikeWheels[i + 2] = _extraWheels[i].GetComponent<BikeWheel>();
		}

		for(int i = 0; i < _bikeWheels.Length; i++)
		{
			_bikeWheels[i].SetFreeWheeling(i != 1);
			_bikeWheels[i].Setup(this);
		}

		// Body set up
		_transform = transform;
		_rigidbody = rigidbody;

		int bikeLayerId = LayerMask.NameToLayer("Bike");

		BikeBoost = gameObject.AddComponent<BikeBoost>();
		BikeGas = gameObject.AddComponent<BikeGas>();

		gameObject.AddComponent<BikeAnalyzer>();
		gameObject.AddComponent<BikeStunt>();
		gameObject.AddComponent<BikeEngineSound>();

		gameObject.layer = bikeLayerId;

		foreach (Transform collider in _colliders)
		{
			// Each body collider gets the shared bumper material, a tag and the Bike layer so it
			// matches the body object.
			collider.collider.material = BikePhysics.Instance.Bumper;
			collider.tag = "BikeBumperCollider";
			collider.gameObject.layer = bikeLayerId;
		}

		_rigidbody.mass = Settings._mass;
		_rigidbody.angularDrag = Settings._angularDrag;

		// Interpolation is only turned on for a body the physics engine actually moves.
		if (_rigidbody.isKinematic)
		{
			_rigidbody.interpolation = RigidbodyInterpolation.None;
		}
		else
		{
			_rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
		_rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		_rigidbody.centerOfMass = Vector3.zero;

		_slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_transform);
		PrefabSingleton<GameSpecialFXManager>.Instance.AddBikeShadow(this);
		AutoSingleton<ExplosionManager>.Instance.Create();

        // A trigger sphere whose radius is the magnet reach, tagged so other objects can recognise
        // it.
        _magnetCollider = gameObject.AddComponent<SphereCollider>();
        _magnetCollider.isTrigger = true;
        _magnetCollider.tag = "BikeMagnetCollider";
        _magnetCollider.radius = Settings._magnetReach;

		Input.InputEnabled = true;

		// These are removed again in OnDisable.
		GameEvents.GameSetupStartedEvent += OnGameSetupStarted;
		GameEvents.GameSetupEndedEvent += OnGameSetupEnded;

        SetupRider();
    }

    /// <summary>
    /// Looks for a rider under the bike first, then hands it the bike, the current skins and the
    /// head angle limits from the bike config.
    /// </summary>
    private void SetupRider()
    {
        this.RiderController = GetComponentInChildren<RiderController>();

        // A rider already under the bike is reused; otherwise a new rider is created.
        if (this.RiderController == null)
        {
            // Create Rider
            GameObject RiderGO = Instantiate(Resources.Load("Basic/GameRider") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            RiderGO.name = "Rider";

            RiderGO.transform.parent = this.transform;
            RiderGO.transform.localPosition = Vector3.zero;

            this.RiderController = RiderGO.GetComponent<RiderController>();
        }

        if (this.RiderController != null)
        {
            this.RiderAnalyser = this.RiderController.GetComponent<RiderAnalyser>();
            this.RiderController.Setup(this, AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(),
                Bike.BikeConfig.HeadMinAngle, Bike.BikeConfig.HeadMaxAngle, Bike.BikeConfig.HeadTargetAngle);
        }
    }

	/// <summary>
	/// Checks every wheel, extra wheels included; an empty wheel array would give true.
	/// </summary>
	public bool AllWheelsOnGround()
	{
		foreach(BikeWheel w in _bikeWheels)
		{
			if (!w.IsOnGround())
				return false;
		}
		return true;
	}

	/// <summary>
	/// True as soon as any single wheel reports ground contact.
	/// </summary>
	public bool IsTouchingGround()
	{
		foreach(BikeWheel w in _bikeWheels)
		{
			if (w.IsOnGround())
            {
				return true;
            }
		}
		return false;
	}

	/// <summary>
	/// Gives 1 - r², where r is forward speed divided by a cap and limited by InverseLerp to 0..1.
	/// Example: max speed 20, speed 10, no boost gives r 0.5 and a result of 0.75. Negative speed
	/// gives 1. During setup the cap is 8 × max / max = 8, and this check overrides mega boost. At
	/// 8 or more, the result is 0.
	/// </summary>
	public float ResistanceFactor()
	{
		float f = 1.0f;
		if (BikeBoost.IsMegaBoosting())
		{
			f = Settings._megaBoostFactor;
		}
		if (_inSetup)
		{
			f = 8.0f / Settings._maxSpeed;
		}
		float factor = Mathf.InverseLerp(0.0f, Settings._maxSpeed * f, this.Velocity.x);
		return 1.0f - factor * factor;
	}

	private void OnGameSetupStarted()
	{
		_inSetup = true;
		if (!_rigidbody.isKinematic)
		{
			// The 8 units along x match the cap that ResistanceFactor uses during setup.
			_rigidbody.velocity = new Vector3(8.0f, 0.0f, 0.0f);
		}
	}

	private void OnGameSetupEnded()
	{
		_inSetup = false;
		Input.HasTiltedRight = false;
	}

	/// <summary>
	/// Returns the BikeWheel on t, or null when it has none.
	/// </summary>
	private BikeWheel SetupWheel(Transform t)
	{
		BikeWheel wheel = t.GetComponent<BikeWheel>();

		return wheel;
	}

	private void FixedUpdate()
	{
		if (!_crashed && !_rigidbody.isKinematic)
		{
			foreach(BikeWheel w in _bikeWheels)
			{
				// Gas or boost is checked per wheel, and the back wheel is the only one that is
				// not free-wheeling.
				if (HasGas() || IsBoosting())
				{
					w.Accelerate();
				}
				else
				{
					w.Brake();
				}
			}

			float newTilt = Input.Tilt;
			if (_inSetup)
			{
				// DeltaAngle maps the z rotation into -180..180, so lean has a sign.
				float lean = Mathf.DeltaAngle(0.0f, _rigidbody.rotation.eulerAngles.z);
				// During setup, once lean reaches 30°, tilt toward the same side is dropped and
				// spin is damped. The multiplier runs from 0.9 at 30° to 0.6 at 50° and beyond.
				// Example: 40° gives InverseLerp 0.5 and a multiplier of 0.75.
				if (Mathf.Abs(lean) >= 30.0f && lean * newTilt >= 0.0f)
				{
					newTilt = 0.0f;
					_rigidbody.angularVelocity *= Mathf.Lerp(0.9f, 0.6f, Mathf.InverseLerp(30.0f, 50.0f, Mathf.Abs(lean)));
				}
			}

			if (newTilt != 0)
			{
				float spin = _rigidbody.angularVelocity.z;
				float boost = 1.0f;
				// Tilt against the current spin direction is multiplied by _tiltOppositeBoost.
				if (newTilt * spin < 0)
				{
					boost = Settings._tiltOppositeBoost;
				}
				// The tilt change is scaled by deltaTime, which inside FixedUpdate is the fixed
				// step.
				_rigidbody.angularVelocity += new Vector3(0.0f, 0.0f, Settings._tiltVelocity * newTilt * boost * Time.deltaTime);
			}

			// Slam you bike
			if (Input.Slam && !IsTouchingGround())
			{
				// Event, sound and effect fire only when slamming starts, not on every step it is
				// held.
				if (!Slamming)
				{
					Slamming = true;
					GameEvents.OnSlammingStateChanged(Slamming);
					PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();

					if (_slammingFX != null)
					{
						_slammingFX.Play();
					}
				}
								
				if (_slammingFX != null)
				{
					_slammingFX.transform.rotation = Quaternion.identity; //Set particle FX to world space 
				}

				// Adds _slamForce straight to vertical velocity on every step while it is held,
				// unscaled by mass or time.
				_rigidbody.velocity += new Vector3(0, Settings._slamForce, 0);
			}
			else
			{
				// Releasing slam or touching ground ends the slam, and the matching event, sound
				// stop and effect stop fire once.
				if (Slamming)
				{
					Slamming = false;
					GameEvents.OnSlammingStateChanged(Slamming);
					PrefabSingleton<GameSoundManager>.Instance.StopSlamming();

					if (_slammingFX != null)
					{
						_slammingFX.Stop();
					}	
				}
			}
		}
		// This runs every step, but ClampVelocity does nothing when crashed or kinematic.
		ClampVelocity();

			
		// Check acceleration	
		if (BikeBoost.IsBoosting() && !_rigidbody.isKinematic)
		{
			// Acceleration times mass makes the boost independent of mass. Resistance drops the
			// force to zero as forward speed nears the cap.
			float boostFactor = BikeBoost.IsMegaBoosting() ? Settings._megaBoostFactor : 1.0f;
	
			// Acceleration
			_rigidbody.AddForce(Settings._boostAcceleration * boostFactor * Settings._mass * ResistanceFactor(), 0, 0);
		}
		else
		{
			// Check if it's crashing
			Vector3 vel = Velocity;
			// Rolling backwards with no gas and no boost counts as a crash.
			if (vel.x < 0)
			{
				if (!HasGas())
				{
					Crash();
				}
			}
		}

		// A stall (forward speed at most 1 with gas and all wheels down) starts one climb
		// coroutine, and _hillClimb blocks a second one while it runs.
		if (Velocity.x <= 1 && HasGas() && AllWheelsOnGround() && !_hillClimb) // Is it a hill into the wall?	
		{
			StartCoroutine(HillClimbCR());
		}
	}

	/// <summary>
	/// Push runs from 10 at speed 0 to 100 at speed 10, and Lerp clamps it, so negative speed still
	/// gives 10. Example: speed 5 gives 55. The push goes along the bike's own x axis each physics
	/// step and stops above speed 10 or when no wheel touches ground.
	/// </summary>
	IEnumerator HillClimbCR()
	{
		_hillClimb = true;
		while(Velocity.x <= 10.0f && IsTouchingGround())
		{
			float push = Mathf.Lerp(10.0f, 100.0f, Velocity.x / 10.0f);
            _rigidbody.AddRelativeForce(push * Settings._mass * ResistanceFactor(), 0, 0);
            yield return new WaitForFixedUpdate();
		}
		_hillClimb = false;
	}

	/// <summary>
	/// Only x velocity is clamped to ±max speed. Angular velocity is rebuilt from z alone, so x and
	/// y spin are zeroed on every call.
	/// </summary>
	private void ClampVelocity()
	{
		if (!_crashed && !_rigidbody.isKinematic)
		{
			Vector3 velocity = _rigidbody.velocity;

			float maxVelocity = Settings._maxSpeed;
			velocity.x = Mathf.Clamp(velocity.x, -maxVelocity, maxVelocity);

			_rigidbody.velocity = velocity;

			float angular = _rigidbody.angularVelocity.z;
			float maxAngular = Settings._tiltVelocityLimit;

			angular = Mathf.Clamp(angular, -maxAngular, maxAngular);

			_rigidbody.angularVelocity = new Vector3(0, 0, angular);
		}
	}

	void OnCollisionEnter(Collision c)
	{
		HandleCollision(c);
	}

	void OnCollisionStay(Collision c)
	{
		HandleCollision(c);
	}

	/// <summary>
	/// Contacts involving a WheelCollider on either side are skipped. The first other contact plays
	/// sparks, crashes if its normal has a negative dot with the bike's up, and ends the loop, so
	/// each call handles at most one contact.
	/// </summary>
	void HandleCollision(Collision c)
	{
		foreach(ContactPoint p in c.contacts)
		{
			if (p.thisCollider.GetType() != typeof(WheelCollider) && p.otherCollider.GetType() != typeof(WheelCollider))
			{
				PrefabSingleton<GameSpecialFXManager>.Instance.PlaySparksFX(p.point, c.relativeVelocity);

				float factor = Vector3.Dot(p.normal, (_transform.rotation * Vector3.up));
				if (factor < 0.0f)
				{
					Crash();
				}
				return;
			}
		}
	}

    /// <summary>
    /// Uses only the first visual's renderer, so _visuals must not be empty.
    /// </summary>
    public Bounds GetVisualBounds()
    {
        return _visuals[0].renderer.bounds;
    }

	public bool IsBoosting()
	{
		return BikeBoost.IsBoosting();
	}

	public bool HasGas()
	{
		return BikeGas.HasGas();
	}

	/// <summary>
	/// Guarded by _crashed, so repeated calls from collisions or FixedUpdate do nothing.
	/// </summary>
	public void Crash()
	{
		if (!_crashed)
		{
			_crashed = true;

			foreach (Transform t in _visuals)
			{
				t.renderer.enabled = false;
			}

			foreach (Transform t in _colliders)
			{
				t.collider.enabled = false;
			}


			// The camera target is set for each wheel in turn, so the last wheel in the array ends
			// up as the target.
			foreach(BikeWheel w in _bikeWheels)
			{
				w.OnCrash();

				 // Setup Camera
				PrefabSingleton<CameraGame>.Instance.SetTarget(w.transform);
			}

			gameObject.GetComponent<BikeCrashBehaviour>().OnCrash();

			AutoSingleton<ExplosionManager>.Instance.Explode(Position, true, true, false);

			if (this.RiderController != null)
			{
				this.RiderController.OnCrash();
			}

            // Stopping and removing the body from collisions leaves it inert while the wheels and
            // rider take over.
            this.rigidbody.velocity = Vector3.zero;
            this.rigidbody.detectCollisions = false;

            GameEvents.OnCrash();
        }
	}

	public Vector3 Position
	{
		get
		{
			return _transform.position;
		}
	}

	public Vector3 Velocity
	{
		get
		{
			return _rigidbody.velocity;
		}
	}

	public Rigidbody Rigidbody
	{
		get
		{
			return _rigidbody;
		}
	}

	public Vector3 Down
	{
		get
		{
			// The bike's local down direction, expressed in world space.
			return _transform.rotation * Vector3.down;
		}
	}

	public bool IsCrashed()
	{
		return _crashed;
	}

	/// <summary>
	/// Subscription happens only in Setup, so re-enabling the component does not subscribe again.
	/// </summary>
	void OnDisable()
	{
		GameEvents.GameSetupStartedEvent -= OnGameSetupStarted;
		GameEvents.GameSetupEndedEvent -= OnGameSetupEnded;
	}
}
