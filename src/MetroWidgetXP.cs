using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The player's level and XP. SetNewValue counts the XP up to a new level over a second, stopping at
/// each level reached to raise OnLevelUp until its handler says it is done; EndAnimation jumps to the
/// end and raises the level-ups not raised yet, one after the other.
/// </summary>
public class MetroWidgetXP : MetroLayout {

	private const float ANIMATION_TIME = 1f;

	public event Action<int, Action<Level>> OnLevelUp;

	private Level _level;
	private MetroLabel _label;

	public bool IsAnimating { get; private set; }

	public static MetroWidgetXP Create(Level level) {
		MetroWidgetXP widget = new GameObject("MetroWidgetXP").AddComponent<MetroWidgetXP>();
		widget._direction = Direction.horizontal;
		widget._label = MetroLabel.Create(string.Empty);
		widget.Add(widget._label);
		widget.Show(level);
		return widget;
	}

	public void SetNewValue(Level level) {
		IsAnimating = true;
		StartCoroutine(AnimateCR(level));
	}

	public void EndAnimation(Level from, Level to) {
		StopAllCoroutines();
		int reached = Mathf.Max(from.Value, _level.Value);
		Show(to);
		IsAnimating = false;
		RaiseLevelUps(reached, to.Value);
	}

	private void RaiseLevelUps(int reached, int target) {
		if (reached < target && OnLevelUp != null) {
			OnLevelUp(reached + 1, delegate { RaiseLevelUps(reached + 1, target); });
		}
	}

	private IEnumerator AnimateCR(Level to) {
		int from = _level.GetXP();
		Duration delay = new Duration(ANIMATION_TIME);
		do {
			yield return null;
			int xp = Mathf.RoundToInt(Mathf.Lerp(from, to.GetXP(), delay.Value01()));
			while (Database.LevelsDB.GetLevelForXP(xp) > _level.Value) {
				int level = _level.Value + 1;
				Show(new Level(level, Database.LevelsDB.GetLevelConfig(level).XP));
				bool handled = OnLevelUp == null;
				if (!handled) {
					OnLevelUp(level, delegate { handled = true; });
				}
				while (!handled) {
					yield return null;
				}
			}
			Show(new Level(_level.Value, xp));
		} while (_level.GetXP() < to.GetXP());
		IsAnimating = false;
	}

	private void Show(Level level) {
		_level = level;
		_label.SetText("txt_statusBarLevel".Localize(level.Value, level.GetXP()));
	}
}
