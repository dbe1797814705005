/*
 * Tracks achievement progress as percentages from 0 to 100, saves it locally and mirrors it to
 * Google Play Games when the player is signed in. Gameplay code calls the Check and On methods.
 * These pick an achievement and pass it to UpdateAchievement for partial progress or to
 * CompleteAchievement for full progress. Both write the local table keyed by the ids in _achId,
 * then convert the percentage into steps for the Google Play id in _achGPId. The steps are checked
 * against metadata cached by LoadGooglePlayAchievements once authentication succeeds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;


public class AchievementsManager : AutoSingleton<AchievementsManager>
{
    public AchievementsManager()
    {
    }

    /// <summary>
    /// Preference key under which the whole progress table is stored as one JSON string.
    /// </summary>
    private const string ACHIEVEMENT_SAVE = "ACHIEVEMENTS";

    // google play achievements
    Dictionary<string, GPGAchievementMetadata> _metadataGP;
    /// <summary>
    /// Maps each local achievement id to its best saved percentage. It is loaded in OnAwake and
    /// written back in full after every change.
    /// </summary>
    Hashtable _completedAchievement;

    /// <summary>
    /// Local ids used as keys in the saved progress table. Only achievements listed here are
    /// processed by UpdateAchievement and CompleteAchievement.
    /// </summary>
    static Dictionary<AchievementType, string> _achId = new Dictionary<AchievementType, string>
    {
        {AchievementType.closeCall, "grp.ca.valnevex.biketrip.closeCall"},
        {AchievementType.tumbler, "grp.ca.valnevex.biketrip.tumbler"},
        {AchievementType.hitHeadOnGround, "grp.ca.valnevex.biketrip.ouch"},
        {AchievementType.overdrive, "grp.ca.valnevex.biketrip.overdrive"},
        {AchievementType.perfectSlamLanding, "grp.ca.valnevex.biketrip.perfectSlam"},
        {AchievementType.crashDistance200, "grp.ca.valnevex.biketrip.whoa"},
        {AchievementType.reachLevel5, "grp.ca.valnevex.biketrip.sundayDriver"},
        {AchievementType.reachLevel10, "grp.ca.valnevex.biketrip.experiencedDriver"},
        {AchievementType.reachLevel25, "grp.ca.valnevex.biketrip.masterDriver"},
        {AchievementType.reachLevel50, "grp.ca.valnevex.biketrip.worldClassDriver"},
        {AchievementType.reachLevel100, "grp.ca.valnevex.biketrip.allStarDriver"},
        {AchievementType.multiplayerWin1, "grp.ca.valnevex.biketrip.multiplayerWin1"},
        {AchievementType.multiplayerWin10, "grp.ca.valnevex.biketrip.multiplayerWin10"},
        {AchievementType.multiplayerWin25, "grp.ca.valnevex.biketrip.multiplayerWin25"},
        {AchievementType.multiplayerWin100, "grp.ca.valnevex.biketrip.multiplayerWin100"},
        {AchievementType.randomGame, "grp.ca.valnevex.biketrip.randomOpponent"},
        {AchievementType.buyASuit, "grp.ca.valnevex.biketrip.fashionMatters"},
        {AchievementType.buyAHeadPiece, "grp.ca.valnevex.biketrip.buyHelmet"},
        {AchievementType.matchingSuit, "grp.ca.valnevex.biketrip.fabulous"},
        {AchievementType.completeAllMissions, "grp.ca.valnevex.biketrip.completionist"},
        {AchievementType.complete3Missions, "grp.ca.valnevex.biketrip.optimalStamps"},
        {AchievementType.winWithClassD, "grp.ca.valnevex.biketrip.everydayLicence"},
        {AchievementType.winWithClassC, "grp.ca.valnevex.biketrip.superiorLicence"},
        {AchievementType.winWithClassB, "grp.ca.valnevex.biketrip.professionnalLicence"},
        {AchievementType.winWithClassA, "grp.ca.valnevex.biketrip.worldClassLicence"},
        {AchievementType.winWithClassS, "grp.ca.valnevex.biketrip.allStarLicence"},
        {AchievementType.landOneStarTrick, "grp.ca.valnevex.biketrip.betterNothing"},
        {AchievementType.meaningOfLife, "grp.ca.valnevex.biketrip.meaningLife"},
        {AchievementType.crashOnFirstJump, "grp.ca.valnevex.biketrip.happensEveryone"},
        {AchievementType.getHitOnTheHeadByTire, "grp.ca.valnevex.biketrip.insultInjury"},
        {AchievementType.winMultiplayerGameAfterCrash, "grp.ca.valnevex.biketrip.zing"},
        {AchievementType.galacticJump, "grp.ca.valnevex.biketrip.galacticJump"},
        {AchievementType.evelPride, "grp.ca.valnevex.biketrip.evelPride"},
        {AchievementType.extremeBikeTrip, "grp.ca.valnevex.biketrip.extremeBikeTrip"},
        {AchievementType.veryLongTrip, "grp.ca.valnevex.biketrip.veryLongTrip"},
    };

    /// <summary>
    /// Total distance from earlier games, read in OnGameStarted. It stays 0 until that method is
    /// called, so the lifetime-distance check then sees only the current run.
    /// </summary>
    float _overallDistance;

    /// <summary>
    /// Google Play Games ids for the same achievements, used to look up the cached metadata and to
    /// send increments or unlocks.
    /// </summary>
    static Dictionary<AchievementType, string> _achGPId = new Dictionary<AchievementType, string>
    {
        {AchievementType.closeCall, "CgkI7LGVoeMeEAIQAg"},
        {AchievementType.tumbler, "CgkI7LGVoeMeEAIQAw"},
        {AchievementType.hitHeadOnGround, "CgkI7LGVoeMeEAIQBA"},
        {AchievementType.overdrive, "CgkI7LGVoeMeEAIQBQ"},
        {AchievementType.perfectSlamLanding, "CgkI7LGVoeMeEAIQBg"},
        {AchievementType.crashDistance200, "CgkI7LGVoeMeEAIQBw"},
        {AchievementType.reachLevel5, "CgkI7LGVoeMeEAIQAA"},
        {AchievementType.reachLevel10, "CgkI7LGVoeMeEAIQDA"},
        {AchievementType.reachLevel25, "CgkI7LGVoeMeEAIQDQ"},
        {AchievementType.reachLevel50, "CgkI7LGVoeMeEAIQDg"},
        {AchievementType.reachLevel100, "CgkI7LGVoeMeEAIQDw"},
        {AchievementType.multiplayerWin1, "CgkI7LGVoeMeEAIQEA"},
        {AchievementType.multiplayerWin10, "CgkI7LGVoeMeEAIQEQ"},
        {AchievementType.multiplayerWin25, "CgkI7LGVoeMeEAIQEg"},
        {AchievementType.multiplayerWin100, "CgkI7LGVoeMeEAIQEw"},
        {AchievementType.randomGame, "CgkI7LGVoeMeEAIQFA"},
        {AchievementType.buyASuit, "CgkI7LGVoeMeEAIQFQ"},
        {AchievementType.buyAHeadPiece, "CgkI7LGVoeMeEAIQFg"},
        {AchievementType.matchingSuit, "CgkI7LGVoeMeEAIQFw"},
        {AchievementType.completeAllMissions, "CgkI7LGVoeMeEAIQGA"},
        {AchievementType.complete3Missions, "CgkI7LGVoeMeEAIQGQ"},
        {AchievementType.winWithClassD, "CgkI7LGVoeMeEAIQGg"},
        {AchievementType.winWithClassC, "CgkI7LGVoeMeEAIQGw"},
        {AchievementType.winWithClassB, "CgkI7LGVoeMeEAIQHA"},
        {AchievementType.winWithClassA, "CgkI7LGVoeMeEAIQHQ"},
        {AchievementType.winWithClassS, "CgkI7LGVoeMeEAIQLg"},
        {AchievementType.landOneStarTrick, "CgkI7LGVoeMeEAIQHg"},
        {AchievementType.meaningOfLife, "CgkI7LGVoeMeEAIQHw"},
        {AchievementType.crashOnFirstJump, "CgkI7LGVoeMeEAIQIA"},
        {AchievementType.getHitOnTheHeadByTire, "CgkI7LGVoeMeEAIQIQ"},
        {AchievementType.winMultiplayerGameAfterCrash, "CgkI7LGVoeMeEAIQIg"},
        {AchievementType.galacticJump, "CgkI7LGVoeMeEAIQCA"},
        {AchievementType.evelPride, "CgkI7LGVoeMeEAIQCQ"},
        {AchievementType.extremeBikeTrip, "CgkI7LGVoeMeEAIQCg"},
        {AchievementType.veryLongTrip, "CgkI7LGVoeMeEAIQCw"},
    };

    protected override void OnAwake()
    {
        DontDestroyOnLoad(gameObject);
        // With no saved entry, the default "{}" yields an empty table, so every achievement reads
        // as 0 percent.
        _completedAchievement = JsonUtil.ExtractString(Preference.Data(), ACHIEVEMENT_SAVE, "{}", false).hashtableFromJson();

        _overallDistance = 0f;

        base.OnAwake();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    #region Authentication

    /// <summary>
    /// If already signed in, the metadata loads at once. Otherwise the load waits for the
    /// authentication success event.
    /// </summary>
    public void RegisterAuthentication()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayerAuthenticated(PlayGameServices.getLocalPlayerInfo().playerId);
        }
        else
        {
            // PlayerAuthenticated removes this handler when it runs, so one registration loads the
            // metadata only once.
            GPGManager.authenticationSucceededEvent += PlayerAuthenticated;
        }
    }

    void UnregisterAuthentication()
    {
        GPGManager.authenticationSucceededEvent -= PlayerAuthenticated;
    }

    #endregion

    public void CreateFakeMetadataAchievement()
    {
    }

    #region Level Achievements
    /// <summary>
    /// One level can satisfy several thresholds. For example, level 12 completes reachLevel5 and
    /// reachLevel10, and sets reachLevel25 to 48 percent.
    /// </summary>
    public void CheckLevelAchievements(int currentLevel)
    {
        // check levels achievements
        UpdateLevelAchievements(AchievementType.reachLevel5, currentLevel, 5);
        UpdateLevelAchievements(AchievementType.reachLevel10, currentLevel, 10);
        UpdateLevelAchievements(AchievementType.reachLevel25, currentLevel, 25);
        UpdateLevelAchievements(AchievementType.reachLevel50, currentLevel, 50);
        UpdateLevelAchievements(AchievementType.reachLevel100, currentLevel, 100);
    }

    void UpdateLevelAchievements(AchievementType type, int currentLevel, int levelToReach)
    {
        // Below the threshold, progress is the reached fraction as a percentage. For example,
        // level 3 against 10 gives 30.
        if (currentLevel < levelToReach)
        {
            // update achievement partialy complete
            UpdateAchievement(type, (100f * currentLevel) / levelToReach);
        }
        else
        {
            // complete it
            CompleteAchievement(type);
        }
    }
    #endregion

    #region Multiplayer Achievements
    /// <summary>
    /// Same scheme as the level checks. For example, 5 wins complete multiplayerWin1 and give
    /// multiplayerWin10 50 percent, multiplayerWin25 20 percent and multiplayerWin100 5 percent.
    /// </summary>
    public void CheckMultiplayerWins(int currentWins)
    {
        // check wins achievements
        UpdateMultiplayerWinsAchievement(AchievementType.multiplayerWin1, currentWins, 1);
        UpdateMultiplayerWinsAchievement(AchievementType.multiplayerWin10, currentWins, 10);
        UpdateMultiplayerWinsAchievement(AchievementType.multiplayerWin25, currentWins, 25);
        UpdateMultiplayerWinsAchievement(AchievementType.multiplayerWin100, currentWins, 100);
    }

    void UpdateMultiplayerWinsAchievement(AchievementType type, int currentWins, int winsToReach)
    {
        if (currentWins < winsToReach)
        {
            // update achievement partialy complete
            UpdateAchievement(type, (100f * currentWins) / winsToReach);
        }
        else
        {
            // complete it
            CompleteAchievement(type);
        }
    }
    #endregion

    #region Google Play
    void PlayerAuthenticated(string id)
    {
        // Unsubscribing first keeps a later authentication event from reloading the metadata.
        UnregisterAuthentication();
        LoadGooglePlayAchievements();
    }

    void LoadGooglePlayAchievements()
    {

        // A fresh dictionary replaces any earlier cache. If two entries share an achievementId,
        // the later one wins.
        _metadataGP = new Dictionary<string, GPGAchievementMetadata>();

        foreach (GPGAchievementMetadata metadata in PlayGameServices.getAllAchievementMetadata())
        {
            _metadataGP[metadata.achievementId] = metadata;
        }
    }

    #endregion

    #region Server Comm, Local & GPG

    /// <summary>
    /// The percentage doubles as a Google Play step count, so these achievements assume 100 steps.
    /// Progress that is lower than what is already saved changes nothing, locally or online.
    /// </summary>
    public void UpdateAchievement(AchievementType achievement, float percentage)
    {
        if (_achId.ContainsKey(achievement))
        {
            // update local progress only if it increased
            string achID = _achId[achievement];
            // An id with no entry yet counts as 0, so its first progress adds the entry.
            if (JsonUtil.ToFloat(_completedAchievement[achID], 0f) < percentage)
            {
                // Only raised values are stored, so saved progress never goes down.
                _completedAchievement[achID] = percentage;

                Preference.SetString(ACHIEVEMENT_SAVE, _completedAchievement.toJson());
            }

            // update google play achievements

            // make sure we are connected
            if (PlayGameServices.isSignedIn())
            {
                // get mapped GPGAchievementId
                achID = _achGPId[achievement];
                // make sure it exists
                if (_metadataGP.ContainsKey(achID))
                {
                    // progress = percent !!
                    int completeStepsRequest = Mathf.FloorToInt(percentage) - (int)Mathf.Floor(_metadataGP[achID].completedSteps);
                    // Only the difference is sent. For example, 40 percent against 25 completed
                    // steps requests 15 steps, while 20 percent against 25 sends nothing.
                    if (completeStepsRequest > 0)
                    {
                        PlayGameServices.incrementAchievement(achID, completeStepsRequest);
                        // Updating the cached count stops the same steps from being sent again
                        // before the metadata is reloaded.
                        _metadataGP[achID].completedSteps += completeStepsRequest;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the local entry as 100 percent and finishes the Google Play achievement. The method
    /// used for that depends on whether the achievement has steps.
    /// </summary>
    public void CompleteAchievement(AchievementType achievement)
    {
        if (_achId.ContainsKey(achievement))
        {
            // try complete local
            string achID = _achId[achievement];
            if (JsonUtil.ToFloat(_completedAchievement[achID], 0f) < 100f)
            {
                _completedAchievement[achID] = 100f;
                Preference.SetString(ACHIEVEMENT_SAVE, _completedAchievement.toJson());
            }

            // update google play achievements

            // make sure we are connected
            if (PlayGameServices.isSignedIn())
            {
                // get mapped GPGAchievementId
                achID = _achGPId[achievement];
                // make sure it exists
                if (_metadataGP.ContainsKey(achID))
                {
                    // total step = 1 it may be unlocked otherwise increment this
                    if (_metadataGP[achID].numberOfSteps <= 1)
                    {
                        // Achievements with at most one step are unlocked directly instead of
                        // incremented.
                        PlayGameServices.unlockAchievement(achID, true);
                    }
                    else
                    {
                        // Sends only the remaining steps. For example, 100 steps with 60 completed
                        // requests 40. An achievement that is already full sends nothing.
                        int completeStepsRequest = _metadataGP[achID].numberOfSteps - _metadataGP[achID].completedSteps;
                        if (completeStepsRequest > 0)
                        {
                            PlayGameServices.incrementAchievement(achID, completeStepsRequest);
                            _metadataGP[achID].completedSteps = _metadataGP[achID].numberOfSteps;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads completion from the cached metadata only. It returns false when the metadata has no
    /// entry for the achievement.
    /// </summary>
    bool IsGooglePlayAchievementCompleted(AchievementType achievement)
    {
        // make sure it's mapped
        string achID = _achGPId[achievement];
        // make sure it exists
        if (_metadataGP.ContainsKey(achID))
        {
            GPGAchievementMetadata metadata = _metadataGP[achID];

            // Only an exact progress of 1.0 counts as completed.
            if (metadata.progress == 1.0f)
                return true;
        }
        return false;
    }

    public void ShowAchievements()
    {
    }

    #endregion

    #region Statistic Achievements

    public void OnGameStarted()
    {
        // Must run before CheckScoreAchievement in a game so that the lifetime total includes
        // earlier games.
        _overallDistance = GameStatsManager.Instance.Overall.GetTotal(GameStats.BikeStats.Type.totalDistance);
    }

    void CheckTotalDistanceAchievement(float currentScore)
    {
        float totalDistance = _overallDistance;
        totalDistance += currentScore;

        // For example, 995000 from earlier games plus a 6000 run gives 1001000, which completes
        // veryLongTrip.
        if (totalDistance >= 1000000f)
        {
            CompleteAchievement(AchievementType.veryLongTrip);
        }
    }

    /// <summary>
    /// A single run of 10000 or more completes extremeBikeTrip. Every run is also added to the
    /// lifetime total for veryLongTrip.
    /// </summary>
    public void CheckScoreAchievement(int distance)
    {
        if (distance >= 10000)
        {
            CompleteAchievement(AchievementType.extremeBikeTrip);
        }
        CheckTotalDistanceAchievement(distance);
    }

    /// <summary>
    /// A single jump of 500 or more completes evelPride.
    /// </summary>
    public void CheckJumpAchievement(int distance)
    {
        if (distance >= 500)
        {
            CompleteAchievement(AchievementType.evelPride);
        }
    }

    /// <summary>
    /// Any positive close call count completes the achievement. There is no partial progress.
    /// </summary>
    public void CheckCloseCallAchievements(int closeCallCount)
    {
        if (closeCallCount > 0)
            CompleteAchievement(AchievementType.closeCall);
    }

    /// <summary>
    /// A crash distance of 200 or more completes crashDistance200.
    /// </summary>
    public void CheckCrashDistanceAchievements(float distance)
    {
        if (distance >= 200f)
        {
            CompleteAchievement(AchievementType.crashDistance200);
        }
    }

    /// <summary>
    /// Any positive tumbler count completes the achievement.
    /// </summary>
    public void CheckTumblerAchievements(int tumblerCounter)
    {
        if (tumblerCounter > 0)
        {
            CompleteAchievement(AchievementType.tumbler);
        }
    }

    /// <summary>
    /// Only perfect slam landings count, and one landing is enough.
    /// </summary>
    public void OnConsecutiveLanding(int landingCount, StuntID landingType)
    {
        if (landingType == StuntID.perfectSlamLanding && landingCount >= 1)
        {
            CompleteAchievement(AchievementType.perfectSlamLanding);
        }
    }

    /// <summary>
    /// Every activation calls CompleteAchievement. Later calls change nothing once the local entry
    /// is at 100 and the Google Play steps are full.
    /// </summary>
    public void OnMegaBoostActivated()
    {
        CompleteAchievement(AchievementType.overdrive);
    }

    /// <summary>
    /// Each license class has its own win achievement. Any license value not listed here does
    /// nothing.
    /// </summary>
    public void CheckMPVictory(LicenseID bikeLicense)
    {
        switch (bikeLicense)
        {
            case LicenseID.D:
                CompleteAchievement(AchievementType.winWithClassD);
                break;
            case LicenseID.C:
                CompleteAchievement(AchievementType.winWithClassC);
                break;
            case LicenseID.B:
                CompleteAchievement(AchievementType.winWithClassB);
                break;
            case LicenseID.A:
                CompleteAchievement(AchievementType.winWithClassA);
                break;
            case LicenseID.S:
                CompleteAchievement(AchievementType.winWithClassS);
                break;
        }
    }

    /// <summary>
    /// A count of exactly zero stunts completes crashOnFirstJump.
    /// </summary>
    public void CheckStuntsCount(int stunts)
    {
        if (stunts == 0)
            CompleteAchievement(AchievementType.crashOnFirstJump);
    }

    /// <summary>
    /// A count above 2, meaning three or more missions, completes complete3Missions.
    /// </summary>
    public void CheckCurrentMissionsCompleted(int count)
    {
        if (count > 2)
        {
            CompleteAchievement(AchievementType.complete3Missions);
        }
    }

    /// <summary>
    /// Exactly one star completes landOneStarTrick and 50 or more completes galacticJump. Counts
    /// from 2 to 49, and 0, do nothing.
    /// </summary>
    public void CheckSingleJumpStarsAchievements(int nbStarsAwarded)
    {
        if (nbStarsAwarded == 1)
        {
            CompleteAchievement(AchievementType.landOneStarTrick);
        }
        else if (nbStarsAwarded >= 50)
        {
            CompleteAchievement(AchievementType.galacticJump);
        }
    }
    #endregion
}
