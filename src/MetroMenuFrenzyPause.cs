/// <summary>
/// Pause menu for the timed mode. Setup must supply the bike before any button is used, because the
/// handlers end the record and unregister mission events for _bike.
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
		MetroLayout val = MetroLayout.Create(Direction.vertical);
		val.Add(MetroSpacer.Create());
		return val;
	}

	protected override MetroLayout CreateBottomLayout()
	{
		MetroLayout val = MetroLayout.Create(Direction.horizontal);
		val.Add(CreateSoundFXButton().SetMass(3f));
		val.Add(CreateMusicButton().SetMass(3f));
		val.Add(MetroSpacer.Create(3f));
		val.Add(CreateBikeButton().SetMass(4f));
		val.Add(MetroSpacer.Create());
		val.Add(CreateResumeButton().SetMass(6f));
		return val;
	}

	protected MetroWidget CreateBikeButton()
	{
		MetroButton val = MetroButton.Create();
		((MetroWidget)val).OnButtonClicked += delegate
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
		val.Add(MetroIcon.Create(MenuSpriteID.ICONCHANGEBIKE, 1.7f));
		return val;
	}

	protected MetroWidget CreateRetryButton()
	{
		MetroButton val = MetroButton.Create();
		((MetroWidget)val).OnButtonClicked += delegate
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_popupProgressLostTitle", "txt_popupProgressLostMsg", "txt_continue", MenuSpriteID.ICONHOME, "txt_cancel", MenuSpriteID.ICONPLAY, true, null);
			popup.OnButtonYes(Retry);
			popup.OnButtonNo(delegate
			{
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			});
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		};
		val.Add(MetroIcon.Create(MenuSpriteID.ICONRESTART, 1.7f));
		return val;
	}

	/// <summary>
	/// Ends the run with a record of 0 and no mission events, then reloads through LoadingManager.
	/// </summary>
	private void Retry()
	{
		AutoSingleton<MissionManager>.Instance.UnRegisterGameEvents(_bike);
		AutoSingleton<PauseManager>.Instance.Resume();
		GameEvents.OnGameRecordEnd(_bike, 0);
		AutoSingleton<LoadingManager>.Instance.Reload();
	}
}
