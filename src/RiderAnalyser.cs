/*
 * While the bike is crashed, each physics step follows the z rotation of the rider's body collider
 * to count full flips and report the running count to the current run's stats. At game end it
 * checks whether the rider's bones form a pose that grants an achievement. Start fills the fields
 * that FixedUpdate reads and subscribes to the game end event, which OnDestroy removes.
 */
using UnityEngine;

public class RiderAnalyser : MonoBehaviour 
{
	private enum State
	{
		none,
		onGround,
		airborne
	}

	private State _state;
	private State _nextState;

	private RiderCollider _collider;

	public Transform[] _arms;
	public Transform[] _feet;
	public Transform[] _legs;
	
	public Transform _butt;
	public Transform _head;

	private BikeController _bike;
	private Transform _transform;
	
	/// <summary>
	/// Running total of full flips, passed to RecordMostRagdollFlip after each one.
	/// </summary>
	private int _numberOfFlipInAJumpCounter;
	/// <summary>
	/// Counts reference crossings since the direction last changed; two crossings make one full
	/// turn.
	/// </summary>
	private int _halfFlipCounter;
	private float _lastAngle;
	private float _startingFlipAngle;
	private float _lastDirection;
	private bool _onEnter;

	private void Start()
	{
		_bike = transform.parent.GetComponent<BikeController> ();
		// The last child RiderCollider not marked as the head becomes the body whose rotation is
		// tracked.
		foreach( RiderCollider r in GetComponentsInChildren<RiderCollider> () )
		{
			if( !r._isRidersHead )
				_collider = r;
		}
		if( _collider == null ) Debug.LogError ("RiderAnalyser - No Body collider found!");
		_transform = _collider.transform;
		_onEnter = true;
		GameEvents.GameEndedEvent += OnGameEnded;
	}
	
	private void OnDestroy()
	{
		GameEvents.GameEndedEvent -= OnGameEnded;
	}
	
	private void OnGameEnded( int distance, int stars, int bucks, 
		                      int starsSingleJump, int ragdollDistance, 
		                      int level, int totalStars, string bikeID )
	{
		if( IsLookingAtTheStar() )
		{
			AutoSingleton<AchievementsManager>.Instance.CompleteAchievement (AchievementType.meaningOfLife);
			Debug.Log("ACHIEVEMENT UNLOCK - Meaning of life!");
		}
	}

	public bool IsLookingAtTheStar()
	{
		// Raw 0–360 Euler z values are compared without wrapping; for example, a butt at 300 needs
		// the head within 265–305 and arm 1 within 10–50.
		if(	_head.localRotation.eulerAngles.z + 35 >= _butt.localRotation.eulerAngles.z &&
			_head.localRotation.eulerAngles.z - 5 <= _butt.localRotation.eulerAngles.z &&
			
			_arms[1].localRotation.eulerAngles.z + 290 >= _butt.localRotation.eulerAngles.z &&
			_arms[1].localRotation.eulerAngles.z + 250 <= _butt.localRotation.eulerAngles.z
			)
		{
			// Leg 0 is tested first, so if it lines up with the butt, its foot gap alone decides
			// the result.
			if(	_legs[0].localRotation.eulerAngles.z + 10 >= _butt.localRotation.eulerAngles.z &&
				_legs[0].localRotation.eulerAngles.z - 10 <= _butt.localRotation.eulerAngles.z 
				)
			{
				float difference = Mathf.Abs (_feet[1].localRotation.eulerAngles.z - _legs[1].localRotation.eulerAngles.z);
				return ( difference >= 70 && difference <= 130);
			}
			
			if(	_legs[1].localRotation.eulerAngles.z + 10 >= _butt.localRotation.eulerAngles.z &&
				_legs[1].localRotation.eulerAngles.z - 10 <= _butt.localRotation.eulerAngles.z 
				)
			{
				float difference = Mathf.Abs (_feet[0].localRotation.eulerAngles.z - _legs[0].localRotation.eulerAngles.z);
				return ( difference >= 190 && difference <= 260);
			}
		}
		
		return false;
	}

	private void FixedUpdate() 
	{
		if( _bike.IsCrashed() ) 
		{
			if( _onEnter ) 
			{
				_halfFlipCounter = 0;
				_lastDirection = 0.0f;
				_onEnter = false;
			}
			
			float currentAngle = _transform.eulerAngles.z;
			// DeltaAngle gives the shortest signed step and Mathf.Sign returns 1 for zero, so
			// direction is always ±1, and the 0 set on entry forces a restart.
			int direction = (int)Mathf.Sign( Mathf.DeltaAngle( _lastAngle, currentAngle ) );
			if( direction != _lastDirection ) 
			{ 
				//change direction
				_startingFlipAngle = currentAngle + 90.0f * direction;
				_halfFlipCounter = 0;
			} 
			else if( Mathf.DeltaAngle( _startingFlipAngle, currentAngle ) * Mathf.DeltaAngle( _startingFlipAngle, _lastAngle ) < 0.0f ) 
			{
				//every time truss crosses _startingFlipAngle, _halfFlipCounter is incremented by one
				_halfFlipCounter ++;
				
				//every two crossover = one complete flip, record it
				if (_halfFlipCounter%2 == 0)
				{
					_numberOfFlipInAJumpCounter++;
					AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMostRagdollFlip(_bike.Bike, _numberOfFlipInAJumpCounter);
				}
			}
			
			_lastAngle = currentAngle;
			_lastDirection = direction;
		}
	}
}
