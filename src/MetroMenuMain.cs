/*
 * Builds and maintains the game's main menu page. The page has an options row on top, a middle row
 * with a Facebook login button and an optional free-stuff button, and a bottom row of more-games,
 * Google Play, frenzy, multiplayer and single-player buttons. OnStart creates the widgets once,
 * and OnFocus re-runs the social-button visibility checks and rebuilds the free-stuff button
 * whenever the page is shown again. OnAwake subscribes three handlers (backend matches, cloud
 * load, key press) that Cleanup removes again. The fields keep the widgets these later handlers
 * must show, hide or relabel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MetroMenuMain : MetroMenuPage
{
    /// <summary>
    /// Created only when the multiplayer setting reads 1, so it can stay null; OnMatchesReceived
    /// checks for that before adding a badge.
    /// </summary>
    MetroButton _multi;

    MetroSpacer _freeButtonSpacer;
    MetroButton _everyPlayBtn;
    /// <summary>
    /// Non-null only while at least one match is waiting on the player's turn; OnMatchesReceived
    /// creates, relabels or removes it.
    /// </summary>
    MetroBadge _multiplayerBadge;

    protected override void OnAwake()
    {
        BackendEvents.MatchesReceivedEvent += OnMatchesReceived;
        // The page reads the level once, so it is built again on the save loaded from the cloud.
        BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;


        // Escape has to be registered with the input manager before KeyPressedEvent will report it
        // to OnKeyPressed.
        AutoSingleton<InputManager>.Instance.RegisterKeyToWatch(KeyCode.Escape);
        SystemEvents.KeyPressedEvent += OnKeyPressed;
        base.OnAwake();
    }

    protected override void Cleanup()
    {

        // Removes the same three handlers OnAwake added, so the events stop calling into a page
        // that is being torn down.
        BackendEvents.MatchesReceivedEvent -= OnMatchesReceived;
        BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
        SystemEvents.KeyPressedEvent -= OnKeyPressed;
        base.Cleanup();
    } 

    void OnGameLoadedFromCloud()
    {
        // Reloads through the loading manager with main as the next page, which ends on a freshly
        // built copy of this menu.
        AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.main), false);
    }

  

    public void OnKeyPressed(KeyCode keyCode)
    {
        // Reacts only while this page is on top of the menu stack, so Escape pressed on a page or
        // popup pushed over it does not open the quit popup.
        if(keyCode == KeyCode.Escape && AutoSingleton<MetroMenuStack>.Instance.Peek() is MetroMenuMain)
        {
            ShowApplicationQuitPopup();
        }
    }

    /// <summary>
    /// Stops repeated Escape presses from stacking several quit popups. Only the No button resets
    /// it, because Yes quits the application.
    /// </summary>
    bool _popupQuitDisplayed = false;

    void ShowApplicationQuitPopup()
    {
        if (!_popupQuitDisplayed)
        {
            _popupQuitDisplayed = true;
            string popupTitle = "txt_quit";
            string popupMessage = "txt_quitMsg";
            string buttonYesText = "txt_yes";
            string buttonNoText = "txt_no";
            var menuPopupYesNoLater = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup(popupTitle, popupMessage, buttonYesText, buttonNoText, true);
            menuPopupYesNoLater.OnButtonYes(() =>
            {
                Application.Quit();
            });
            menuPopupYesNoLater.OnButtonNo(() =>
            {
                // Pops the popup, then re-arms the guard so a later Escape can open it again.
                AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
                _popupQuitDisplayed = false;
            });
            AutoSingleton<MetroMenuStack>.Instance.Push(menuPopupYesNoLater, MetroAnimation.popup);
        }
    }

    /// <summary>
    /// Only the player-turn list drives the badge. With 3 such matches it shows "3", and a later
    /// list with 0 matches or null removes it. If the multiplayer button was never created, no
    /// badge is ever made.
    /// </summary>
    void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurnMatches, List<MultiplayerMatch> opponentTurnMatches, List<MultiplayerMatch> overMatches)
    {
        if (_multi != null && playerTurnMatches != null && playerTurnMatches.Count > 0)
        {
            if (_multiplayerBadge == null)
            {
                _multiplayerBadge = MetroBadge.Create(playerTurnMatches.Count.ToString(), MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f);
                _multi.Add(_multiplayerBadge);
                // The button is reflowed so its layout makes room for the new badge.
                _multi.Reflow();
            }
            else
            {
                _multiplayerBadge.GetComponentInChildren<MetroLabel>().SetText(playerTurnMatches.Count.ToString());
            }
        }
        else if (_multiplayerBadge != null)
        {
            // No match waits for the player any more, so the badge goes.
            _multi.Remove(_multiplayerBadge).Destroy();
            // Clearing the field lets the next non-empty list create a fresh badge.
            _multiplayerBadge = null;
            _multi.Reflow();
        }
    }

    MetroButton _facebookBtn;
    MetroSpacer _facebookSpacer;
    MetroButton _googleBtn;
    MetroSpacer _googleSpacer;

    public override void OnFocus()
    {
        // Pages opened from here call SetActive(false) on this page, so it is reactivated when it
        // regains focus.
        SetActive(true);
        AddFreeStuffButton();

        if (!AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay))
        {
            SetGoogleBtnVisibility(true);
        }
        else
        {
            SetGoogleBtnVisibility(false);
        }

        // The Facebook button is shown only when the player is neither logged in nor in the middle
        // of logging in.
        if (!GameFacebookManager.IsLoggedIn() && !AutoSingleton<GameFacebookManager>.Instance.IsLoggingIn())
        {
            SetFacebookBtnVisibility(true);
        }
        else
        {
            SetFacebookBtnVisibility(false);
        }
        base.OnFocus();
    }

    protected override void OnStart()
    {

        MetroSkin.GetMainMenuBackground(transform);

        // The outer vertical layout holds three rows in the order they are added: options on top,
        // Facebook and free stuff in the middle, the mode buttons at the bottom.
        MetroLayout _outerLayout = MetroLayout.Create(Direction.vertical);
        Add(_outerLayout);
        MetroLayout _topLayout = MetroLayout.Create(Direction.horizontal);
        _topLayout.SetMass(2f);
        _outerLayout.Add(_topLayout);


        _topLayout.Add(MetroSpacer.Create(4f));



        MetroLayout _topSpacerLeftColumnLayout = MetroLayout.Create(Direction.vertical);
        _topLayout.Add(_topSpacerLeftColumnLayout);




        MetroButton _optionsButton = MetroButton.Create();
        _optionsButton.SetMass(3);
        _optionsButton.SetStyle(MetroStyle.Transparent);
        _topSpacerLeftColumnLayout.Add(_optionsButton);

        _optionsButton.OnButtonClicked += delegate
        {
            AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.fade);
            // This page is hidden while options are open, and OnFocus shows it again on return.
            SetActive(false);
        };


        MetroIcon optionsIcon = MetroIcon.Create(MenuSpriteID.BUTTONOPTIONS, 2);
        optionsIcon.SetAlignment(MetroAlign.Right);
        optionsIcon.SetOffset(new Vector3(-0.5f, 0, 0));
        _optionsButton.Add(optionsIcon);



        _topSpacerLeftColumnLayout.Add(MetroSpacer.Create(7));



        MetroLayout _facebookLayout = MetroLayout.Create(Direction.horizontal);
        _outerLayout.Add(_facebookLayout);

        _facebookSpacer = MetroSpacer.Create();
        _facebookLayout.Add(_facebookSpacer);

        _facebookBtn = MetroButton.Create();
        _facebookBtn.Add(MetroSkin.CreateSquareButtonLayout("Login", MenuSpriteID.ICONFACEBOOK, 2.5f, MetroStyle.SmallWhiteSquareButtonLabel));
        _facebookBtn.SetStyle(MetroStyle.Facebook);
        _facebookBtn.OnButtonClicked += delegate
        {
            AutoSingleton<GameFacebookManager>.Instance.Login(() => { }, false, null);
        };

        // Hides the login button as soon as a Facebook session opens, even while another page
        // covers this one.
        FacebookEvents.SessionOpenedEvent += () =>
        {
            SetFacebookBtnVisibility(false);
        };

        // The button is placed in its spacer first, because SetFacebookBtnVisibility decides
        // whether to add or remove it by checking the spacer's children.
        _facebookSpacer.Add(_facebookBtn);

        if (!GameFacebookManager.IsLoggedIn() && !AutoSingleton<GameFacebookManager>.Instance.IsLoggingIn())
        {
            SetFacebookBtnVisibility(true);
        }
        else
        {
            SetFacebookBtnVisibility(false);
        }


        _facebookLayout.Add(MetroSpacer.Create(3f));

        // The spacer must exist before AddFreeStuffButton runs; that method does nothing while the
        // field is null.
        _freeButtonSpacer = MetroSpacer.Create();
        _facebookLayout.Add(_freeButtonSpacer);
        AddFreeStuffButton();

        
        

        MetroLayout _bottomLayout = MetroLayout.Create(Direction.horizontal);


        _outerLayout.Add(_bottomLayout);
        _bottomLayout.Add(MetroButtonMoreGames.Create());

        _googleSpacer = MetroSpacer.Create();
        _bottomLayout.Add(_googleSpacer);

        _googleBtn = MetroButton.Create();


        // Sets the initial state, and the SetGoogleBtnVisibility call below then also sets the
        // spacer's mass to match.
        _googleBtn.SetActive(!AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay));
        _googleBtn.OnButtonClicked += AutoSingleton<SocialManager>.Instance.AuthenticateGooglePlay;
        _googleBtn.Add(MetroSkin.CreateSquareButtonLayout("txt_mainGooglePlay", MenuSpriteID.ICONGOOGLEPLUS, 2.5f, MetroStyle.SmallWhiteSquareButtonLabel));
        _googleSpacer.Add(_googleBtn);

        if (!AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay))
        {
            SetGoogleBtnVisibility(true);
        }
        else
        {
            SetGoogleBtnVisibility(false);
        }
        // Hides the Google Play button once authentication succeeds; the string argument is
        // ignored.
        GPGManager.authenticationSucceededEvent += (str) =>{
            SetGoogleBtnVisibility(false);
        };
     

        _bottomLayout.Add(MetroButtonFrenzy.Create());


        // Only when this setting reads 1 does the multiplayer button exist; otherwise _multi stays
        // null.
        if (Database.KeyValuesDB.Get(MULTIPLAYER.MODE_ENABLED, 1) == 1)
        {
            _multi = MetroButton.Create();
            _multi.Add(MetroSkin.CreateSquareButtonLayout("txt_multiplayer", MenuSpriteID.ICONMULTIPLAYER, 2f, MetroStyle.SmallWhiteSquareButtonLabel));
            _bottomLayout.Add(_multi);
            // The click handler is chosen once, here. With level 2 and an unlock level of 3, the
            // button shows a lock icon and a locked popup, and it stays that way until the page is
            // rebuilt even if the level rises. At level 3 it opens the lobby.
            if (AutoSingleton<LevelsManager>.Instance.Current.Value < Database.KeyValuesDB.Get(MULTIPLAYER.UNLOCK_LEVEL, 3))
            {
                _multi.OnButtonClicked += delegate
                {
                    MetroPopupMessage _message = MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_multiplayerLockedTitle", "txt_multiplayerLockedMsg");
                    AutoSingleton<MetroMenuStack>.Instance.Push(_message, MetroAnimation.popup);
                    SetActive(false);
                };

                // A small horizontal layout puts the lock icon in a corner of the button, with
                // spacers filling the rest.
                var _multiLayout = MetroLayout.Create(Direction.horizontal);
                _multi.Add(_multiLayout);

                _multiLayout.Add(MetroSpacer.Create(0.75f));

                var _multiLeftSpacer = MetroLayout.Create(Direction.vertical);
                _multiLeftSpacer.SetMass(0.25f);
                _multiLayout.Add(_multiLeftSpacer);

                var _multiLockIcon = MetroIcon.Create(MenuSpriteID.ICONLOCK, 1.5f);
                _multiLockIcon.SetMass(0.25f);
                _multiLeftSpacer.Add(_multiLockIcon);

                _multiLeftSpacer.Add(MetroSpacer.Create(0.75f));

            }
            else
            {
                _multi.OnButtonClicked += delegate
                {

                    AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup(), MetroAnimation.fade);
                    SetActive(false);

                };
                // Matches are fetched after a 1 second delay, and only when online with valid
                // credentials. The results come back through MatchesReceivedEvent into
                // OnMatchesReceived.
                this.After(1f, () =>
                {
                    if (Device.CheckInternetConnection() && AutoSingleton<BackendManager>.Instance.ArePlayerCredentialsValid())
                    {
                        AutoSingleton<BackendMatchupManager>.Instance.GetMatches();
                    }
                });
            }

        }


        MetroButton _singleplayer = MetroButton.Create();
        _singleplayer.Add(MetroSkin.CreateSquareButtonLayout("txt_mainSinglePlayer".Localize().Wrap(10), MenuSpriteID.ICONSINGLEPLAYER, 2f, MetroStyle.SmallWhiteSquareButtonLabel));
        _singleplayer.IsDefaultNavigatorKey = true;
        _singleplayer.SetStyle(MetroStyle.Highlight);
        _bottomLayout.Add(_singleplayer);
        _singleplayer.OnButtonClicked += delegate
      {
          // The bike selection page is pushed inside the tutorial callback, so it opens only after
          // MaybeShowTutorial hands control back.
          AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.firstGame, delegate
          {
              var _menuSelect = MetroMenuPage.Create<MetroMenuSelectBike>();
              _menuSelect.Setup(GameMode.single);
              AutoSingleton<MetroMenuStack>.Instance.Push(_menuSelect, MetroAnimation.fade);
              SetActive(false);
          });
      };



        PrefabSingleton<MusicManager>.Instance.PlayTitleMusic();

        AdEvents.OnBoot();


        base.OnStart();
    }

    private void AddFreeStuffButton()
    {
        // Both the setting and a built spacer are required. The spacer is cleared first so
        // repeated calls from OnStart and OnFocus do not stack buttons. If no free-stuff button is
        // returned, the spacer is left empty but still reflowed.
        if (Database.KeyValuesDB.Get("ADS_PLAY_FREE_STUFF_BUTTON", false) && _freeButtonSpacer != null)
        {
            _freeButtonSpacer.Clear();
            MetroButton freeStuffButton = FreeStuffUIHandler.GetFreeStuffPlayMenuButton(true);
            if (freeStuffButton != null)
            {
                MetroLayout _freeGamesLayout = MetroLayout.Create(Direction.horizontal);
                _freeButtonSpacer.Add(_freeGamesLayout);
                _freeGamesLayout.Add(freeStuffButton);
            }
            _freeButtonSpacer.Reflow();
        }
    }

    private void SetFacebookBtnVisibility(bool visibility)
    {
        // The button is added or removed only when its presence in the spacer differs from the
        // request, followed by a reflow. Otherwise only its active state is set, for example when
        // true is requested and it is already a child.
        if (_facebookBtn != null && _facebookSpacer != null && _facebookSpacer.GetChilds().Contains(_facebookBtn) != visibility)
        {
            if (visibility)
            {
                _facebookSpacer.Add(_facebookBtn);
                _facebookBtn.gameObject.SetActive(true);
            }
            else
            {
                MetroBase _removed = _facebookSpacer.Remove(_facebookBtn);
                _removed.gameObject.SetActive(false);
            }
            _facebookSpacer.Reflow();
        }
        else if (_facebookBtn != null)
        {
            _facebookBtn.gameObject.SetActive(visibility);
        }
    }

    private void SetGoogleBtnVisibility(bool visibility)
    {
        if (_googleBtn != null)
        {
            // Google Play is hidden by giving its spacer a mass of 0 rather than removing the
            // button. The bottom row is then reflowed so the other buttons take over the space.
            _googleSpacer.SetMass(visibility ? 1f : 0f);
            _googleBtn.gameObject.SetActive(visibility);
            _googleSpacer.Parent.Reflow();
        }
    }
}
