/*
 * Shows the end-of-run screen for a turn-based multiplayer match: the running win tally, both
 * players' pictures and distances, and the buttons that come next. OnAwake reads the current match
 * and subscribes to backend events, and Cleanup removes those same handlers. OnStart fills in
 * distance, XP, stars and retry count, then the base class builds the middle and bottom layouts
 * and runs ShowDataCR. Sending a turn goes from FinalizeTurn to the backend, and the TurnFinalized
 * event then grants XP and stars and starts SendTurnCR. SendTurnCR rebuilds the bottom row from
 * the updated _isOver and _turnFinalized flags, or loads the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuMultiplayerModeEndRun : MetroMenuEndRun
{
    /// <summary>
    /// Match taken from BackendMatchupManager in OnAwake; every score, win count and retry value on
    /// this screen is read from it.
    /// </summary>
    MultiplayerMatch _match;

    /// <summary>
    /// Kept so SendTurnCR, PlayTurn and FinalizeTurn can clear and rebuild the button row after it
    /// is first set up.
    /// </summary>
    MetroLayout _bottom;

    MetroIcon _leftFlag;
    MetroIcon _rightFlag;

    MetroIcon _starsDoublerIcon;

    MetroIcon _playerIcon;
    MetroIcon _opponentIcon;

    MetroLabel _distancePlayerLbl;
    MetroLabel _starsPlayerLbl;

    MetroLabel _playerWinsLbl;
    MetroLabel _opponentWinsLbl;

    /// <summary>
    /// Set only by CalculateResult; ShowTrophy and CheckAchievements read it afterwards.
    /// </summary>
    Result _result;

    /// <summary>
    /// True when the matchup was already over on opening, or once a finalized turn meets an
    /// opponent score above zero; it decides between Rematch and PlayTurn and whether SendTurnCR
    /// leaves for the lobby.
    /// </summary>
    bool _isOver;
    bool _turnFinalized;
    /// <summary>
    /// Retries already used on this turn; RetryFunc reports and stores one more than this.
    /// </summary>
    int _nbRetry;
    int _playerWins;
    int _opponentWins;

    protected override void OnAwake()
    {
        _match = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;
        _isOver = _match.Matchup.State == MatchupState.OVER;
        _turnFinalized = _match.IsPlayerTurnFinalized();

        MetroLayout layout = MetroLayout.Create(Direction.horizontal);
        Add(layout);

        {
            MetroIcon banner = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYER, 2f);
            layout.Add(banner);

            _leftFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2f);
            _leftFlag.SetOffset(new Vector3(-7.8f, 12, 0.25f));
            banner.Add(_leftFlag);

            _rightFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2f);
            _rightFlag.SetOffset(new Vector3(7.8f, 12, 0.25f));
            banner.Add(_rightFlag);
        }

        // Each subscription here has a matching removal in Cleanup; adding a handler without
        // removing it there leaves the backend calling into a destroyed menu.
        BackendEvents.TurnFinalizedEvent += TurnFinalized;
        BackendEvents.MatchReceivedEvent += OnMatchReceived;
        BackendEvents.ReplayDataReceivedEvent += OnReplayDataReceived;
        BackendEvents.ReplayDataFailedEvent += OnReplayDataFailed;
                
		base.OnAwake();
	}

	protected override void Cleanup()
	{
        BackendEvents.TurnFinalizedEvent -= TurnFinalized;
        BackendEvents.MatchReceivedEvent -= OnMatchReceived;
        BackendEvents.ReplayDataReceivedEvent -= OnReplayDataReceived;
        BackendEvents.ReplayDataFailedEvent -= OnReplayDataFailed;

        base.Cleanup();
	}

    protected override void OnStart()
    {
        // A zero distance means the run left no score, so distance, XP, stars and retry count come
        // from the match's saved turn, and the retry count is copied back onto the match;
        // otherwise the match's own RetryCount is kept.
        if (_distance == 0)
        {
            _distance   = _match.Matchup.Player.Turn.Score;
            _xpGained   = _match.GetPlayerXp();
            _stars      = _match.GetPlayerStars();
            _nbRetry    = _match.GetPlayerRetryCount();

            _match.RetryCount = _nbRetry;
        }

        else
        {
            _nbRetry = _match.RetryCount;
        }

        // The backend totals already count this result, so the winner's tally is lowered by one
        // here and ShowTrophy raises it back while animating. For example, TotalWins 5 with a win
        // shows 4, then 5 when the trophy appears.
        _playerWins     = _match.Matchup.Player.TotalWins;
        _opponentWins   = _match.Matchup.Opponent.TotalWins;

        if (_match.PlayerNeedsToSeeResultsScreen() || _isOver)
        {
            CalculateResult();
            
            if (_result == Result.win)
            {
                _playerWins--;
                AutoSingleton<AchievementsManager>.Instance.CheckMPVictory(_bike.BikeConfig.LicenseID);
            }

            else if (_result == Result.lost)
            {
                _opponentWins -= 1;
            }
        }

        base.OnStart();
    }

    public override void LayoutChilds()
    {
        base.LayoutChilds();

        // Tilts the flags 45° outward in opposite directions; the x scale of -1 mirrors the right
        // flag so the pair is symmetric.
        _leftFlag.transform.localRotation    = Quaternion.Euler(new Vector3(0, 0, 45));
        _rightFlag.transform.localRotation   = Quaternion.Euler(new Vector3(0, 0, -45));
        _rightFlag.transform.localScale      = new Vector3(-1, 1, 1);
    }

    protected override void SetupMiddleLayout(MetroLayout middle)
    {
        MetroLayout m;

        // Light.
        {
            m = MetroLayout.Create(Direction.vertical);
            middle.Add(m);

            // Picks the English race-over sprite for Language.en and the French one for every
            // other language.
            MetroIcon raceOverIcon = MetroIcon.Create((AutoSingleton<PersistenceManager>.Instance.Language == Language.en) ? GameSpriteID.ICONRACEOVEREN : GameSpriteID.ICONRACEOVERFR, 2f);
            raceOverIcon.SetMass(8);
            m.Add(raceOverIcon);

            MetroLayout s = MetroLayout.Create(Direction.horizontal);
            s.SetMass(2);
            m.Add(s);
            {
                s.Add(MetroSpacer.Create(7));

                string playerWinsStr = _playerWins.ToString();
                _playerWinsLbl = MetroLabel.Create(playerWinsStr);
                _playerWinsLbl.SetMass(8);
                _playerWinsLbl.SetOffset(new Vector3(0, -1.5f, 0));
                _playerWinsLbl.SetAlignment(MetroAlign.Center);
                _playerWinsLbl.AddOutline();
                // Tallies of up to three characters use the very big font; a tally such as 1000
                // has four and falls back to the big font.
                _playerWinsLbl.SetFont((playerWinsStr.Length <= 3) ? MetroSkin.FontVeryBig : MetroSkin.FontBig);
                s.Add(_playerWinsLbl);

                MetroIcon vs = MetroIcon.Create(GameSpriteID.VS, 1.75f);
                vs.SetMass(4);
                vs.SetOffset(new Vector3(0, -1, 0));
                s.Add(vs);

                string opponentWinsStr = _opponentWins.ToString();
                _opponentWinsLbl = MetroLabel.Create(opponentWinsStr);
                _opponentWinsLbl.SetMass(8);
                _opponentWinsLbl.SetOffset(new Vector3(0, -1.5f, 0));
                _opponentWinsLbl.AddOutline();
                _opponentWinsLbl.SetAlignment(MetroAlign.Center);
                _opponentWinsLbl.SetFont((opponentWinsStr.Length <= 3) ? MetroSkin.FontVeryBig : MetroSkin.FontBig);
                s.Add(_opponentWinsLbl);

                s.Add(MetroSpacer.Create(7));
            }

            m.Add(MetroSpacer.Create(10));
        }

        // Dark.
        {
            m = MetroLayout.Create(Direction.vertical);
            Add(m);

            m.Add(MetroSpacer.Create(8));

            MetroLayout s = MetroLayout.Create(Direction.horizontal);
            s.SetMass(8);
            m.Add(s);
            {
                // Player.
                {
                    MetroLayout p = MetroLayout.Create(Direction.vertical);
                    p.SetMass(2);
                    s.Add(p);
                    {
                        MetroPivot ppivot = MetroPivot.Create(new Vector3(0, 1.5f, 0));
                        ppivot.SetMass(7);
                        p.Add(ppivot);

                        _playerIcon = MetroWidgetPlayerPicture.Create(_match.PlayerInfo, 6.8f, PictureSize.big);
                        ppivot.Add(_playerIcon);

                        MetroLabel playerLbl = MetroLabel.Create("txt_endRunYou");
                        playerLbl.SetMass(2);
                        playerLbl.SetFont(MetroSkin.FontSmall);
                        playerLbl.AddOutline();
                        p.Add(playerLbl);

                        p.Add(MetroSpacer.Create(0.5f));
                    }

                    s.Add(MetroSpacer.Create(2));

                    // Data.
                    {
                        // Left empty here; ShowDistanceCR counts it up to the player's distance.
                        _distancePlayerLbl = MetroLabel.Create(string.Empty);
                        _distancePlayerLbl.AddOutline();
                        _distancePlayerLbl.SetMass(4);
                        _distancePlayerLbl.SetFont(MetroSkin.FontVeryBig);
                        _distancePlayerLbl.SetAlignment(MetroAlign.Center);
                        p.Add(_distancePlayerLbl);

                        p.Add(MetroSpacer.Create(0.5f));

                        MetroSpacer left = MetroSpacer.Create();
                        left.AddSlice9Background(MetroSkin.Slice9Separator);
                        left.SetPadding(10, 0);
                        p.Add(left);

                        // Also filled by ShowDistanceCR, then replaced with the doubled count by
                        // ShowStarDoublerCR.
                        _starsPlayerLbl = MetroLabel.Create(string.Empty);
                        _starsPlayerLbl.SetStyle(MetroStyle.StarCounter);
                        _starsPlayerLbl.SetMass(2);
                        _starsPlayerLbl.SetOffset(new Vector3(-1.75f, 0, 0));
                        _starsPlayerLbl.SetAlignment(MetroAlign.Center);
                        p.Add(_starsPlayerLbl);

                        MetroIcon star = MetroIcon.Create(MenuSpriteID.ICONSTARS, 1f);
                        star.SetMass(3);
                        star.SetOffset(new Vector3(1, 0, 0));

                        _starsPlayerLbl.Add(star);

                        _starsDoublerIcon = MetroIcon.Create(GameSpriteID.X2, 1f);
                        _starsDoublerIcon.SetOffset(new Vector3(5, 0, 0));
                        // Stays hidden until ShowStarDoublerCR reveals it, and only when a star
                        // doubler is owned.
                        _starsDoublerIcon.SetActive(false);
                        _starsDoublerIcon.SetMass(2);

                        _starsPlayerLbl.Add(_starsDoublerIcon);
                    }
                }

                // Opponent.
                {
                    MetroLayout p = MetroLayout.Create(Direction.vertical);
                    p.SetMass(2);
                    s.Add(p);
                    {
                        MetroPivot ppivot = MetroPivot.Create(new Vector3(0, 1.5f, 0));
                        ppivot.SetMass(7);
                        p.Add(ppivot);

                        _opponentIcon = MetroWidgetPlayerPicture.Create(_match.OpponentInfo, 6.8f, PictureSize.big);
                        ppivot.Add(_opponentIcon);

                        // A null OpponentInfo means no opponent has been matched yet, so a pending
                        // text replaces the display name.
                        MetroLabel playerLbl = MetroLabel.Create((_match.OpponentInfo == null) ? "txt_endRunPendingOpponent" : _match.OpponentInfo._displayName);
                        playerLbl.SetMass(2);
                        playerLbl.SetFont(MetroSkin.FontSmall);
                        playerLbl.AddOutline();
                        p.Add(playerLbl);

                        p.Add(MetroSpacer.Create(0.5f));
                    }

                    int opponentScore = _match.GetOpponentScore();

                    // A score of zero or less is taken to mean the opponent has not played, so a
                    // waiting text is shown instead of a distance.
                    if (opponentScore > 0)
                    {
                        MetroLabel distanceOpponent = MetroLabel.Create(opponentScore + " m");
                        distanceOpponent.AddOutline();
                        distanceOpponent.SetMass(4);
                        distanceOpponent.SetFont(MetroSkin.FontVeryBig);
                        distanceOpponent.SetAlignment(MetroAlign.Center);
                        p.Add(distanceOpponent);
                    }

                    else
                    {
                        MetroLabel distanceOpponent = MetroLabel.Create("txt_endRunWaitingOpponentTurn");
                        distanceOpponent.SetAlignment(MetroAlign.Center);
                        distanceOpponent.SetMass(4);
                        p.Add(distanceOpponent);
                    }

                    p.Add(MetroSpacer.Create(0.5f));

                    MetroSpacer right = MetroSpacer.Create();
                    right.AddSlice9Background(MetroSkin.Slice9Separator);
                    right.SetPadding(10, 0);
                    p.Add(right);

                    p.Add(MetroSpacer.Create(2));
                }
            }

            m.Add(MetroSpacer.Create(4));
        }
    }

    protected override void SetupBottomLayout(MetroLayout bottom)
    {
        _bottom = bottom;

        // The EveryPlay option only counts while the match is playable for the player or the
        // previous result hasn't been seen; it only changes the spacing before the play button.
        bool useEveryPlay = AutoSingleton<PersistenceManager>.Instance.UseEveryPlay &&
                            (_match.IsPlayableForPlayer() || !_match.Matchup.IsPreviousResultSeen);

        // Three cases: results to view or a finished match get a single play button (Rematch if
        // over, PlayTurn otherwise); an unsent turn gets Retry and Send; a sent turn in progress
        // gets no buttons.
        if (_match.PlayerNeedsToSeeResultsScreen() || _isOver)
        {
            if (useEveryPlay)
            {
                _bottom.Add(MetroSpacer.Create());
                _bottom.Add(MetroSpacer.Create(1));
            }

            else
            {
                _bottom.Add(MetroSpacer.Create(2));
            }

            MetroButton playButton = MetroButton.Create();
            playButton.Add(MetroSkin.CreateSquareButtonLayout("txt_endRunPlayTurn", MenuSpriteID.ICONPLAY, 1.75f, MetroStyle.SmallWhiteSquareButtonLabel));
            playButton.SetStyle(MetroStyle.Highlight);

            if (_isOver)
            {
                playButton.OnButtonClicked += Rematch;
            }

            else
            {
                playButton.OnButtonClicked += PlayTurn;
            }

            _bottom.Add(playButton);
        }

        else if (!_turnFinalized)
        {
            // Retry and Send are offered only while the opponent has no score or the player hasn't
            // beaten it; beating it makes ShowDataCR send the turn on its own.
            if (_match.Matchup.Opponent.Turn.Score <= 0 || _distance <= _match.Matchup.Opponent.Turn.Score)
            {
                // Wide screens split the buy button; for example 1920/1080 ≈ 1.78 is above 1.5,
                // while 1024/768 ≈ 1.33 is not.
                bool split = (float)Screen.width / (float)Screen.height > 1.5f;

                MetroButtonBuy retryButton = MetroButtonBuy.Create("txt_endRunRetry", _match.GetRetryPrice(), RetryFunc, true, split, MenuSpriteID.ICONRESTART);
                retryButton.SetMass(4);
                retryButton.SetStyle(MetroStyle.Highlight);
                _bottom.Add(retryButton);

                _bottom.Add(MetroSpacer.Create(1));

                MetroButton sendButton = MetroButton.Create();
                sendButton.Add(MetroSkin.CreateSquareButtonLayout("txt_endRunSend", MenuSpriteID.ICONPLAY, 1.75f, MetroStyle.SmallWhiteSquareButtonLabel));
                sendButton.SetMass(4);
                sendButton.SetStyle(MetroStyle.Highlight);
                sendButton.OnButtonClicked += FinalizeTurn;
                _bottom.Add(sendButton);
            }
        }
    }

    /// <summary>
    /// Counts distance and stars up from zero over one second with a looping beep, then writes the
    /// exact final values. With a 500 m score the label reads 250 m at the halfway point.
    /// </summary>
    IEnumerator ShowDistanceCR()
    {
        Duration delay = new Duration(1);

        // A zero distance falls back to the saved turn score, and stars come from the match only
        // when that score is also zero or less.
        int playerScore = (_distance <= 0) ? _match.Matchup.Player.Turn.Score : _distance;
        int starsGathered = (playerScore <= 0) ? _match.GetPlayerStars() : _stars;

        PrefabSingleton<GameSoundManager>.Instance.StartLoopingSound(GameSoundManager.LoopingSound.Beep, false);

        while (!delay.IsDone())
        {
            // With no positive score the labels stay empty during the count and are set to "0 m"
            // and the star total once it ends.
            if (playerScore > 0)
            {
                int v = Mathf.RoundToInt(Mathf.Lerp(0, playerScore, delay.Value01()));

                _distancePlayerLbl.SetText(v + " m");

                v = Mathf.RoundToInt(Mathf.Lerp(0, starsGathered, delay.Value01()));

                _starsPlayerLbl.SetText(v.ToString());
            }

            yield return null;
        }

        PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound(false);

        _distancePlayerLbl.SetText(playerScore + " m");
        _starsPlayerLbl.SetText(starsGathered.ToString());
    }

    protected override IEnumerator ShowDataCR()
    {
        yield return StartCoroutine(ShowDistanceCR());

        // Trophy, achievements and win rewards are handled here only for a finished matchup or a
        // previous result being shown; a turn that is just sent gets them in SendTurnCR instead.
        if (_isOver || _match.Matchup.IsPreviousResult)
        {
            CalculateResult();

            ShowTrophy(_result);

            CheckAchievements(_result);

            // A result already seen has had its win rewards paid.
            if (_result == Result.win && !_match.Matchup.IsPreviousResultSeen)
            {
                List<Reward> rewards = RewardFactory.FromArrayList(Database.KeyValuesDB.Get<string>(MULTIPLAYER.WIN_PRICE, "{}").arrayListFromJson()).GetRewards();
                rewards.ForEach((Reward r) => { r.Redeem(); });
            }
        }

        // When the player's fresh distance beats a posted opponent score, the turn is sent right
        // away with no Retry or Send choice. For example, 800 m against 650 m sends at once.
        if (!_match.Matchup.IsPreviousResult && _match.Matchup.Opponent.Turn.Score > 0 && _distance > _match.Matchup.Opponent.Turn.Score)
        {
            FinalizeTurn();
        }

        yield return null;
    }

    /// <summary>
    /// Runs on the backend's turn-finalized event, so it first pops the loading overlay
    /// FinalizeTurn pushed. Level-up rewards from the XP gain are redeemed before stars are
    /// credited.
    /// </summary>
    void TurnFinalized()
    {
        AutoSingleton<MetroMenuStack>.Instance.Pop();

        {
            if (AutoSingleton<LevelsManager>.Instance.RegisterXP(_xpGained))
            {
                foreach (List<Reward> rewards in AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards())
                {
                    rewards.ForEach((r) => { r.Redeem(); });
                }
                _rewardRedeemed = true;
            }

            // Owning a star doubler credits twice the stars. For example, 15 stars become 30,
            // matching the count ShowStarDoublerCR displays.
            int starsDoubledBonus = AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")) ? 2 : 1;
            AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("star"), _stars * starsDoubledBonus));
        }

        // An opponent who has already played means this turn completes the match, so SendTurnCR
        // will compute and show the result.
        if (_match.GetOpponentScore() > 0) _isOver = true;

        {
            if (_match.GameMode == GameMode.multiplayerRandom)
            {
                AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.randomGame);
            }
        }

        // Retries belong to the turn just sent, so the count starts again from zero for the next
        // one.
        _match.RetryCount = 0;

        _turnFinalized = true;

        StartCoroutine(SendTurnCR());
    }

    /// <summary>
    /// Starts the XP bar animation and waits for it. A skip request ends the animation at once, and
    /// the second loop then holds until any level-up popup closes and the animation has stopped.
    /// </summary>
    IEnumerator ShowXPCR()
    {
        _statusBar.XPWidget.SetNewValue(AutoSingleton<LevelsManager>.Instance.Current);

        while ((_statusBar.XPWidget.IsAnimating && !_isPopupShown) || _skip)
        {
            if (_skip)
            {
                _statusBar.XPWidget.EndAnimation(_previousLevel, AutoSingleton<LevelsManager>.Instance.Current);
                break;
            }

            yield return null;
        }

        while (_isPopupShown || _statusBar.XPWidget.IsAnimating)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Applies only when the star doubler is owned and at least one star was earned: the x2 icon is
    /// shown and animated, and the label is set to the doubled count in the animation's callback.
    /// </summary>
    IEnumerator ShowStarDoublerCR()
    {
        if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")) && _stars > 0)
        {
            int doubledStars = _stars * 2;

            _starsDoublerIcon.SetActive(true);

            StartCoroutine(BerpFromTo(_starsDoublerIcon, 7f, 1f, () =>
                {
                    _starsPlayerLbl.SetText(doubledStars.ToString());
                }));

            yield return new WaitForSeconds(MetroSkin.MetroAnimationDuration);
        }
    }

    /// <summary>
    /// Order matters here: the result and win rewards come first, then the XP and star animations,
    /// a one-second pause, and the rebuild of the bottom row. The rebuild reads the updated _isOver
    /// and _turnFinalized, so a finished match gets the Rematch button, while an unfinished one
    /// gets no buttons and the lobby is loaded.
    /// </summary>
    protected IEnumerator SendTurnCR()
    {
        if (_isOver)
        {
            CalculateResult();
            ShowTrophy(_result);
            CheckAchievements(_result);
        }

        if (_isOver && _distance > _match.Matchup.Opponent.Turn.Score)
        {
            List<Reward> rewards = RewardFactory.FromArrayList(Database.KeyValuesDB.Get<string>(MULTIPLAYER.WIN_PRICE, "{}").arrayListFromJson()).GetRewards();
            rewards.ForEach((Reward r) => { r.Redeem(); });
        }

        // OnLevelUp is inherited; hooking it before ShowXPCR lets level-ups during the XP
        // animation be handled.
        _statusBar.XPWidget.OnLevelUp += OnLevelUp;

        yield return StartCoroutine(ShowXPCR());
        yield return StartCoroutine(ShowStarDoublerCR());

        yield return new WaitForSeconds(1);

        _bottom.Clear();
        SetupBottomLayout(_bottom);
        _bottom.Reflow();

        if (!_isOver)
        {
            AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerLobby));
        }
    }

    #region ACHIEVEMENTS

	/// <summary>
	/// The crash achievement needs a win where the opponent crashed no nearer than the player,
	/// using the player's saved crash distance or this run's, whichever condition holds and is
	/// positive. For example, opponent 400 and player 350 completes it.
	/// </summary>
	void CheckAchievements(Result result)
	{
        if (result == Result.win)
		{
            int opponentCrashDistance = _match.GetOpponentCrashDistance();

            if (opponentCrashDistance >= _match.GetPlayerCrashDistance() && _match.GetPlayerCrashDistance() > 0 ||
                opponentCrashDistance >= _crashDistance && _crashDistance > 0)
			{
				AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.winMultiplayerGameAfterCrash);
			}
		}
	}

    #endregion

    #region TROPHY ANIMATION

    void ShowTrophy(Result result)
    {
        // A draw shows no trophy. Otherwise the trophy goes on the winner's picture, tilted toward
        // the middle, and the winner's tally is raised back by the one OnStart took away.
        if (result != Result.draw)
        {
            bool isPlayer = result == Result.win;

            MetroIcon trophy = MetroIcon.Create(MenuSpriteID.TROPHY, 1.5f);
            trophy.SetOffset(new Vector3(isPlayer ? -3 : 3, 2, -0.2f));

            if (isPlayer)
            {
                _playerIcon.Add(trophy);
                _playerWinsLbl.SetText((_playerWins + 1).ToString());
            }

            else
            {
                _opponentIcon.Add(trophy);
                _opponentWinsLbl.SetText((_opponentWins + 1).ToString());
            }

            trophy.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, isPlayer ? 20 : -20));

            _playerIcon.Reflow();
            _opponentIcon.Reflow();

            // Sparks start 3.2 units further outward than the trophy, 1 up and 3.1 deeper, and
            // play for two seconds after the trophy animation finishes.
            Vector3 emitterPos = new Vector3(trophy.transform.position.x + (isPlayer ? -3.2f : 3.2f), trophy.transform.position.y + 1, trophy.transform.position.z + 3.1f);

            StartCoroutine(BerpFromTo(trophy, 4, 1.5f, () =>
                {
                    StartCoroutine(PlayTrophyFX(emitterPos, 2));
                }));

            PrefabSingleton<GameSpecialFXManager>.Instance.AddCollectibleTrail(trophy.transform, CollectibleType.star);
        }
    }

    /// <summary>
    /// Times itself with DateTime.Now rather than game time and plays sparks every frame until the
    /// given seconds pass.
    /// </summary>
    IEnumerator PlayTrophyFX(Vector3 emitterPos, float time)
    {
        DateTime timer = DateTime.Now;

        while ((DateTime.Now - timer).TotalSeconds < time)
        {
            PrefabSingleton<GameSpecialFXManager>.Instance.PlayMenuSparksFX(emitterPos);
            yield return null;
        }

        yield return null;
    }

    #endregion

    #region TURN CALLBACKS

    /// <summary>
    /// Asks the backend for the latest match; the reply arrives through OnMatchReceived, which
    /// loads the game, so the overlay stays up meanwhile.
    /// </summary>
    void PlayTurn()
    {
        _bottom.Clear();

        AutoSingleton<BackendMatchupManager>.Instance.RefreshCurrentMatch();
        AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());

        _bottom.Reflow();
    }

    /// <summary>
    /// If the opponent's turn has a replay URL, the replay is downloaded first; otherwise the game
    /// loads straight away with no replay data.
    /// </summary>
    void OnMatchReceived(MultiplayerMatch mm)
    {
        string replayUrl = mm.Matchup.Opponent.Turn.ReplayUrl;

        if (!string.IsNullOrEmpty(replayUrl))
        {
            AutoSingleton<BackendMatchupManager>.Instance.GetMatchupTurnReplayData(replayUrl, mm);
        }

        else
        {
            OnReplayDataReceived(null, mm, false);
        }
    }

    /// <summary>
    /// A null response, from no URL or a failed download, sets null replay data, and the game loads
    /// in every case.
    /// </summary>
    void OnReplayDataReceived (Valnevex.HttpResponse response, MultiplayerMatch mm, bool isPlayer)
    {
        string replayData = (response == null) ? null : response.GetStringBody();

        mm.Matchup.Opponent.Turn.SetReplayDataFromReplayUrl(replayData);

        AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(mm));
    }

    void OnReplayDataFailed (MultiplayerMatch mm, bool isPlayer)
    {
        OnReplayDataReceived(null, mm, isPlayer);
    }

    /// <summary>
    /// Compares the run's distance, or the saved turn score when that is zero, with the opponent's
    /// score. For example, 300 against 300 is a draw and 301 is a win.
    /// </summary>
    void CalculateResult()
    {
        int opponentScore = _match.Matchup.Opponent.Turn.Score;
        int playerScore = (_distance <= 0) ? _match.Matchup.Player.Turn.Score : _distance;

        _result = (playerScore > opponentScore) ? Result.win : (playerScore == opponentScore) ? Result.draw : Result.lost;
    }

    /// <summary>
    /// Reports the purchase as retry number _nbRetry + 1 and stores that count before reloading the
    /// level; for example, two earlier retries make this the third.
    /// </summary>
    void RetryFunc()
    {
        Price price = _match.GetRetryPrice();

        GameEvents.OnRetryPurchased(_nbRetry + 1, price);

        _match.Retry      = true;
        _match.RetryCount = _nbRetry + 1;

        AutoSingleton<LoadingManager>.Instance.Reload();
        AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
    }

    void Rematch()
    {
        // Marks the match as a rematch before opening bike selection, so the next game is started
        // in that mode.
        AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.GameMode = GameMode.multiplayerRematch;
        AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerBikeSelection));
    }

    /// <summary>
    /// Shows a loading overlay and asks the backend to finalize; TurnFinalized pops the overlay and
    /// continues when the backend answers.
    /// </summary>
    void FinalizeTurn()
    {
        _bottom.Clear();

        AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());

        AutoSingleton<BackendMatchupManager>.Instance.FinalizeTurn();

        _bottom.Reflow();
    }

    #endregion

    /// <summary>
    /// Outcome from the player's side, set by CalculateResult.
    /// </summary>
    enum Result
    {
        win,
        lost,
        draw
    }
}
