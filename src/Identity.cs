/// <summary>
/// Bundles a rid and pwd, fixed at construction and read only through Rid() and Pwd(), with Google,
/// Facebook and Game Center IDs that stay publicly settable.
/// </summary>
public class Identity {
	public string GoogleId;
	public string FacebookId;
	public string GameCenterId;
	private string _rid;
	private string _pwd;

	public Identity(string rid, string pwd, string googleId, string facebookId, string gameCenterId) {
		_rid = rid;
		_pwd = pwd;
		GoogleId = googleId;
		FacebookId = facebookId;
		GameCenterId = gameCenterId;
	}

	public string Rid() {
		return _rid;
	}

	public string Pwd() {
		return _pwd;
	}
}
