/// <summary>
/// The game's session with its server: the player signs in with the credentials kept in the
/// preferences, under the name the other players see.
/// </summary>
public class BackendManager : AutoSingleton<BackendManager> {

	public bool ArePlayerCredentialsValid() {
		Credentials credentials = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();
		string name = !string.IsNullOrEmpty(credentials.FacebookNick) ? credentials.FacebookNick : !string.IsNullOrEmpty(credentials.GooglePlayNick) ? credentials.GooglePlayNick : "Rider " + credentials.Rid.Substring(0, 4);
		return GameServer.SignIn(credentials.Rid, credentials.Pwd, name);
	}
}
