// Stand-in for the game's server: an in-process store the game's client calls reach instead of
// the network. Whoever plays the server's part (the example, a test) puts content into it.
using System.Collections;
using System.Collections.Generic;

public static partial class GameServer {

	/// <summary>
	/// Config content by config ID, as the server's config snapshot serves it.
	/// </summary>
	public static Dictionary<string, string> Configs = new Dictionary<string, string>();

	public static void PutConfig(string configId, string content) {
		Configs[ configId ] = content;
	}

	/// <summary>
	/// The players' cloud copies by social ID, as JSON: {"PrivateData": {...}, "PublicData": {...}}.
	/// </summary>
	public static Dictionary<string, string> CloudProfiles = new Dictionary<string, string>();

	public static void PutProfile(string socialId, Hashtable privateData, Hashtable publicData) {
		CloudProfiles[ socialId ] = new Hashtable { { "PrivateData", privateData }, { "PublicData", publicData } }.toJson();
	}

	public static Hashtable GetProfile(string socialId) {
		string json;
		return CloudProfiles.TryGetValue(socialId, out json) ? json.hashtableFromJson() : null;
	}
}
