using System.Collections;
using UnityEngine;

/// <summary>
/// The local leaderboard of a type: the player's best score kept on this device.
/// </summary>
public class MetroPanelLeaderboards : MetroLayout {

	public static MetroPanelLeaderboards Create(LeaderboardType type) {
		MetroPanelLeaderboards panel = new GameObject("MetroPanelLeaderboards").AddComponent<MetroPanelLeaderboards>();
		panel._direction = Direction.horizontal;
		Hashtable entry = Preference.GetString("LocalLeaderboards", "{}").hashtableFromJson().ExtractHashtable(type.ToString(), new Hashtable());
		panel.Add(MetroIcon.Create(GameSpriteID.ICONLEADERBOARD, 1f));
		panel.Add(MetroLabel.Create("txt_otherYou"));
		panel.Add(MetroLabel.Create(entry.ExtractLong("score", 0L).ToString()));
		return panel;
	}
}
