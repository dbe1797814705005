/*
 * Builds the multiplayer pause menu: a banner with both players' win tallies, their pictures and
 * names, and a bottom row of sound, music, retry and resume buttons. Every value is read from the
 * match BackendMatchupManager holds as loaded. Retry is offered only while the matchup is active
 * and not showing a previous result; otherwise a spacer fills its place.
 */
using UnityEngine;

public class MetroMenuMultiplayerPause : MetroMenuPause
{
    /// <summary>
    /// Blocks a second Retry from reloading again before the first one has finished.
    /// </summary>
    bool _retrying;

    #region CREATE

    protected override MetroLayout CreateMiddleLayout()
	{
		Add(CreateBackground());

		MetroLayout l = MetroLayout.Create(Direction.vertical);
		l.Add(MetroSpacer.Create());

		MetroWidget s = MetroLayout.Create(Direction.horizontal).SetMass(2);
		l.Add(s);

		MultiplayerMatch mm = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;

		{
            // The player's tally is read from the opponent's total losses, while the opponent's
            // side shows the opponent's total wins.
            int playerWins = mm.Matchup.Opponent.TotalLosses;

            string playerStr = playerWins.ToString();
			MetroLabel playerScore = MetroLabel.Create(playerStr);
			playerScore.SetMass(9);
			playerScore.SetOffset(new Vector3(-0.2f, 5, 0));
			playerScore.SetAlignment(MetroAlign.Right);
            // Up to three characters use the very big font; longer tallies use the big one.
            playerScore.SetFont((playerStr.Length <= 3) ? MetroSkin.FontVeryBig : MetroSkin.FontBig);
			playerScore.AddOutline();
			s.Add(playerScore);

			MetroIcon vs = MetroIcon.Create(GameSpriteID.VS, 1.75f);
			vs.SetMass(2);
			vs.SetOffset(new Vector3(0, -2, 0));
			s.Add(vs);

            string opponentStr = mm.Matchup.Opponent.TotalWins.ToString();
            MetroLabel opponentScore = MetroLabel.Create(opponentStr);
            opponentScore.SetMass(9);
            opponentScore.SetOffset(new Vector3(0.3f, 5, 0));
            opponentScore.SetAlignment(MetroAlign.Left);
            opponentScore.SetFont((opponentStr.Length <= 3) ? MetroSkin.FontVeryBig : MetroSkin.FontBig);
            opponentScore.AddOutline();
            s.Add(opponentScore);
		}

		l.Add(MetroSpacer.Create(3));

		MetroLayout m = MetroLayout.Create(Direction.vertical);
		Add(m);

		m.Add(MetroSpacer.Create(4));

		MetroLayout bl = MetroLayout.Create(Direction.horizontal);
		bl.SetMass(5);
		m.Add(bl);

		// PLAYER
		{
            bl.Add(CreatePlayerInfoLayout(mm.PlayerInfo, "txt_endRunYou"));
		}

		// OPPONENT
		{
            // With no opponent matched yet, a pending text stands in for the name.
            bl.Add(CreatePlayerInfoLayout(mm.OpponentInfo, mm.OpponentInfo == null ? "txt_endRunPendingOpponent" : mm.OpponentInfo._displayName));
		}

		m.Add(MetroSpacer.Create(2));
        
        return l;
	}

    protected MetroLayout CreatePlayerInfoLayout(User user, string alias)
    {
        MetroLayout m = MetroLayout.Create(Direction.vertical);

        MetroIcon p = MetroWidgetPlayerPicture.Create(user, 6.8f, PictureSize.big);
        p.SetMass(11);
        m.Add(p);

        // A null or empty alias gives an empty label.
        MetroLabel l = MetroLabel.Create(!string.IsNullOrEmpty(alias) ? alias : string.Empty);
        l.SetMass(3);
        l.SetFont(MetroSkin.FontSmall);
        l.AddOutline();
        m.Add(l);

        m.Add(MetroSpacer.Create(5));

        return m;
    }

    protected MetroWidget CreateBackground()
    {
        MetroLayout m = MetroLayout.Create(Direction.horizontal);

        MetroIcon sp = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYER, 2f);
        sp.SetOffset(new Vector3(0, -3, 0));
        m.Add(sp);

        MetroIcon spl = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2f);
        spl.SetOffset(new Vector3(-10, 11, 0.25f));
        sp.Add(spl);

        spl.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));

        MetroIcon spr = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2f);
        spr.SetOffset(new Vector3(-10, 11, 0.25f));
        sp.Add(spr);

        // The second flag is tilted the other way and mirrored with an x scale of -1.
        spr.transform.localRotation  = Quaternion.Euler(new Vector3(0, 0, -45));
        spr.transform.localScale     = new Vector3(-1, 1, 1);

        return m;
    }

    protected override MetroLayout CreateBottomLayout()
	{
        MetroLayout l = MetroLayout.Create(Direction.horizontal);

        l.Add(CreateSoundFXButton().SetMass(2));
        l.Add(CreateMusicButton().SetMass(2));
        l.Add(MetroSpacer.Create(2));
        l.Add(CreateRetryButton().SetMass(3));
        l.Add(CreateResumeButton().SetMass(4));
        
        return l;
	}

    protected MetroWidget CreateRetryButton()
    {
        MultiplayerMatch mm = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;

        if (mm.Matchup.State == MatchupState.ACTIVE && !mm.Matchup.IsPreviousResult)
        {
            return MetroButtonBuy.Create("txt_endRunRetry", AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.GetRetryPrice(), Retry, true);
        }

        return MetroSpacer.Create();
    }

    #endregion

    /// <summary>
    /// The retry count continues from the higher of the local count and the match's saved count, so
    /// retries are never undercounted; for example, 1 locally and 2 saved gives 3. The game record
    /// is ended before the game resumes and reloads.
    /// </summary>
    void Retry()
    {
        if (!_retrying)
        {
            MultiplayerMatch mm = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;

            mm.Retry = true;
            mm.RetryCount = Mathf.Max(mm.RetryCount, mm.GetPlayerRetryCount()) + 1;

            GameEvents.OnGameRecordEnd(null, 0);
            
            AutoSingleton<PauseManager>.Instance.Resume();
            AutoSingleton<LoadingManager>.Instance.Reload();

            _retrying = true;
        }
    }
}
