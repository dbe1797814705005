/*
 * Base page shown after a run. Setup stores the bike, the distances and the values from before the
 * run. OnStart builds a status bar from those earlier values, adds middle and bottom rows that the
 * subclass fills, and then starts the subclass's ShowDataCR coroutine. Level-up popups show each
 * level's rewards in turn, indexed by _nbLvlUpHandled. Closing a popup credits the bucks and stars
 * to the status bar widgets. Setup has to be called before the page starts, because the status bar
 * reads its fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MetroMenuEndRun : MetroMenuPage
{
	public Bike _bike;
	public Level _previousLevel;
	public MetroStatusBar _statusBar;
	public MetroButton _actionBtn;
	public List<Mission> _previousMissions;
	protected MetroButton _freeStuff;
	public int _distance;
	public int _crashDistance;
	/// <summary>
	/// Index of the next level-up reward list. Setup resets it to 0 and each closed rewards popup
	/// advances it by one.
	/// </summary>
	public int _nbLvlUpHandled;
	public int _previousBest;
	public int _previousBucks;
	public int _previousStars;
	public int _stars;
	public int _xpGained;
	/// <summary>
	/// True from ShowPopup until ClosePopup.
	/// </summary>
	public bool _isPopupShown;
	public bool _skip;
	public bool _rewardRedeemed;
	public int _previousStamps;

	/*   PROTECTED FUNCTIONS   */
	protected abstract void SetupMiddleLayout(MetroLayout middle);
	protected abstract void SetupBottomLayout(MetroLayout bottom);
	protected abstract IEnumerator ShowDataCR();

	/// <summary>
	/// previousStamps defaults to 0 and previousMissions to null. _skip and _rewardRedeemed are not
	/// reset here.
	/// </summary>
	public void Setup(Bike bike, int distance, int crashDistance, int previousBest, Level previousLevel,
					  int xpGained, int previousBucks, int previousStars, int stars, int previousStamps = 0, List<Mission> previousMissions = null)
	{
		_bike = bike;
		_isPopupShown = false;
		_distance = distance;
		_crashDistance = crashDistance;
		_nbLvlUpHandled = 0;
		_previousBest = previousBest;
		_previousBucks = previousBucks;
		_previousMissions = previousMissions;
		_previousStars = previousStars;
		_stars = stars;
		_xpGained = xpGained;
		_previousLevel = previousLevel;
		_previousStamps = previousStamps;
	}

	protected override void OnStart()
	{
		AddSolidBackground(MetroSkin.SemiTransparent);
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);

		MetroLayout top = MetroLayout.Create(Direction.horizontal);
		// Masses 0.1, 0.7 and 0.2 split the height among the top, middle and bottom rows.
		top.SetMass(0.1f);
		root.Add(top);

		// Built from the pre-run values, so gains from the run can be added onto it afterwards.
		_statusBar = MetroStatusBar.Create(_previousLevel, _previousStamps, _previousBucks, _previousStars, false);
		top.Add(_statusBar);

		MetroLayout middle = MetroLayout.Create(Direction.vertical);
		middle.SetMass(0.7f);
		root.Add(middle);
		SetupMiddleLayout(middle);


		MetroLayout bottom = MetroLayout.Create(Direction.horizontal);
		bottom.SetMass(0.2f);
		root.Add(bottom);
		SetupBottomLayout(bottom);

		// Starts only after both setup hooks have run, so the coroutine can use the widgets they
		// built.
		StartCoroutine(ShowDataCR());

		base.OnStart();
	}

	public override void Layout(Rect zone)
	{
		base.Layout(zone);
		// Scales the background quad to 125% of the child zone; for example, a 100 by 60 zone
		// gives 125 by 75.
		_quad.SetSize(_childsZone.width * 1.25f, _childsZone.height * 1.25f);
	}

	/// <summary>
	/// Shows the rewards popup for the level-up at index _nbLvlUpHandled, so the list from
	/// GetCurrentLevelUpRewards must have an entry there. On close, rewards are applied and
	/// handledFunc receives LevelsManager's current level. The achievement check runs at once, not
	/// on close.
	/// </summary>
	protected virtual void OnLevelUp(int level, Action<Level> handledFunc)
	{
		//Generate rewards
		List<List<Reward>> rewards = AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards();

		MetroPopupPage popup = MetroPopupPage.Create<MetroPopupRewards>()
					.Setup(
					"txt_popupRewardsLevelUpTitle",
					string.Format("txt_popupRewardsLevelUpDescr".Localize(), level),
					rewards[_nbLvlUpHandled],
					() =>
					{
						CloseRewardsPopup();
						if(handledFunc != null)
							handledFunc(AutoSingleton<LevelsManager>.Instance.Current);
					},
					null
					);

		ShowPopup(popup);
		AutoSingleton<AchievementsManager>.Instance.CheckLevelAchievements(level);
	}

	protected void ShowPopup(MetroPopupPage popup)
	{
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		_isPopupShown = true;
	}

	protected void ClosePopup()
	{
		_isPopupShown = false;
	}

	protected void SkipFunc()
	{
		_skip = true;
	}

	/// <summary>
	/// Only loot item rewards with the ID buck or star reach the status bar; all other rewards are
	/// passed over here.
	/// </summary>
	protected void HandleRewards(List<Reward> rewards)
	{
		foreach (Reward reward in rewards)
		{
			if (reward is LootItemReward)
			{
				LootItemReward lootReward = (LootItemReward)reward;

				LootItem item = lootReward.Inventory.LootItem;
				if (item.ID == "buck")
					_statusBar.BucksWidget.AddInventory(lootReward.Inventory);
				else if (lootReward.Inventory.LootItem.ID == "star")
					_statusBar.StarsWidget.AddInventory(lootReward.Inventory);
			}
		}
	}

	protected void CloseRewardsPopup()
	{
		// Each level-up's rewards reach the status bar as its popup closes, unless the page set
		// _rewardRedeemed. The index advances on every close.
		if (!_rewardRedeemed)
		{
			List<List<Reward>> rewards = AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards();
			HandleRewards(rewards[_nbLvlUpHandled]);
		}
		_nbLvlUpHandled++;
		ClosePopup();
	}

	/// <summary>
	/// Waits one frame, then scales the icon from 'from' to 'to' along Berp's curve over
	/// MetroAnimationDuration of real time. For example, from 2 to 1 with x at 0.5 gives 1.5. It
	/// ends with a stamp sound, a screen shake, the exact final scale, and then the callback.
	/// </summary>
	protected IEnumerator BerpFromTo(MetroIcon icon, float from, float to, Action after)
	{
		yield return null;
		float span = to - from;
		RealtimeDuration delay = new RealtimeDuration(MetroSkin.MetroAnimationDuration);
		while (!delay.IsDone())
		{
			float x = Mathfx.Berp(0, 1, delay.Value01());
			icon.SetScale(from + span * x);
			yield return null;
		}
		PrefabSingleton<GameSoundManager>.Instance.PlayStampSound();
		PrefabSingleton<CameraGUI>.Instance.Shake();
		// Sets the exact target, since the last frame inside the loop may stop short of it.
		icon.SetScale(to);
		if (after != null)
			after();
	}
}
