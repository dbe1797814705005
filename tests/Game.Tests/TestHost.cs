using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts each test on a fresh engine, as a new run of the game: no objects, empty prefs, the game's
/// resources, no listeners left on the static event hubs, no cached save, nobody signed in, an empty
/// server stand-in; and drives it as a person would.
/// </summary>
public static class TestHost {

	public static readonly string Root = FindRoot();

	public static void Fresh() {
		Host.Reset();
		Host.LogLevel = 2;
		Host.ResourcesFolder = Path.Combine(Root, "Resources");
		Host.PrefsPath = null;
		foreach (Type hub in new[] { typeof(GameEvents), typeof(SystemEvents), typeof(BackendEvents), typeof(BackendCloudEvents), typeof(FacebookEvents), typeof(AdEvents) }) {
			foreach (FieldInfo field in hub.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)) {
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		typeof(Preference).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		PlayGameServices.signOut();
		typeof(FacebookSdk).GetProperty("IsLoggedIn").SetValue(null, false);
		StoreBilling.Paid = false;
		GameServer.Configs.Clear();
		GameServer.Matchups.Clear();
		GameServer.Players.Clear();
		GameServer.Replays.Clear();
		GameServer.CloudProfiles.Clear();
	}

	/// <summary>Starts the game as the first scene does.</summary>
	public static void Start() {
		new GameObject("Start", typeof(GameStartup));
		Host.Step();
	}

	/// <summary>Starts the game with the editor's prefabs and the bundled key values, some changed on the server.</summary>
	public static void Boot(params string[] keyValues) {
		Fresh();
		Prefabs.Register();
		string content = (string)File.ReadAllText(Path.Combine(Root, "Resources", "KeyValues")).hashtableFromJson()["Content"];
		for (int i = 0; i < keyValues.Length; i += 2) {
			content = string.Join("\n", content.Split('\n').Select(l => l.StartsWith(keyValues[i] + "\t") ? keyValues[i] + "\t" + keyValues[i + 1] : l));
		}
		GameServer.PutConfig("KeyValues", content);
		Start();
	}

	public static void RunUntil(Func<bool> done, float seconds) {
		for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) {
			Host.Step();
		}
		Assert.True(done());
	}

	/// <summary>Taps what the screen listing shows, e.g. `text "Back"`.</summary>
	public static void TapOn(string what) {
		string line = Host.ListScreen().Split('\n').First(l => l.StartsWith(what + " at ("));
		string[] xy = line.Substring(line.LastIndexOf('(') + 1).TrimEnd(')').Split(", ");
		Host.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		Host.RunFrames(2);
	}

	public static void Press(KeyCode key) {
		Host.PressKey(key);
		Host.RunFrames(2);
	}

	private static string FindRoot([CallerFilePath] string source = "") {
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
	}
}
