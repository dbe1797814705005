/*
 * Drives and animates one bike wheel: a hidden WheelCollider does the physics while the visible
 * mesh, hung under an Anchor and Pivot object, follows it each frame. The bike must call Setup
 * before FixedUpdate and LateUpdate do any work; Setup measures the radius, builds the hierarchy
 * and creates the collider and effects. Accelerate and Brake only set targets that FixedUpdate
 * eases toward, LateUpdate places and spins the mesh and plays effects, and OnCrash turns the
 * wheel into a loose rigid body.
 */
using UnityEngine;
using System.Collections.Generic;

public class BikeWheel : MonoBehaviour {

	WheelCollider 		_wheelCollider;
		
	float				_radius;
	float				_invCircumference;

	Transform			_pivotTransform;
	BikeController		_bike;
	
	float				_timeLastEmit;
	
	bool				_hitLastFrame;
	bool				_crashed;

	bool				_freeWheeling;
	
	ParticleEmitter		_dustFX;
	ParticleEmitter		_groundChunkFX;
		
	EmitterController	_skidEM;
	
	TrailRenderer		_trailFX;

	float			_targetTorque;
	float			_targetBrake;

	public void SetFreeWheeling(bool freeWheeling)
	{
		_freeWheeling = freeWheeling;
	}

	void SetupWheel()
	{
		// The collider lives on its own object beside the mesh, turned 90 degrees about Y and
		// raised by the suspension travel so that, at full extension, the wheel sits where the
		// mesh was placed.
		GameObject parent = new GameObject(name + " Collider");
		parent.layer = LayerMask.NameToLayer("Bike");
		parent.transform.parent = transform.parent;
		parent.transform.localPosition = transform.localPosition;
		parent.transform.localRotation = transform.localRotation;		
		parent.transform.Rotate(new Vector3(0f, 90f, 0f));
		
		
		WheelCollider wheelCollider = parent.AddComponent<WheelCollider>();
		wheelCollider.tag = "BikeWheelCollider";
		wheelCollider.suspensionDistance = _bike.Settings._suspensionDistance;
		parent.transform.position += new Vector3(0f, _bike.Settings._suspensionDistance, 0f);

		JointSpring spring = wheelCollider.suspensionSpring;
		spring.spring = _bike.Settings._suspensionSpring;
		spring.damper = _bike.Settings._suspensionDamper;
		wheelCollider.suspensionSpring = spring;
		wheelCollider.radius = GetRadius();
		_wheelCollider = wheelCollider;
	}

	public void Setup(BikeController bike)
	{
		_bike = bike;
		
		Quaternion saved = transform.rotation;
		
		// The rotation is zeroed so the renderer bounds give an unrotated half-width for the
		// radius, and the saved rotation goes onto the Anchor instead.
		transform.rotation = Quaternion.identity;

		_radius = renderer.bounds.extents.x;

		Transform parent = new GameObject(name + " Anchor").transform;
		
		
		parent.position = transform.position;
		parent.rotation = saved;
		parent.parent = transform.parent;
		
		_pivotTransform = new GameObject(name + " Pivot").transform;
		_pivotTransform.position = parent.position;
		_pivotTransform.parent = parent;
		

		
		// Children are copied to a list first because reparenting while iterating the transform
		// would change the collection being walked.
		List<Transform> removal = new List<Transform>();
		foreach(Transform t in transform)
		{				
			removal.Add(t);
		}
		foreach(Transform t in removal)
		{
			t.parent = _pivotTransform;
		}

		_crashed = false;

		float circumference = 2f * Mathf.PI * _radius;
		
		// Torque is divided by circumference so larger wheels get less of it: a radius of 0.5
		// gives a circumference of about 3.14 and an inverse of about 0.32.
		_invCircumference = 1f / circumference;

		SetupWheel();		

		transform.parent = _pivotTransform;

		_dustFX 		= SetupEmitter(AutoSingleton<LocationManager>.Instance.GetDustFXPrefab(), -0.75f, 2.5f);
		_groundChunkFX 	= SetupEmitter(AutoSingleton<LocationManager>.Instance.GetGroundChunkFXPrefab(), 0f, -1f);
		_skidEM 		= AutoSingleton<LocationManager>.Instance.GetSkidEmitterController();

		if(_skidEM != null)
		{
			_skidEM.Reset();
		}
		
		
		_trailFX = SetupTrail(PrefabSingleton<GameSpecialFXManager>.Instance._boostTrailPrefab);
	}
	
	ParticleEmitter SetupEmitter(Transform prefab, float offsetX, float offsetZ)
	{
		Transform t = Instantiate(prefab, Vector3.zero, Quaternion.identity) as Transform;
		if(t != null)
		{
			t.parent = _pivotTransform;
			// An offset of -_radius puts the emitter at the bottom of the wheel, where it meets
			// the ground; this needs _radius and _pivotTransform set first.
			t.localPosition = new Vector3(offsetX, -_radius, offsetZ);

			return t.particleEmitter;			
		}

		return null;
	}
	
	TrailRenderer SetupTrail(Transform prefab)
	{
		Transform t = Instantiate(prefab, Vector3.zero, Quaternion.identity) as Transform;
		if(t != null)
		{		
			t.parent = _pivotTransform;		
			t.localPosition = new Vector3(0f, 0f, 1f);
			return t.GetComponent<TrailRenderer>();
		}
		
		return null;
	}
	
	void PlayDustFX()
	{
		if(_dustFX != null)
		{
			Vector3 velocity = _bike.Velocity;
			velocity.y = 0f;
			velocity += new Vector3(-2f, 1f, 0f);
			_dustFX.worldVelocity = velocity * 0.9f;
			_dustFX.Emit();
		}
	}
	
	void PlayGroundChunkFX()
	{		
		if(_groundChunkFX != null)
		{
			Vector3 velocity = _bike.Velocity;
			velocity.y = 0f;
			velocity += new Vector3(-2f, 4f, 0f);
			_groundChunkFX.worldVelocity = velocity;
			_groundChunkFX.Emit();
		}
	}

	void PlaySkidFX(Vector3 position, float slip)
	{
		if(_skidEM != null && slip < -0.1f && !AutoSingleton<PauseManager>.Instance.IsPaused())
		{
			_skidEM.EmitWithVelocity(position, new Vector3(slip * 50f, Random.Range(-1f, 5f), 0f));
		}
	}
	
	public void Accelerate()
	{
		_targetTorque = _bike.Settings._motorTorque * _invCircumference * _bike.ResistanceFactor();
		_targetBrake = 0f;
	}

	public void Brake()
	{
		_targetTorque = 0f;
		_targetBrake = _bike.Settings._brakeTorque * _invCircumference;
	}

	public float GetRadius()
	{
		return _radius;
	}

	public bool IsOnGround()
	{
		return _wheelCollider.isGrounded;
	}

	void FixedUpdate()
	{
		if(!_crashed && _bike != null)
		{
			//Adjust suspensionDistance to compensate for taller wheels when moving quickly
			Vector3 vel = _bike.Velocity;
			// Falling fast lets the suspension reach further: at speed 30 straight down the limit
			// is 0.99, and the configured travel stays the floor, so it never shrinks.
			float maxDeltaSuspensionDistance = vel.magnitude * 0.033f;
			float downwardness = Mathf.Max(0, Vector3.Dot(_bike.Velocity.normalized, _bike.Down)); //[0 - 1] Downness
			float originalSuspensionDistance = _bike.Settings._suspensionDistance;
			float adjustedSuspensionDistance = Mathf.Max(originalSuspensionDistance, downwardness*maxDeltaSuspensionDistance);
			_wheelCollider.suspensionDistance = adjustedSuspensionDistance;

			//Adjust the suspension's damping using the ratio  originalSuspensionDistance/adjustedSuspensionDistance
			float dampingMultiplier = originalSuspensionDistance/adjustedSuspensionDistance;
			float originalDamper = _bike.Settings._suspensionDamper;
			JointSpring spring = _wheelCollider.suspensionSpring;
			// Damping falls in proportion to the longer travel and never exceeds the configured
			// value: travel 0.3 stretched to 0.99 keeps about 30 percent of the damper.
			spring.damper = originalDamper*dampingMultiplier;
			_wheelCollider.suspensionSpring = spring;

			if(_freeWheeling)
			{
				_wheelCollider.motorTorque = 0f;
				_wheelCollider.brakeTorque = 0f;
			}
			else
			{
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so each step closes 3
				// times that fraction of the gap, about 6 percent at a 0.02 step.
				_wheelCollider.motorTorque = Mathf.Lerp(_wheelCollider.motorTorque, _targetTorque, 3f * Time.deltaTime);
				_wheelCollider.brakeTorque = Mathf.Lerp(_wheelCollider.brakeTorque, _targetBrake, 3f * Time.deltaTime);
			}
		}
		else
		{
			_wheelCollider.motorTorque = 0f;
			_wheelCollider.brakeTorque = 0f;
		}
	}

	void LateUpdate()
	{
		if(_wheelCollider != null && !_crashed)
		{
			WheelHit wheelHit;				
			bool hitGround = _wheelCollider.GetGroundHit(out wheelHit);		
			
			if(hitGround)
			{
				float previousHeight = _pivotTransform.localPosition.y;
				Vector3 pivotPosition = _pivotTransform.position;
				Vector3 contactPoint = wheelHit.point;
				
				// The pivot goes one radius above the contact point so the mesh rests on the
				// ground, then its local height is smoothed from last frame and kept no lower than
				// the full suspension travel.
				_pivotTransform.position = new Vector3(contactPoint.x, contactPoint.y + _radius, pivotPosition.z);
				
				Vector3 lastPosition = _pivotTransform.localPosition;
				lastPosition.x = 0f;
				lastPosition.y = Mathf.Lerp(previousHeight, Mathf.Max(lastPosition.y, -_bike.Settings._suspensionDistance), 20f * Time.deltaTime);
				_pivotTransform.localPosition = lastPosition;
				
				float time = Time.time;
				if(time - _timeLastEmit > 0.1f)
				{			
					Vector3 velocity = _bike.Velocity;
					if(velocity.x > 2f)
					{
						PlayDustFX();
						_timeLastEmit = time;
					}
				}
				
				// Ground chunks burst only on the first grounded frame after being airborne, that
				// is, on landing.
				if(!_hitLastFrame)
				{
					PlayGroundChunkFX();
				}
				
				PlaySkidFX(contactPoint, wheelHit.forwardSlip);
			}
			else
			{
				// In the air the mesh eases down to hang at full suspension travel.
				_pivotTransform.localPosition = Vector3.Lerp(_pivotTransform.localPosition, new Vector3(_pivotTransform.localPosition.x, -_bike.Settings._suspensionDistance, 0f), 3f * Time.deltaTime);
			}
			
			float angle = transform.rotation.eulerAngles.z;		
			// One revolution per minute is 6 degrees per second, so rpm times 6 times deltaTime is
			// this frame's turn; subtracting spins the wheel clockwise about Z for positive rpm.
			angle -= _wheelCollider.rpm * Time.deltaTime * 6f;
			transform.rotation = Quaternion.Euler(0f, 0f, angle);
			
			_hitLastFrame = hitGround;
		}

		if(_trailFX != null)
		{
			if(_bike.IsBoosting())
			{
				_trailFX.time = Mathf.Lerp(_trailFX.time, 0.2f, 5f * Time.deltaTime);
			}
			else
			{
				_trailFX.time = Mathf.Lerp(_trailFX.time, 0f, 10f * Time.deltaTime);
			}
		}
	}
	
	public void OnCrash()
	{
		if(!_crashed)
		{
			// The guard keeps a second call from adding another Rigidbody and collider.
			_crashed = true;
			transform.parent = null;
			gameObject.AddComponent<Rigidbody>();
			// The constraints keep the loose wheel in the XY play plane, spinning only about Z.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			// The sphere radius is divided by the X scale because collider radii are in local
			// units.
			gameObject.AddComponent<SphereCollider>().radius = _radius / transform.localScale.x;
			gameObject.GetComponent<SphereCollider>().tag = "BikeWheelCollider";
			collider.material = AutoSingleton<BikePhysics>.Instance.Tire;
			rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(5f, 10f), 0f);	
		}
	}
}
