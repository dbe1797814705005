/*
 * Builds the frenzy-mode end-of-run screen and plays its result sequence. SetupMiddleLayout and
 * SetupBottomLayout create the results area (distance, previous best, stars, new-best banner,
 * leaderboard) and a button row, with most widgets hidden at first. ShowDataCR then runs the
 * distance, XP, star-doubler and tutorial coroutines one after another, each waiting for the
 * previous one. After that it reveals the hidden buttons and turns the skip button into a retry
 * button. The shared _skip flag cuts animations short, _isPopupShown holds the sequence while a
 * popup is open, and _animDone, set last, lets OnMenuUpdate refresh the retry button each frame
 * with the frenzy timer text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuFrenzyModeEndRun : MetroMenuEndRun
{
	private MetroLabel _distanceLbl;

	private MetroLabel _best;

	private MetroLabel _starsLbl;

	private MetroIcon _starsDoublerIcon;

	private MetroButton _mpBtn;

	private MetroButton _bikeShopBtn;

	private MetroIcon _lockIcon;

	private MetroLayout _socialBtn;

	/// <summary>
	/// Holds the result banners, the new-high-score icon, the distance label and the bucks icon. It
	/// is made inactive during setup, and ShowDistanceCR activates it only when the run beats the
	/// previous best.
	/// </summary>
	private MetroSpacer _newBestScoreBackground;

	/// <summary>
	/// Stores the result of FrenzyModeManager.HandleAccess. Once that call returns true, further
	/// taps on retry do nothing.
	/// </summary>
	private bool _retrying;

	/// <summary>
	/// Set as the last step of ShowDataCR. Until then OnMenuUpdate leaves the action button label
	/// alone, so the skip caption is not overwritten during the animations.
	/// </summary>
	private bool _animDone;

	protected override void SetupMiddleLayout(MetroLayout middle)
	{
		MetroLayout column = MetroLayout.Create(Direction.vertical);
		middle.Add(column);
		MetroLayout topRow = MetroLayout.Create(Direction.horizontal);
		topRow.SetMass(8f);
		column.Add(topRow);
		MetroLayout resultsRow = MetroLayout.Create(Direction.horizontal);
		resultsRow.SetMass(5f);
		topRow.Add(resultsRow);
		resultsRow.Add(MetroSpacer.Create(6f));
		MetroLayout resultsColumn = MetroLayout.Create(Direction.vertical);
		resultsColumn.SetMass(8f);
		resultsRow.Add(resultsColumn);
		resultsColumn.Add(MetroSpacer.Create(3f));
		_newBestScoreBackground = MetroSpacer.Create(4f);
		resultsColumn.Add(_newBestScoreBackground);
		MetroGlue bannerGlue = MetroGlue.Create(Direction.horizontal);
		MetroIcon banner1 = MetroIcon.Create(GameSpriteID.BANNERRESULTS01, 1.5f);
		banner1.SetOffset(new Vector3(-12f, 0f, 0f));
		bannerGlue.Add(banner1);
		MetroIcon banner2 = MetroIcon.Create(GameSpriteID.BANNERRESULTS02, 1.5f);
		banner2.SetOffset(new Vector3(-12f, 0f, 0f));
		bannerGlue.Add(banner2);
		_newBestScoreBackground.Add(bannerGlue);
		// English picks the EN banner; every other language value falls back to the FR banner.
		MetroIcon newHighScoreIcon = MetroIcon.Create(AutoSingleton<PersistenceManager>.Instance.Language == Language.en ? GameSpriteID.ICONNEWHIGHSCOREEN : GameSpriteID.ICONNEWHIGHSCOREFR, 1.5f);
		newHighScoreIcon.SetOffset(new Vector3(-10f, 0f, 0f));
		_newBestScoreBackground.Add(newHighScoreIcon);
		_newBestScoreBackground.SetActive(false);
		_distanceLbl = MetroLabel.Create(string.Empty);
		_distanceLbl.SetStyle(MetroStyle.CenteredTitle);
		_distanceLbl.SetMass(7f);
		_distanceLbl.SetFont(MetroSkin.FontVeryBig);
		_distanceLbl.SetOffset(new Vector3(0f, 0f, -0.3f));
		_newBestScoreBackground.Add(_distanceLbl);
		MetroIcon bucksIcon = MetroIcon.Create(MenuSpriteID.ICONBUCKS, 2f);
		bucksIcon.SetOffset(new Vector3(5f, 0f, -1f));
		_newBestScoreBackground.Add(bucksIcon);
		MetroLayout rightColumn = MetroLayout.Create(Direction.vertical);
		rightColumn.SetMass(6f);
		resultsRow.Add(rightColumn);
		rightColumn.Add(MetroSpacer.Create());
		rightColumn.Add(MetroSpacer.Create());
		resultsColumn.Add(MetroSpacer.Create());
		MetroLayout bestRow = MetroLayout.Create(Direction.horizontal);
		bestRow.SetMass(6f);
		resultsColumn.Add(bestRow);
		// The label starts with _previousBest. ShowDistanceCR rewrites it with _distance when the
		// run sets a new best.
		_best = MetroLabel.Create(string.Format("txt_frenzyEndRunBest".Localize(), _previousBest));
		_best.SetStyle(MetroStyle.SubTitle);
		_best.AddOutline();
		_best.SetMass(9f);
		bestRow.Add(_best);
		_best.SetAlignment(MetroAlign.Right);
		_best.SetColor(Color.white);
		bestRow.Add(MetroSpacer.Create(2f));
		MetroLayout starsRow = MetroLayout.Create(Direction.horizontal);
		starsRow.SetMass(9f);
		bestRow.Add(starsRow);
		MetroIcon starsIcon = MetroIcon.Create(MenuSpriteID.ICONSTARS, 1.25f);
		starsIcon.SetMass(3f);
		starsRow.Add(starsIcon);
		_starsLbl = MetroLabel.Create($"{_stars}");
		_starsLbl.SetStyle(MetroStyle.SubTitle);
		_starsLbl.AddOutline();
		_starsLbl.SetMass(16f);
		starsRow.Add(_starsLbl);
		_starsLbl.SetAlignment(MetroAlign.Left);
		_starsLbl.SetColor(Color.white);
		_starsLbl.AlignmentOffset = 0.5f;
		// The doubler icon exists only when the player knows the starDoubler item. Otherwise a
		// spacer of the same mass (28) keeps the row identical. ShowStarDoublerCR tests the same
		// condition before touching _starsDoublerIcon, so the two checks must stay in step or that
		// field is null there.
		if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")))
		{
			_starsDoublerIcon = MetroIcon.Create(GameSpriteID.X2, 1f);
			_starsDoublerIcon.SetMass(28f);
			starsRow.Add(_starsDoublerIcon);
			// The icon sits further right once the star count reaches 500. For example, 499 stars
			// gives an offset of 1 and 500 gives 1.5.
			_starsDoublerIcon.AlignmentOffset = _stars >= 500 ? 1.5f : 1f;
			_starsDoublerIcon.SetAlignment(MetroAlign.Left);
			_starsDoublerIcon.SetActive(false);
		}
		else
		{
			starsRow.Add(MetroSpacer.Create(28f));
		}
		MetroLayout bottomRow = MetroLayout.Create(Direction.horizontal);
		bottomRow.SetMass(12f);
		column.Add(bottomRow);
		_freeStuff = FreeStuffUIHandler.GetEndrunButton(FreeStuffManager.FreeStuffPlacementId.menuEndRunFrenzy);
		if (_freeStuff != null)
		{
			// The trailing spacer grows with the button count. Signed out, GetNbButtons returns 3,
			// so the mass is 3/2 - 1 = 0.5; signed in, it returns 5, giving 1.5.
			float spacerMass = GetNbButtons() / 2f - 1f;
			MetroLayout freeStuffColumn = MetroLayout.Create(Direction.vertical);
			MetroLayout freeStuffRow = MetroLayout.Create(Direction.horizontal);
			freeStuffColumn.Add(MetroSpacer.Create(1f));
			freeStuffColumn.Add(freeStuffRow);
			freeStuffRow.Add(_freeStuff);
			freeStuffRow.Add(MetroSpacer.Create(spacerMass));
			bottomRow.Add(freeStuffColumn);
			_freeStuff.SetActive(false);
		}
		else
		{
			// Without a free-stuff button, a plain spacer takes its slot so the leaderboard panel
			// keeps its position.
			bottomRow.Add(MetroSpacer.Create());
		}
		// Shows the leaderboard for most bucks picked up in a single run.
		bottomRow.Add(MetroPanelLeaderboards.Create(LeaderboardType.mostBucksPickedUpSingleRun));
	}

	private void ShowSocialButtons(MetroLayout layout)
	{
		// The layout is always created and added, even with no buttons inside, because ShowDataCR
		// calls _socialBtn.SetActive without a null check.
		_socialBtn = MetroLayout.Create(Direction.horizontal);
		layout.Add(_socialBtn);
		if (PlayGameServices.isSignedIn())
		{
			_socialBtn.SetMass(2f);
			MetroButton achievementsBtn = MetroSkin.CreateMenuButton("txt_googleAchievements", GameSpriteID.ICONGOOGLEPLAYWHITE, 1.5f, true);
			achievementsBtn.SetStyle(MetroStyle.GooglePlay);
			achievementsBtn.OnButtonClicked += PlayGameServices.showAchievements;
			_socialBtn.Add(achievementsBtn);
			MetroButton leaderboardsBtn = MetroSkin.CreateMenuButton("txt_googleLeaderboards", GameSpriteID.ICONGOOGLEPLAYGREY, 1.5f, true);
			leaderboardsBtn.SetStyle(MetroStyle.GooglePlay);
			leaderboardsBtn.OnButtonClicked += PlayGameServices.showLeaderboards;
			_socialBtn.Add(leaderboardsBtn);
		}
		else
		{
			// When signed out, the empty layout gets a mass of 0 so it takes no room in the bottom
			// row.
			_socialBtn.SetMass(0f);
		}
		_socialBtn.SetActive(false);
	}

	/// <summary>
	/// Returns the three base buttons plus the two Google Play buttons when signed in. The result
	/// feeds the spacer mass in SetupMiddleLayout.
	/// </summary>
	private int GetNbButtons()
	{
		int count = 3;
		if (PlayGameServices.isSignedIn())
		{
			count += 2;
		}
		return count;
	}

	protected override void SetupBottomLayout(MetroLayout bottom)
	{
		// The multiplayer button is built only when the MODE_ENABLED key (default 1) equals 1.
		// Otherwise _mpBtn stays null, and both ShowDataCR and OnLevelUp check for that.
		if (Database.KeyValuesDB.Get<int>(MULTIPLAYER.MODE_ENABLED, 1) == 1)
		{
			_mpBtn = MetroSkin.CreateMenuButton("txt_multiplayer", MenuSpriteID.ICONMULTIPLAYER, 1.75f, true);
			_mpBtn.SetActive(false);
			_mpBtn.Label.AlignmentOffset = 1f;
			bottom.Add(_mpBtn);
			// Below the unlock level (default 3), a tap shows the locked popup and a lock icon is
			// attached. OnLevelUp removes the icon and the popup and wires navigation when that
			// level is reached.
			if (_previousLevel.Value < Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3))
			{
				_mpBtn.OnButtonClicked += MultiplayerLockedFunc;
				MetroLayout lockRow = MetroLayout.Create(Direction.horizontal);
				_mpBtn.Add(lockRow);
				lockRow.Add(MetroSpacer.Create(3f));
				MetroLayout lockColumn = MetroLayout.Create(Direction.vertical);
				lockRow.Add(lockColumn);
				_lockIcon = MetroIcon.Create(MenuSpriteID.ICONLOCK, 1.5f);
				lockColumn.Add(_lockIcon);
				lockColumn.Add(MetroSpacer.Create(3f));
			}
			else
			{
				_mpBtn.OnButtonClicked += GoToMultiplayerFunc;
			}
		}
		ShowSocialButtons(bottom);
		_bikeShopBtn = MetroSkin.CreateMenuButton("txt_endRunBikeShop", MenuSpriteID.ICONCHANGEBIKE, 1.75f, true);
		_bikeShopBtn.OnButtonClicked += GoToBikeShopFunc;
		_bikeShopBtn.Label.AlignmentOffset = 0.5f;
		// Counts locked bikes whose price the player can afford and whose license ID is at or
		// below the current one. The badge appears only when that count is above zero.
		int count = AutoSingleton<BikesManager>.Instance.GetLockedBikes().FindAll((Bike bike) => AutoSingleton<LootManager>.Instance.CanAfford(bike.BikeConfig.Price) && bike.BikeConfig.LicenseID <= MissionManager.GetCurrentLicenseID()).Count;
		if (count > 0)
		{
			_bikeShopBtn.Add(MetroBadge.Create(count.ToString(), MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f));
		}
		_bikeShopBtn.SetActive(false);
		bottom.Add(_bikeShopBtn);
		// The action button starts as skip, bound to Escape. ShowDataCR rebuilds it as retry after
		// the animations, so Escape then triggers a retry.
		_actionBtn = MetroButton.Create();
		_actionBtn.Add(MetroSkin.CreateSquareButtonLayout("txt_endRunSkip", MenuSpriteID.ICONSKIP, 1.75f, MetroStyle.SmallWhiteSquareButtonLabel));
		_actionBtn.AddSpecialKey(KeyCode.Escape);
		_actionBtn.SetStyle(MetroStyle.Highlight);
		_actionBtn.OnButtonClicked += SkipFunc;
		bottom.Add(_actionBtn);
	}

	/// <summary>
	/// Registers the run's XP and redeems the rewards of the levels it reaches, then shows the
	/// distance, the XP with its level-ups, the star doubler and the slamming tutorial in turn.
	/// Then the hidden buttons appear and the skip button becomes the next-run button.
	/// </summary>
	protected override IEnumerator ShowDataCR()
	{
		// When RegisterXP returns true, every reward list from GetCurrentLevelUpRewards is
		// redeemed before any animation starts. The following save then includes those rewards.
		if (AutoSingleton<LevelsManager>.Instance.RegisterXP(_xpGained))
		{
			foreach (List<Reward> rewards in AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards())
			{
				rewards.ForEach((Reward r) => r.Redeem());
			}
		}
		Preference.Save(false);
		// The handler must be subscribed before ShowXPCR starts, so that level-ups during the XP
		// bar animation reach OnLevelUp and can unlock the multiplayer button.
		_statusBar.XPWidget.OnLevelUp += OnLevelUp;
		yield return StartCoroutine(ShowDistanceCR());
		yield return StartCoroutine(ShowXPCR());
		yield return StartCoroutine(ShowStarDoublerCR());
		yield return StartCoroutine(HandleTutorialCR(TutorialType.slamming));
		if (_mpBtn != null)
		{
			_mpBtn.SetActive(true);
		}
		_bikeShopBtn.SetActive(true);
		_socialBtn.SetActive(true);
		if (_freeStuff != null)
		{
			_freeStuff.SetActive(true);
		}
		// The button's contents are replaced, and SkipFunc is removed before RetryFunc is added,
		// so one tap never runs both handlers.
		_actionBtn.Clear();
		_actionBtn.Add(MetroSkin.CreateSquareButtonLayout("txt_endRunRetry", MenuSpriteID.ICONRESTART, 1.75f, MetroStyle.SmallWhiteSquareButtonLabel));
		_actionBtn.OnButtonClicked -= SkipFunc;
		_actionBtn.OnButtonClicked += RetryFunc;
		_actionBtn.Reflow();
		_animDone = true;
	}

	private IEnumerator ShowDistanceCR()
	{
		// Counts the label up from 0 to _distance over half a second. For example, with a distance
		// of 800, the label shows 400 at the halfway point.
		Duration delay = new Duration(0.5f);
		PrefabSingleton<GameSoundManager>.Instance.StartLoopingSound(GameSoundManager.LoopingSound.Beep, false);
		while (!delay.IsDone())
		{
			if (_skip)
			{
				break;
			}
			int shownDistance = Mathf.RoundToInt(Mathf.Lerp(0f, _distance, delay.Value01()));
			_distanceLbl.SetText($"{shownDistance}");
			yield return null;
		}
		PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound(false);
		// The exact final distance is always written, whether the loop ended on time or was cut
		// short by _skip.
		_distanceLbl.SetText($"{_distance}");
		// The comparison is strict, so a run that only equals the previous best shows no banner.
		if (_distance > _previousBest)
		{
			_best.SetText(string.Format("txt_frenzyEndRunBest".Localize(), _distance));
			_newBestScoreBackground.SetActive(true);
		}
		yield return null;
	}

	private IEnumerator ShowStarDoublerCR()
	{
		// This uses the same knows-item test as SetupMiddleLayout, so _starsDoublerIcon is
		// non-null here. It also needs at least one star to double.
		if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")) && _stars > 0)
		{
			int stars = _stars * 2;
			_starsDoublerIcon.SetActive(true);
			// BerpFromTo is started but not awaited, so this coroutine returns after one frame
			// while the icon animates. The label receives the doubled count, for example 120
			// becoming 240, through the callback.
			StartCoroutine(BerpFromTo(_starsDoublerIcon, 7f, 1f, delegate
			{
				_starsLbl.SetText(stars.ToString());
			}));
		}
		yield return null;
	}

	private IEnumerator ShowXPCR()
	{
		_statusBar.XPWidget.SetNewValue(AutoSingleton<LevelsManager>.Instance.Current);
		// Loops while the widget animates. If _skip is set, it jumps the widget straight from the
		// previous level to the current one and stops waiting.
		while (_statusBar.XPWidget.IsAnimating || _skip)
		{
			if (_skip)
			{
				_statusBar.XPWidget.EndAnimation(_previousLevel, AutoSingleton<LevelsManager>.Instance.Current);
				break;
			}
			yield return null;
		}
		yield return null;
		// Then holds the sequence while a popup is open or the widget is still animating.
		while (_isPopupShown || _statusBar.XPWidget.IsAnimating)
		{
			yield return null;
		}
	}

	private IEnumerator HandleTutorialCR(TutorialType tt)
	{
		// Nothing happens unless the tutorial is active. normalFlow clears _isPopupShown when the
		// tutorial ends, and for the slamming tutorial it also loads bike selection.
		if (AutoSingleton<TutorialManager>.Instance.IsTutorialActive(tt))
		{
			System.Action normalFlow = delegate
			{
				_isPopupShown = false;
				if (tt == TutorialType.slamming)
				{
					AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
				}
			};
			// _isPopupShown is set only when MaybeShowTutorial reports that it showed something.
			// The loop below then holds ShowDataCR until normalFlow clears the flag.
			if (AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(tt, normalFlow, true))
			{
				_isPopupShown = true;
			}
		}
		while (_isPopupShown)
		{
			yield return null;
		}
	}

	protected override void OnLevelUp(int level, System.Action<Level> handledFunc)
	{
		base.OnLevelUp(level, handledFunc);
		// The unlock happens only when the reached level exactly equals UNLOCK_LEVEL (default 3).
		// The click handler is switched from the locked popup to multiplayer navigation, and the
		// lock icon is removed.
		if (_mpBtn != null && level == Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3))
		{
			_mpBtn.Remove(_lockIcon).Destroy();
			_mpBtn.SetStyle(MetroStyle.Highlight);
			_mpBtn.OnButtonClicked -= MultiplayerLockedFunc;
			_mpBtn.OnButtonClicked += GoToMultiplayerFunc;
			_mpBtn.Reflow();
		}
	}

	private void RetryFunc()
	{
		if (!_retrying)
		{
			_retrying = AutoSingleton<FrenzyModeManager>.Instance.HandleAccess();
		}
	}

	private void GoToBikeShopFunc()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
	}

	private void MultiplayerLockedFunc()
	{
		MetroPopupMessage popup = MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_multiplayerLockedTitle", "txt_multiplayerLockedMsg");
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}

	private void GoToMultiplayerFunc()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerLobby), false);
	}

	protected override void OnMenuUpdate()
	{
		if (_animDone)
		{
			UpdateNextFrenzyButtonText();
		}
		base.OnMenuUpdate();
	}

	/// <summary>
	/// Runs every menu update once the animations are done, and sets the font and scale each call.
	/// A non-empty timer shows the timer caption and the timer. With no timer and an unvalidated
	/// TimerManager, it shows the unavailable text. Otherwise it shows the badge caption with the
	/// remaining-runs text.
	/// </summary>
	private void UpdateNextFrenzyButtonText()
	{
		if (_actionBtn != null)
		{
			if (!_animDone)
			{
				return;
			}
			string timerString = AutoSingleton<FrenzyModeManager>.Instance.GetTimerString();
			MetroLabel label = _actionBtn.GetComponentInChildren<MetroLabel>();
			if (label != null)
			{
				label.SetFont(MetroSkin.FontVerySmall);
				label.SetScale(0.8f);
				if (timerString != string.Empty)
				{
					timerString = "txt_frenzyBtnTimer".Localize() + "\n" + timerString;
					label.SetText(timerString);
				}
				else if (!AutoSingleton<TimerManager>.Instance.IsValidated)
				{
					label.SetText("txt_frenzyRunUnavailable".Localize());
				}
				else
				{
					label.SetText(AutoSingleton<FrenzyModeManager>.Instance.GetBadgeCaption() + " \n" + "txt_frenzyEndRunRemaining".Localize());
				}
			}
		}
	}
}
