/// <summary>
/// The game's session with its server: the player signs in with the credentials kept in the
/// preferences, under the name the other players see.
/// </summary>
public class BackendManager : AutoSingleton<BackendManager> {

	public bool ArePlayerCredentialsValid() {
		Credentials c = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();
		string name = !string.IsNullOrEmpty(c.FacebookNick) ? c.FacebookNick : !string.IsNullOrEmpty(c.GooglePlayNick) ? c.GooglePlayNick : "Rider " + c.Rid.Substring(0, 4);
		return GameServer.SignIn(c.Rid, c.Pwd, name);
	}
}
