// Stands in for the Google Play games plugin's player record (GPGPlayerInfo).
public class GPGPlayerInfo {
	public string playerId;
	public string name;
}
