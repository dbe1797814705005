using UnityEngine;

/// <summary>
/// A multiplayer turn's HUD: the opponent and the distance to beat above the meters, the pause
/// button and the arrows. After a run that did not beat the opponent, the retry button shows for a
/// few seconds while this HUD is on top.
/// </summary>
public class MultiplayerGameHud : GameHud {

	private const float RETRY_SHOW_TIME = 3f;

	private BikeController _bike;
	private MultiplayerMatch _match;
	private MetroSpacer _retrySpace;
	private MetroButtonBuy _retry;
	private Duration _retryShown;

	public void Setup(BikeController bike, MultiplayerMatch match) {
		_bike = bike;
		_match = match;
	}

	protected override void OnStart() {
		string opponent = (_match.OpponentInfo == null) ? "txt_endRunPendingOpponent".Localize() : _match.OpponentInfo._displayName;
		MetroLabel toBeat = MetroLabel.Create((_match.GetOpponentScore() > 0) ? opponent + ": " + _match.GetOpponentScore() + " m" : opponent);
		toBeat.AddOutline();
		_retrySpace = MetroSpacer.Create(6f);
		CreateLayout(_bike, toBeat).Add(_retrySpace);
		base.OnStart();
	}

	protected override MetroMenuPage CreatePauseMenu() {
		return MetroMenuPage.Create<MetroMenuMultiplayerPause>();
	}

	protected override void OnMenuUpdate() {
		UpdateMeters(_bike, _match.GameMode);
		if (_retry != null && _retryShown.IsDone() && AutoSingleton<MetroMenuStack>.Instance.Peek() == this) {
			_retry.Destroy();
			_retry = null;
		}
	}

	public void ShowRetryButton() {
		_retry = MetroButtonBuy.Create("txt_endRunRetry", _match.GetRetryPrice(), Retry, true, false, MenuSpriteID.ICONRESTART);
		_retry.SetStyle(MetroStyle.Highlight);
		_retrySpace.Add(_retry);
		_retrySpace.Reflow();
		_retryShown = new Duration(RETRY_SHOW_TIME);
	}

	public bool IsButtonRetryShown() {
		return _retry != null;
	}

	/// <summary>
	/// As the end screen's retry: the price paid, the race starts again with one more retry.
	/// </summary>
	private void Retry() {
		int retries = Mathf.Max(_match.RetryCount, _match.GetPlayerRetryCount()) + 1;
		GameEvents.OnRetryPurchased(retries, _match.GetRetryPrice());
		_match.Retry = true;
		_match.RetryCount = retries;
		_retryShown = new Duration(float.MaxValue);
		AutoSingleton<LoadingManager>.Instance.Reload();
	}
}
