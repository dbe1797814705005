/*
 * Watches a bike's wheel contacts on each physics step and turns what happens on the ground and in
 * the air into stunt events, run statistics and achievement checks. FixedUpdate mirrors each
 * wheel's ground contact, picks one of four contact states, and on a change stores the previous
 * state and both entry times, raising a one-step flag so each state runs its entry work once.
 * Landings are graded by how long the bike spent on one wheel before both touched. Airborne steps
 * check height, distance, slam depth, orientation and rotation. Every stunt goes through
 * HandleStuntEvent, where landing stunts flush the per-jump counters.
 */
using UnityEngine;

public class BikeAnalyzer : MonoBehaviour {
    /// <summary>
    /// none is only the start value and the "nothing pending" marker for _nextState; the other four
    /// map directly from the two wheel-contact flags.
    /// </summary>
    private enum State {
        none        = 0,
        bothOnGround = 1,
        backOnGround = 2,
        frontOnGround = 3,
        airborne     = 4
    }

    State _state;
    State _prevState;
    State _nextState;

    BikeController _bike;
    Transform _transform;

    BikeWheel _frontWheel;
    bool _frontWheelTouching;

    BikeWheel _backWheel;
    bool _backWheelTouching;

    /// <summary>
    /// Time.time when the current state began; _prevStateTime keeps the previous state's start, so
    /// their difference is how long the previous state lasted.
    /// </summary>
    float _stateTime;
    float _prevStateTime;
    float _airborneStartOffset;
    float _airborneStartHeight;
    float _closeCallDistance;
    float _slamStartHeight;
    /// <summary>
    /// Seconds spent airborne with no tilt and no slam input; any input resets it to zero, and it
    /// keeps its last airborne value after touchdown, which the landing grade reads.
    /// </summary>
    float _handsFreeDelay;
    /// <summary>
    /// X position where the current no-input stretch began, with 0 meaning no stretch is running.
    /// </summary>
    float _handsfreeOffset;

    bool _longJump;
    bool _hangTime;
    bool _bigAir;
    bool _wheelie;
    bool _slamming;
    bool _isOnBoost;
    bool _isOnGround;

    bool _isUpsideDown;


    StuntID _previousFlipStunt;
    /// <summary>
    /// Full flips since the last landing stunt; it is cleared only in OnBikeLanding, not on
    /// takeoff.
    /// </summary>
    int _numberOfFlipInAJumpCounter     = 0;
    /// <summary>
    /// Counts crossings of the flip reference angle; every second crossing is one full rotation.
    /// </summary>
    int _halfFlipCounter;
    int _tumblerCounter                 = 0;
    int _closeCallCounter               = 0;
    float _lastAngle;
    float _startingFlipAngle;
    float _lastDirection;
    float _upsideDownStartOffset; 

    StuntID _previousWheelieStunt;
    float _wheelieStartOffset           = 0f;
    float _wheelieDistance              = 0f;
    float _wheelieTriggerTime           = 0f;

    GameStats _gameStats;

    /// <summary>
    /// AnalyzeStunt runs before GameEvents.OnStunt, so counters and landing statistics are already
    /// updated when the event is raised.
    /// </summary>
    void HandleStuntEvent( StuntID stuntID )
    {
        var stunt = AutoSingleton<StuntManager>.Instance.GetStunt(stuntID);
        AnalyzeStunt( stunt );
        GameEvents.OnStunt( stunt );
    }

    /// <summary>
    /// Expects a BikeController on the same object whose wheel objects carry BikeWheel components.
    /// The stats target is the run that is current when Awake runs.
    /// </summary>
    void Awake()
    {
        _transform          = transform;
        _bike               = GetComponent<BikeController>();
        _frontWheel         = _bike._frontWheel.GetComponent<BikeWheel>();
        _backWheel          = _bike._backWheel.GetComponent<BikeWheel>();
        _state              = State.none;
        _prevState          = State.none;
        _nextState          = State.none;
        _tumblerCounter     = 0;
        _closeCallCounter   = 0;
        _numberOfFlipInAJumpCounter = 0;
        _isOnBoost          = false;
        _previousWheelieStunt = StuntID.invalid;
        _wheelieStartOffset = 0f;
        _wheelieDistance    = 0f;
        _wheelieTriggerTime = 0f;
        _gameStats          = AutoSingleton<GameStatsManager>.Instance.CurrentRun;
    }

    void FixedUpdate() 
    {
        // A crashed bike freezes all analysis. During setup the takeoff and hands-free offsets
        // follow the bike, so distances measure from where play actually begins.
        if( _bike.IsCrashed() )
            return;
        else if( _bike.IsInSetup )
        {
            _handsfreeOffset        = _bike.Position.x;
            _airborneStartOffset    = _bike.Position.x;
            return;
        }
        else
        {
            if( _bike.Input.HasTiltedRight )
                _bike.Input.HasTiltedRight = false;

            // Records the x where the no-input stretch starts only once, using 0 as "not started";
            // any tilt or slam clears it.
            if( _bike.Input.Tilt == 0f && !_bike.Input.Slam )
            {
                if( _handsfreeOffset == 0f )
                    _handsfreeOffset = _bike.Position.x;
            }
            else
                _handsfreeOffset = 0f;
        }

        if ( _backWheelTouching != _backWheel.IsOnGround() )
            _backWheelTouching = !_backWheelTouching;

        if ( _frontWheelTouching != _frontWheel.IsOnGround() )
            _frontWheelTouching = !_frontWheelTouching;

        bool bothWheels = _backWheelTouching && _frontWheelTouching; 
        bool atLeastOne = _backWheelTouching || _frontWheelTouching;

        // Both wheels down gives bothOnGround, none gives airborne, only the back wheel gives
        // backOnGround, and only the front wheel gives frontOnGround.
        if ( bothWheels ) 
            _nextState = State.bothOnGround;
        else if ( !atLeastOne )
            _nextState = State.airborne;
        else if ( !_frontWheelTouching )
            _nextState = State.backOnGround;
        else
            _nextState = State.frontOnGround;

        bool doBikeAnalysis = false;

        // The mapping above never yields none, so a transition happens whenever the contact state
        // differs. doBikeAnalysis is true for exactly one step per change.
        if ( _nextState != State.none && _nextState != _state ) 
        {
            _prevState      = _state;
            _state          = _nextState;
            _nextState      = State.none;
            _prevStateTime  = _stateTime;
            _stateTime      = Time.time;
            doBikeAnalysis  = true;
        }

        if ( _prevState == State.airborne )
        {
            if( doBikeAnalysis )
            {
            }
        }

        switch ( _state ) 
        {
        case State.bothOnGround:
        {
            if ( doBikeAnalysis ) 
            {
                CheckForLongestJump();
                // Ending any running wheelie first records its distance before the landing is
                // graded.
                StopWheelie();
                StartOnGroundMeter();
                float prevStateDuration = _stateTime - _prevStateTime;
                // Grading example: airborne straight to both wheels is perfect. So is a one-wheel
                // touch shorter than 0.02 s, such as back wheel at 10.00 and front at 10.01. The
                // hands-free and slam flags still hold their airborne values here.
                if ( _prevState == State.airborne 
                  || ((_prevState == State.backOnGround 
                    || _prevState == State.frontOnGround)  
                        && prevStateDuration < 0.02f)
                   ) 
                {
                    if( _handsFreeDelay >= 0.5f )
                        HandleStuntEvent(StuntID.handsFreeLanding);
                    else
                        HandleStuntEvent( _slamming ? StuntID.perfectSlamLanding : StuntID.perfectLanding);
                } 
                else if ( _prevState == State.backOnGround || _prevState == State.frontOnGround )
                {
                    // The duration of the one-wheel phase picks the grade: 0.05 s gives
                    // greatLanding, 0.08 s goodLanding, 0.5 s landing, and 1.0 s wheelieLanding. A
                    // plain one-wheel ride that drops the other wheel is graded too.
                    if ( prevStateDuration < 0.06f )
                        HandleStuntEvent(StuntID.greatLanding);
                    else if ( prevStateDuration < 0.09f )
                        HandleStuntEvent(StuntID.goodLanding);
                    else if ( prevStateDuration < 0.75f )
                        HandleStuntEvent(StuntID.landing);
                    else
                        HandleStuntEvent(StuntID.wheelieLanding);
                }
            }
        }
        break;

        case State.backOnGround:
        {
            if ( doBikeAnalysis ) 
            {
                CheckForLongestJump();
                StartOnGroundMeter();
            }
            // This runs on every step in this state, not only on entry, so the wheelie trigger
            // timer can accumulate.
            UpdateWheelie( StuntID.backWheelie, doBikeAnalysis );
        }
        break;

        case State.frontOnGround:
        {
            if ( doBikeAnalysis ) 
            {
                CheckForLongestJump();
                StartOnGroundMeter();
            }
            UpdateWheelie( StuntID.frontWheelie, doBikeAnalysis );
        }
        break;

        case State.airborne:
        {
            if ( doBikeAnalysis )
            {
                // Takeoff resets all per-jump trackers. _lastDirection set to 0 forces the flip
                // logic below to rebase on the first airborne step, even though _lastAngle is
                // stale from the previous jump.
                _halfFlipCounter        = 0;
                _lastDirection          = 0f;
                _airborneStartOffset    = _bike.Position.x;
                _airborneStartHeight    = _bike.Position.y;
                _closeCallDistance      = _bike.Position.x;
                _slamStartHeight        = 0f;
                _handsFreeDelay         = 0f;
                _longJump               = false;
                _hangTime               = false;
                _bigAir                 = false;
                _slamming               = false;
                _previousFlipStunt      = StuntID.invalid;
                StopOnGroundMeter();
            }

            // Height is measured from takeoff height and can be negative when the bike drops below
            // its launch point.
            _gameStats.RecordHeight(_bike.Bike, _bike.Position.y - _airborneStartHeight);

            float airTime = Time.time - _stateTime;
            if ( !_hangTime && airTime > 2f) 
            {
                HandleStuntEvent(StuntID.hangTime);
                _hangTime = true;
            }
            if (!_bigAir) 
            {
                // Fires once per jump when the bike rises more than 20 units above takeoff height;
                // hangTime likewise fires once after more than 2 s in the air.
                if (_bike.Position.y > (20 + _airborneStartHeight)) 
                {
                    HandleStuntEvent(StuntID.bigAir);
                    _bigAir = true;
                }
            }
            Vector3 velocity = _bike.Velocity;
            // A vertical speed within ±0.5 marks the top of an arc or level flight, and that is
            // when altitude is recorded.
            if (velocity.y > -0.5f && velocity.y < 0.5f)
            {
                float yDif = Mathf.Abs(_bike.Position.y - _airborneStartHeight);
                _gameStats.RecordAltitude( _bike.Bike, yDif );
            }

            // long jump
            if ( !_longJump ) 
            {
                if ((_bike.Position.x - _airborneStartOffset) > 100f) 
                {
                    HandleStuntEvent(StuntID.longJump);
                    _longJump = true;
                }
            }
            // While slamming, every 25 units of descent emits longSlam and rebases the start
            // height, so a 60-unit slam yields two events. _isUpsideDown here still reflects the
            // previous step's angle.
            if ( _bike.Slamming ) 
            {
                if ( !_slamming ) 
                {
                    _slamStartHeight = _bike.Position.y;
                    _slamming = true;
                }
                if ( _isUpsideDown )
                    _gameStats.RecordUpsideDownSlam();
                if ( _slamStartHeight - _bike.Position.y >= 25f) 
                {
                    _slamStartHeight = _bike.Position.y;
                    HandleStuntEvent(StuntID.longSlam);
                }
            } 
            else
                _slamming = false;
                
            if ( _bike.Input.Tilt == 0f && !_bike.Input.Slam )
                _handsFreeDelay += Time.deltaTime; 
            else
                _handsFreeDelay = 0f;
            // flips
            float angle = _transform.eulerAngles.z;
            // This is the sign of the shortest signed turn since the last step. Mathf.Sign returns
            // 1 for zero, so no rotation counts as positive.
            float direction = Mathf.Sign(Mathf.DeltaAngle(_lastAngle, angle));

            // close call / near miss
            if ( angle >= 100 && angle <= 260 ) 
            {
                if ((_bike.Position.x - _closeCallDistance) > 20) 
                {
                    if (_bike.Velocity.y <= 5) 
                    {
                        if ((_bike.Position.y - AutoSingleton<GroundManager>.Instance.GetGroundHeight(_bike.Position.x)) <= 6) 
                        {
                            _closeCallDistance = _bike.Position.x;
                            HandleStuntEvent(StuntID.closeCall);
                        }
                    }
                }
            }

            // The upside-down distance is measured from the x where the bike first entered the 135
            // to 225 degree band during this inversion.
            if (angle >= 135 && angle <= 225) 
            {
                if (!_isUpsideDown) 
                {
                    _upsideDownStartOffset = _bike.Position.x;
                    _isUpsideDown = true;
                }
                _gameStats.RecordUpsideDownDistance(_bike.Position.x - _upsideDownStartOffset);
            }
            else if (_isUpsideDown) 
            {
                _isUpsideDown = false;
                _upsideDownStartOffset = 0f;
            }

            // flip detect (half flip)

            if ( direction != _lastDirection ) 
            {
                _startingFlipAngle = angle + 90 * direction;
                _halfFlipCounter = 0;
            } 
            else 
            {
                if (Mathf.DeltaAngle(_startingFlipAngle, angle) * Mathf.DeltaAngle(_startingFlipAngle, _lastAngle) < 0f) 
                {
                    _halfFlipCounter++;
                    if ((_halfFlipCounter % 2) == 0) 
                    {
                        _numberOfFlipInAJumpCounter++;
                        if ( Mathf.Sign(direction) > 0f ) 
                        {
                            HandleStuntEvent(StuntID.backFlip);
                            // A flip in the opposite direction to the previous flip in the same
                            // jump also scores a tumbler; _previousFlipStunt is cleared on
                            // takeoff.
                            if ( _previousFlipStunt == StuntID.frontFlip )
                                HandleStuntEvent(StuntID.tumbler);
                            _previousFlipStunt = StuntID.backFlip;
                        } 
                        else 
                        {
                            HandleStuntEvent(StuntID.frontFlip);
                            if (_previousFlipStunt == StuntID.backFlip)
                                HandleStuntEvent(StuntID.tumbler);
                            _previousFlipStunt = StuntID.frontFlip;
                        }
                    }
                }
            }
            // These are stored only while airborne, so they stay stale during ground phases.
            _lastAngle      = angle;
            _lastDirection  = direction;
        }
        break;
        }

        // Runs on every active step whatever the contact state.
        CheckBoost();
    }

    void AnalyzeStunt( Stunt stunt )
    {
        if ( stunt.StuntID == StuntID.tumbler )
            _tumblerCounter++;
        else if( stunt.StuntID == StuntID.closeCall )
            _closeCallCounter++;
        if ( stunt.IsLanding )
            OnBikeLanding( stunt );
    }

    /// <summary>
    /// Records the flip count for the jump, which may be 0. It then checks achievements against the
    /// tumbler and close-call totals gathered since the last landing stunt and zeroes all three
    /// counters.
    /// </summary>
    void OnBikeLanding( Stunt stunt )
    {
        if ( stunt.StuntID == StuntID.perfectLanding )
            _gameStats.RecordPerfectLanding( _bike.Bike, 1 );
        else if ( stunt.StuntID == StuntID.perfectSlamLanding ) 
            _gameStats.RecordPerfectSlamLanding( _bike.Bike, 1 );

        _gameStats.RecordMostFlip( _bike.Bike, _numberOfFlipInAJumpCounter );

        AutoSingleton<AchievementsManager>.Instance.CheckTumblerAchievements( _tumblerCounter );
        AutoSingleton<AchievementsManager>.Instance.CheckCloseCallAchievements( _closeCallCounter );
        _tumblerCounter = 0;
        _closeCallCounter = 0;
        _numberOfFlipInAJumpCounter = 0;
    }

    /// <summary>
    /// _isOnBoost holds the previous step's boost state, so the two branches detect when boosting
    /// starts and when it stops.
    /// </summary>
    void CheckBoost() 
    {
        if ( _bike.BikeBoost.IsBoosting() && !_isOnBoost ) 
        {

        } 
        else if ( !_bike.BikeBoost.IsBoosting() && _isOnBoost ) 
        {
        }
        _isOnBoost = _bike.BikeBoost.IsBoosting();
    }

    /// <summary>
    /// Acts only on the step that leaves the airborne state. The jump length is horizontal distance
    /// from takeoff x, so it can be negative. The achievement check gets a rounded value, for
    /// example 42.6 becomes 43.
    /// </summary>
    void CheckForLongestJump() 
    {
        if ( _prevState == State.airborne ) 
        {
            float jumpLength = _bike.Position.x - _airborneStartOffset;
            AutoSingleton<AchievementsManager>.Instance.CheckJumpAchievement( Mathf.RoundToInt(jumpLength) );
            _gameStats.RecordJumpLength( _bike.Bike, jumpLength );
            _gameStats.RecordTotalJumpLength( _bike.Bike, jumpLength );
        }
    }

    /// <summary>
    /// When no wheelie is running, one-wheel time accumulates until it passes 0.75 s, which starts
    /// the wheelie and emits its stunt. The timer clears only in StartWheelie and StopWheelie, so
    /// one-wheel time on both sides of a jump adds up. Landing from the air on the other wheel ends
    /// the old wheelie; landing on the same wheel restarts its distance from the landing point.
    /// </summary>
    void UpdateWheelie( StuntID wheelieStunt, bool stateChanged ) 
    {   
        if ( _wheelie ) 
        {
            if ( _prevState == State.airborne && stateChanged ) 
            {
                if ( wheelieStunt != _previousWheelieStunt ) 
                    StopWheelie();
                _wheelieStartOffset = _bike.Position.x;
            } 
            else
                _wheelieDistance = _bike.Position.x - _wheelieStartOffset;
        }
        else
        {
            _wheelieTriggerTime += Time.fixedDeltaTime;
            if ( _wheelieTriggerTime > 0.75f )
            {
                StartWheelie( wheelieStunt );    
                HandleStuntEvent( wheelieStunt );
            }
        }
    }

    void StartWheelie( StuntID wheelieStunt ) 
    {
        _wheelie                = true;
        _wheelieStartOffset     = _bike.Position.x;
        _wheelieDistance        = 0f;
        _wheelieTriggerTime     = 0f;
        _previousWheelieStunt   = wheelieStunt;
    }

    /// <summary>
    /// Statistics are recorded only for an active wheelie, but every field is reset either way.
    /// </summary>
    void StopWheelie() 
    {
        if( _wheelie )
        {
            _gameStats.RecordTotalDistanceOnWheelie( _bike.Bike, _wheelieDistance );
            _gameStats.RecordMaxWheelieDistance( _bike.Bike, _wheelieDistance );
        }
        _wheelie                = false;
        _wheelieStartOffset     = 0f;
        _wheelieDistance        = 0f;
        _wheelieTriggerTime     = 0f;
        _previousWheelieStunt   = StuntID.invalid;
    }

    /// <summary>
    /// Sets the ground flag on entering any state with a wheel down.
    /// </summary>
    void StartOnGroundMeter() 
    {
        if( !_isOnGround ) 
        {
            _isOnGround = true;
        }
    }

    void StopOnGroundMeter() 
    {
        if( _isOnGround ) 
        {
        }
    }
}
