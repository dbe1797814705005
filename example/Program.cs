using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: plays the engine's role as Unity would. It points the engine stand-in at the game's
/// resources, registers the editor's prefabs, creates the first scene's object with the start component,
/// runs the frame loop and passes the user's steps from the command line:
///   --prefs FILE            where PlayerPrefs are kept (default: a file in the temp folder)
///   --server ID=FILE        puts the config ID with FILE's tab-separated content on the server stand-in
///   run:SECONDS             runs the game for SECONDS of game time
///   tap:X,Y                 taps the screen at X,Y (pixels, origin bottom left)
///   key:NAME                presses a key (Escape, Space, R, LeftArrow...)
///   hold:NAME / release:NAME holds or releases a key
///   touch:X,Y / untouch     holds or releases a touch
///   pause:SECONDS           suspends the app for SECONDS of real time, then resumes it
///   server:ID=FILE          as --server, while the game runs
///   screen                  prints what is on the screen
///   opponent:NAME,SCORE[,FILE]  another player, on the server stand-in, sends its turn (replay JSON in
///                           FILE): in its match waiting for it, else in a new random match for the player
///   cloud:FILE              puts another device's saved game (a prefs file the example wrote) on the server
///                           stand-in as the cloud copy under the IDs the Google Play and Facebook stand-ins give
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		string root = FindRoot();
		string prefs = Path.Combine(Path.GetTempPath(), "bikegame-prefs.json");
		int i = 0;
		for (; i < args.Length && args[i].StartsWith("--"); i += 2) {
			if (args[i] == "--prefs") {
				prefs = args[i + 1];
			} else if (args[i] == "--server") {
				string[] pair = args[i + 1].Split('=', 2);
				GameServer.PutConfig(pair[0], File.ReadAllText(pair[1]));
			}
		}
		Host.ResourcesFolder = Path.Combine(root, "Resources");
		Host.PrefsPath = prefs;
		Prefabs.Register();
		new GameObject("Start", typeof(GameStartup));
		Host.Step();
		for (; i < args.Length && !Host.QuitRequested; i++) {
			Console.WriteLine("> " + args[i]);
			Do(args[i]);
		}
		if (Host.QuitRequested) {
			Console.WriteLine("(the game quit)");
		}
		return 0;
	}

	private static void Do(string step) {
		string[] parts = step.Split(':', 2);
		string arg = parts.Length > 1 ? parts[1] : string.Empty;
		switch (parts[0]) {
		case "run":
			Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "tap":
			float[] xy = Array.ConvertAll(arg.Split(','), s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
			Host.Tap(xy[0], xy[1]);
			Host.Step();
			break;
		case "key":
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			Host.Step();
			break;
		case "hold":
		case "release":
			Host.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), arg), parts[0] == "hold");
			break;
		case "touch":
			float[] t = Array.ConvertAll(arg.Split(','), s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
			Host.HoldTouch(0, t[0], t[1]);
			break;
		case "untouch":
			Host.ReleaseTouch(0);
			break;
		case "pause":
			Host.SendApplicationPause(true);
			System.Threading.Thread.Sleep((int)(1000 * float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)));
			Host.SendApplicationPause(false);
			Host.Step();
			break;
		case "opponent":
			string[] o = arg.Split(',');
			GameServer.PlayOpponentTurn(o[0], int.Parse(o[1]), o.Length > 2 ? File.ReadAllText(o[2]) : null);
			break;
		case "server":
			string[] config = arg.Split('=', 2);
			GameServer.PutConfig(config[0], File.ReadAllText(config[1]));
			break;
		case "cloud":
			System.Collections.Hashtable saved = File.ReadAllText(arg).hashtableFromJson().ExtractHashtable("string").ExtractString("Preference").hashtableFromJson();
			foreach (string socialId in new[] { "g-" + Environment.UserName, "fb-" + Environment.UserName }) {
				GameServer.PutProfile(socialId, saved, new System.Collections.Hashtable());
			}
			break;
		case "screen":
			Console.Write(Host.ListScreen());
			break;
		default:
			Console.WriteLine("unknown step: " + step);
			break;
		}
	}

	private static string FindRoot() {
		string dir = AppContext.BaseDirectory;
		while (dir != null && !File.Exists(Path.Combine(dir, "Game.csproj"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return dir ?? Directory.GetCurrentDirectory();
	}
}
