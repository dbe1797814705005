/// <summary>
/// Pause menu for frenzy runs. The middle area is a single spacer, and the bottom row holds the
/// sound, music, change-bike and resume buttons. Setup must be called first to store the bike,
/// which the confirm handlers pass to mission unregistration and to the game-record end event.
/// Leaving a run always goes through a yes/no popup, and its no branch pops only that popup.
/// </summary>
public class MetroMenuFrenzyPause : MetroMenuPause
{
	private Bike _bike;

	public MetroMenuFrenzyPause Setup(Bike bike)
	{
		_bike = bike;
		return this;
	}

	protected override MetroLayout CreateMiddleLayout()
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		layout.Add(MetroSpacer.Create());
		return layout;
	}

	protected override MetroLayout CreateBottomLayout()
	{
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		layout.Add(CreateSoundFXButton().SetMass(3f));
		layout.Add(CreateMusicButton().SetMass(3f));
		layout.Add(MetroSpacer.Create(3f));
		layout.Add(CreateBikeButton().SetMass(4f));
		layout.Add(MetroSpacer.Create());
		layout.Add(CreateResumeButton().SetMass(6f));
		return layout;
	}

	protected MetroWidget CreateBikeButton()
	{
		MetroButton button = MetroButton.Create();
		button.OnButtonClicked += delegate
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_popupProgressLostTitle", "txt_popupProgressLostMsg", "txt_continue", MenuSpriteID.ICONHOME, "txt_cancel", MenuSpriteID.ICONPLAY, true, null);
			// Resumes first, unregisters mission events, ends the game record with 0, then loads
			// bike selection.
			popup.OnButtonYes(delegate
			{
				AutoSingleton<PauseManager>.Instance.Resume();
				AutoSingleton<MissionManager>.Instance.UnRegisterGameEvents(_bike);
				GameEvents.OnGameRecordEnd(_bike, 0);
				AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
			});
			popup.OnButtonNo(delegate
			{
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			});
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		};
		button.Add(MetroIcon.Create(MenuSpriteID.ICONCHANGEBIKE, 1.7f));
		return button;
	}

	/// <summary>
	/// Uses the same progress-lost confirmation as the bike button. Confirming runs Retry.
	/// </summary>
	protected MetroWidget CreateRetryButton()
	{
		MetroButton button = MetroButton.Create();
		button.OnButtonClicked += delegate
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_popupProgressLostTitle", "txt_popupProgressLostMsg", "txt_continue", MenuSpriteID.ICONHOME, "txt_cancel", MenuSpriteID.ICONPLAY, true, null);
			popup.OnButtonYes(Retry);
			popup.OnButtonNo(delegate
			{
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			});
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		};
		button.Add(MetroIcon.Create(MenuSpriteID.ICONRESTART, 1.7f));
		return button;
	}

	/// <summary>
	/// Unregisters mission events before resuming, then ends the game record with 0 and reloads
	/// through LoadingManager.Reload.
	/// </summary>
	private void Retry()
	{
		AutoSingleton<MissionManager>.Instance.UnRegisterGameEvents(_bike);
		AutoSingleton<PauseManager>.Instance.Resume();
		GameEvents.OnGameRecordEnd(_bike, 0);
		AutoSingleton<LoadingManager>.Instance.Reload();
	}
}
