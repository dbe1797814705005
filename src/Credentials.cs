/// <summary>
/// Holds one player's account identifiers and tokens: the game's own account values and those of
/// the linked Facebook, Game Center, Android game center and Google Play accounts. The constructor
/// sets all ten values, and they are read-only afterwards. Nothing is checked, so any of them may
/// be null or empty.
/// </summary>
public class Credentials {
	public string Rid { get; private set; }
	public string Pwd { get; private set; }
	public string Email { get; private set; }
	public string FacebookId { get; private set; }
	public string FacebookToken { get; private set; }
	public string FacebookNick { get; private set; }
	public string GameCenterId { get; private set; }
	public string AndroidGameCenterId { get; private set; }
	public string GooglePlayId { get; private set; }
	public string GooglePlayNick { get; private set; }

	public Credentials(string rid, string pwd, string email, string facebookId, string facebookToken, string facebookNick,
	                   string gameCenterId, string androidGameCenterId, string googlePlayId, string googlePlayNick) {
		Rid = rid;
		Pwd = pwd;
		Email = email;
		FacebookId = facebookId;
		FacebookToken = facebookToken;
		FacebookNick = facebookNick;
		GameCenterId = gameCenterId;
		AndroidGameCenterId = androidGameCenterId;
		GooglePlayId = googlePlayId;
		GooglePlayNick = googlePlayNick;
	}
}
