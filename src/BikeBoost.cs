/*
 * Tracks timed boost on the bike. Each landed combo adds seconds and charge, FixedUpdate drains
 * the time, and the state falls to none when the time runs out or the bike crashes. Every state
 * change is reported through GameEvents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boost earned by landing a combo: the combo's stunt stars times the landing's stars give seconds
/// of boost, and fill the mega boost charge; a full charge turns the boost into a mega boost.
/// </summary>
public class BikeBoost : MonoBehaviour
{
	public enum BoostState
	{
		none,
		boost,
		megaBoost
	}

	public event Action<bool> OnLandingMegaboostState;

	public float _secondsPerStar = 0.5f;
	public float _maxSeconds = 6f;
	public float _megaBoostCharge = 12f;

	private BikeController _bike;
	private BoostState _state;
	private float _timeLeft;
	private float _charge;

	public float Boost01
	{
		// Both values are fractions of their maximums. _timeLeft is capped at _maxSeconds, and
		// _charge resets to 0 once it reaches the full amount.
		get { return _timeLeft / _maxSeconds; }
	}

	public float MegaBoost01
	{
		get { return _charge / _megaBoostCharge; }
	}

	void Awake()
	{
		_bike = GetComponent<BikeController>();
	}

	public bool IsBoosting()
	{
		return _state != BoostState.none;
	}

	public bool IsMegaBoosting()
	{
		return _state == BoostState.megaBoost;
	}

	/// <summary>
	/// Example: non-landing stunts of 2 and 3 stars with a 2-star landing give 10. At 0.5 seconds
	/// per star and a factor of 1, that adds 5 seconds, capped at 6. Charge rises by 10, and once
	/// it reaches 12 it resets to 0 and the time fills to 6.
	/// </summary>
	public void OnLandStunt(Queue<Stunt> stunts, Stunt landing)
	{
		float stars = 0f;
		foreach (Stunt stunt in stunts)
		{
			if (!stunt.IsLanding)
			{
				stars += stunt.Stars;
			}
		}
		stars *= landing.Stars;
		_timeLeft = Mathf.Min(_timeLeft + stars * _secondsPerStar * _bike.Settings._boostExtraFactor, _maxSeconds);
		_charge += stars;
		bool mega = _charge >= _megaBoostCharge;
		if (mega)
		{
			_charge = 0f;
			_timeLeft = _maxSeconds;
		}
		if (_timeLeft > 0f)
		{
			// A mega boost stays mega through later landings until its time drains out.
			SetState(mega || IsMegaBoosting() ? BoostState.megaBoost : BoostState.boost);
		}
		if (OnLandingMegaboostState != null)
		{
			OnLandingMegaboostState(mega);
		}
	}

	void FixedUpdate()
	{
		if (_state != BoostState.none)
		{
			_timeLeft -= Time.fixedDeltaTime;
			// A crash ends any boost at once.
			if (_timeLeft <= 0f || _bike.IsCrashed())
			{
				_timeLeft = 0f;
				SetState(BoostState.none);
			}
		}
	}

	private void SetState(BoostState state)
	{
		if (state != _state)
		{
			BoostState previous = _state;
			_state = state;
			GameEvents.OnBoostStateChanged(previous, state);
		}
	}
}
