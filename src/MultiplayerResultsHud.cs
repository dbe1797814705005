using UnityEngine;

/// <summary>
/// The HUD while a match's replays play: who rides against whom, the pause button, and the skip
/// button that stops the show for the end screen.
/// </summary>
public class MultiplayerResultsHud : GameHud {

	private MultiplayerMatch _match;

	public void Setup(MultiplayerMatch match) {
		_match = match;
	}

	protected override void OnStart() {
		MetroLayout root = MetroLayout.Create(Direction.vertical);
		Add(root);
		MetroLayout top = MetroLayout.Create(Direction.horizontal);
		root.Add(top);
		top.Add(CreatePauseButton());
		MetroLabel players = MetroLabel.Create(_match.PlayerInfo._displayName + " - " + ((_match.OpponentInfo == null) ? "txt_endRunPendingOpponent".Localize() : _match.OpponentInfo._displayName));
		players.AddOutline();
		top.Add(players.SetMass(4f));
		MetroButton skip = MetroSkin.CreateMenuButton("txt_endRunSkip", MenuSpriteID.ICONSKIP, 1f, false);
		skip.OnButtonClicked += delegate {
			AutoSingleton<MultiplayerResultsManager>.Instance.StopShow();
		};
		top.Add(skip);
		root.Add(MetroSpacer.Create(6f));
		base.OnStart();
	}

	protected override MetroMenuPage CreatePauseMenu() {
		return MetroMenuPage.Create<MetroMenuMultiplayerPause>();
	}
}
