/*
 * Handles collisions of one rider body part. Hard impacts play a throttled hit or hurt sound and
 * spawn ground chunks on the ground, and sliding forward sheds dust. It also tracks ground
 * contact. A head part feeds two achievements: a ground hit remembered until the next landing
 * stunt, and a bike wheel hit that counts only once enough time has passed after a crash. Start
 * creates the emitters and subscribes to the events that OnDestroy removes.
 */
using UnityEngine;
using System;

public class RiderCollider : MonoBehaviour {

	private const double HIT_ON_HEAD_ACHIEVEMENT_TIME_BUFFER = 1500.0;
	public bool _isRidersHead;
	public bool _playHurtSound = false;
	
	/// <summary>
	/// Set to 40 after a sound and lowered once per FixedUpdate, so sounds are at least 40 physics
	/// steps apart.
	/// </summary>
	private int _soundStaggerRate = 0;
	private bool _headHitGround;
	/// <summary>
	/// Before any crash, DateTime.Now minus MaxValue is negative, so the wheel hit check cannot
	/// pass.
	/// </summary>
	private DateTime _crashTime = DateTime.MaxValue; // no crash yet

	private Rigidbody _rigidbody;
	private float _timeLastEmit = 0.0f;

	ParticleEmitter _dustFX;
	ParticleEmitter _groundChunkFX;
	
	public bool IsTouchingGround
	{
		get;
		private set;
	}
	
	void Start () 
	{
		_headHitGround = false;
		_rigidbody = GetComponent<Rigidbody> ();
		_dustFX = SetupEmitter (AutoSingleton<LocationManager>.Instance.GetDustFXPrefab (), 0.5f);
		_groundChunkFX = SetupEmitter (AutoSingleton<LocationManager>.Instance.GetGroundChunkFXPrefab (), 0.5f);
		GameEvents.StuntEvent += OnStuntEvent;
		GameEvents.CrashEvent += OnCrashEvent;
	}
	
	void OnDestroy()
	{
		GameEvents.StuntEvent -= OnStuntEvent;
		GameEvents.CrashEvent -= OnCrashEvent;
	}
	
	/// <summary>
	/// Parents the spawned effect to this part and scales its particle size range, so 0.5 halves
	/// both bounds; the result is null if the instance is not a Transform.
	/// </summary>
	private ParticleEmitter SetupEmitter(Transform prefab, float sizeFactor)
	{
		Transform t = Instantiate (prefab, Vector3.zero, Quaternion.identity) as Transform;
		if (t != null)
		{
			t.parent = this.transform;
			ParticleEmitter pe = t.particleEmitter;
			pe.minSize *= sizeFactor;
			pe.maxSize *= sizeFactor;
			return pe;
		}
		return null;
	}
	
	private void PlayDustFX(float x, float y)
	{
		if (_dustFX != null && _rigidbody != null)
		{
			_dustFX.transform.position = new Vector3 (x, y, 10);
			Vector3 dustVelocity = _rigidbody.velocity;
			// Only horizontal speed is kept; for example, velocity (10,-3,0) becomes (8,1,0) and
			// then (7.2,0.9,0) after the 0.9 scale.
			dustVelocity.y = 0;
			dustVelocity += new Vector3 (-2, 1, 0);
			_dustFX.worldVelocity = dustVelocity * 0.9f;
			_dustFX.Emit ();
		}
	}
	
	private void PlayGroundChunkFX(float x, float y)
	{
		if (_groundChunkFX != null && _rigidbody != null)
		{
			_groundChunkFX.transform.position = new Vector3(x, y, -1);
			Vector3 vel = _rigidbody.velocity;
			vel.y = 0;
			vel = vel + new Vector3(-2, 4, 0);
			_groundChunkFX.worldVelocity = vel;
			_groundChunkFX.Emit ();
		}
	}

	void OnCollisionEnter(Collision c)
	{
		// Each new contact overwrites this, so touching any other collider reports false, and
		// OnCollisionExit clears it whichever collider left.
		IsTouchingGround = c.collider.CompareTag ("GroundCollider");
		
		float sqRelVel = c.relativeVelocity.sqrMagnitude;
		// The squared threshold of 15 means a speed of about 3.87; the volume is speed divided by
		// 10, so 5 gives 0.5 and 10 or more gives full volume.
		if (_soundStaggerRate <= 0 && sqRelVel >= 15)
		{
			float volume = Mathf.Clamp01 (Mathf.Sqrt (sqRelVel) / 10);


			if (!_playHurtSound)
			{
				PrefabSingleton<GameSoundManager>.Instance.PlayRagdollHitSound(volume);
			}
			else
			{
				PrefabSingleton<GameSoundManager>.Instance.PlayRagdollHurtSound(volume);
			}
			_soundStaggerRate = 40;
		}
		
		if (IsTouchingGround && sqRelVel >= 15)
		{
			ContactPoint[] cs = c.contacts;
			if (cs.Length > 0)
			{
				PlayGroundChunkFX(cs[0].point.x, cs[0].point.y);
			}
		}

		if( _isRidersHead )
		{
			if( !_headHitGround && IsTouchingGround )
			{
				_headHitGround = true;
			}
			
			if( c.collider.CompareTag("BikeWheelCollider") )
			{
				double timeSinceCrash = (DateTime.Now - _crashTime).TotalMilliseconds;
				if( timeSinceCrash >= HIT_ON_HEAD_ACHIEVEMENT_TIME_BUFFER )
				{
					AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.getHitOnTheHeadByTire);
					Debug.Log("ACHIEVEMENT UNLOCKED - Tire hit on the head!");
				}
			}
			
		}
	}

	void OnCollisionStay(Collision c)
	{
		ContactPoint[] cs = c.contacts;
		if (cs.Length > 0)
		{
			float now = Time.time;
			// Dust comes at most every 0.1 s, and only while moving right faster than 2.
			if (now - _timeLastEmit > 0.1f)
			{
				Vector3 vel = _rigidbody.velocity;
				if (vel.x > 2)
				{
					PlayDustFX(cs[0].point.x, cs[0].point.y);
					_timeLastEmit = now;
				}
			}
		}
	}
	
	void OnCollisionExit()
	{
		IsTouchingGround = false;
	}
	
	void FixedUpdate()
	{
		if (_soundStaggerRate > 0) _soundStaggerRate--;
	}
	
	private void OnStuntEvent(Stunt stunt)
	{
		// A head-to-ground hit since the previous landing grants the achievement; each landing
		// then clears the flag.
		if( stunt.IsLanding )
		{
			if( _headHitGround )
			{
				AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.hitHeadOnGround);
			}
			_headHitGround = false;
		}
	}
	
	void OnCrashEvent()
	{
		_crashTime = DateTime.Now;
	}
}
