/*
 * Collects the stunt events reported during a run. When a landing closes a chain of at least one
 * other stunt, it tallies stars, records stats and achievements and hands the chain to the bike's
 * boost. Stars are shown by recycling a pool of star collectibles created once in Awake, so none
 * are made while playing. Start must run before any stunt arrives, since the landing path uses the
 * bike and boost it looks up, and after a crash every later stunt is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BikeStunt : MonoBehaviour {
	
	BikeController 					_bike;
	BikeBoost 						_boost;
	Queue<Stunt>					_stunts;
	
	Queue<CollectibleItem>			_instances;
	
	bool							_crashed;
	bool							_lastLandingActivatedMegaboost;
	int 							_numberOfConsecutiveLanding;
	StuntID 						_consecutiveLandingType;
	
	float							_stuntDecay;
	float							_stuntMaxDecay;
	int								_maxItems;

	void Awake()
	{
		_crashed = false;
		_lastLandingActivatedMegaboost = false;
		_stunts = new Queue<Stunt>();
		_numberOfConsecutiveLanding = 0;
		_consecutiveLandingType = StuntID.invalid;
		
		KeyValuesDatabase db = Database.KeyValuesDB;
		_stuntDecay 	= db.Get<float>(STUNTS.DECAY, 0.1f);
		_stuntMaxDecay 	= db.Get<float>(STUNTS.MAX_DECAY, 0.6f);
		_maxItems 		= db.Get<int>(STUNTS.MAX_ITEMS, 50);
		
		// The pool holds exactly _maxItems stars and GrantStarsForStunts never asks for more, so
		// each dequeued star is re-enqueued at the back and reused in turn.
		_instances = new Queue<CollectibleItem>(_maxItems);
		
		GameObject prefab = AutoSingleton<CollectibleManager>.Instance.GetCollectible(CollectibleType.pinataStar).Prefab;
		
		for(int i=0;i<_maxItems;++i)
		{
			CollectibleItem item = (Instantiate(prefab, GameSettings.OutOfWorldVector, Quaternion.identity) as GameObject).GetComponent<CollectibleItem>();
			_instances.Enqueue(item);
		}
	}	

	// Use this for initialization
	void Start () 
	{
		_bike = GetComponent<BikeController>();
		_boost = _bike.BikeBoost;
		_boost.OnLandingMegaboostState += OnLandingMegaboostState;
		
		GameEvents.CrashEvent += OnCrash;
		GameEvents.StuntEvent += OnStuntEvent;
	
	}

	void OnStuntEvent (Stunt stunt)
	{
		if(!_crashed)
		{

			// detecting stunts for both wheelie and aerial stunts
			_stunts.Enqueue(stunt);
		
			if(stunt.IsLanding)
			{							
				// A landing with nothing queued before it earns nothing: the landing streak is
				// left as it is, but the queue is still cleared below.
				if(_stunts.Count > 1)
				{

				// The streak counts landings of the same StuntID in a row, so landing types A, A,
				// B give counts 1, 2, 1.
				if(_consecutiveLandingType != stunt.StuntID)
				{
				_numberOfConsecutiveLanding = 0;
				}
				_consecutiveLandingType = stunt.StuntID;

				++_numberOfConsecutiveLanding;

				AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordNumberOfStunts(_bike.Bike, _stunts.Count);
				AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordMostStunt(_bike.Bike, _stunts.Count);

				AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordConsecutiveLanding(_bike.Bike, _numberOfConsecutiveLanding, stunt);
				AutoSingleton<AchievementsManager>.Instance.OnConsecutiveLanding(_numberOfConsecutiveLanding, stunt.StuntID);


				GrantStarsForStunts();
		
				// finalize boosting
				_boost.OnLandStunt(_stunts, stunt);
				}
				// clear the list
				_stunts.Clear();
				}

		}
	}
	
	public void OnCrash()
	{
		_crashed = true;
	}

	void OnDisable()
	{
		GameEvents.CrashEvent -= OnCrash;
		GameEvents.StuntEvent -= OnStuntEvent;
	}
	

	void OnLandingMegaboostState (bool currentLandingActivateMegaboost)
	{
		if (currentLandingActivateMegaboost && _lastLandingActivatedMegaboost)
		{
		}
		_lastLandingActivatedMegaboost = currentLandingActivateMegaboost;
	}

	void GrantStarsForStunts()
	{
		Dictionary<StuntID, float> stuntWeights = new Dictionary<StuntID, float>();
		float stars = 0;
		float multiplier = 0;
		foreach(Stunt stunt in _stunts)
		{
			if(stunt.IsLanding)
			{
				// Landing stars act as the multiplier: trick stars of 3 with landing stars of 2
				// give Min(_maxItems, Floor(6)) = 6 stars, and a landing worth 0 gives none.
				multiplier += stunt.Stars;
			}
			else
			{
				if(!stuntWeights.ContainsKey(stunt.StuntID))
				{
					stuntWeights[stunt.StuntID] = 1f;
				}
				
				stars += stunt.Stars * stuntWeights[stunt.StuntID];
				
				// Repeats of one StuntID count less: with the defaults 0.1 and 0.6 the weight runs
				// roughly 1, 0.9, 0.8, 0.7, 0.6, then stops falling once it is under 0.6.
				if(stuntWeights[stunt.StuntID] >= _stuntMaxDecay)
				{
					stuntWeights[stunt.StuntID] -= _stuntDecay;
				}
			}
		}
		
		int items = System.Math.Min(_maxItems, Mathf.FloorToInt(stars * multiplier));
		
		AutoSingleton<AchievementsManager>.Instance.CheckSingleJumpStarsAchievements(items);
		
		for(int i=0;i<items;++i)
		{
			Vector3 velocity = new Vector3(UnityEngine.Random.Range(-30f,30f), UnityEngine.Random.Range(-30f,30f), 0f);
			CollectibleItem item = _instances.Dequeue();
			item.Reset();
			// Each star starts one physics step along its random velocity from the bike, and the
			// bike's horizontal speed is added so the burst travels with it.
			item.transform.position = _bike.Position + velocity * Time.fixedDeltaTime;
			Vector3 v = velocity;
			v.x += _bike.Velocity.x;
			Rigidbody rb = item.Rigidbody;
			if(rb != null)
			{
				rb.useGravity = true;
				rb.velocity = v;
				rb.WakeUp();
			}
			item.Activate();
			item.Collide(_bike, null);
			_instances.Enqueue(item);
		}
		
		
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordStarsMadeByBikeSingleJump(_bike.Bike, Mathf.RoundToInt(items));
	}

}
