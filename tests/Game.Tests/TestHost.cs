using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Starts each test on a fresh engine, as a new run of the game: no objects, empty prefs, the game's
/// resources, no listeners left on the static event hubs, no cached save, an empty server stand-in.
/// </summary>
public static class TestHost {

	public static readonly string Root = FindRoot();

	public static void Fresh() {
		Host.Reset();
		Host.LogLevel = 2;
		Host.ResourcesFolder = Path.Combine(Root, "002_part", "Resources");
		Host.PrefsPath = null;
		foreach (Type hub in new[] { typeof(GameEvents), typeof(SystemEvents), typeof(BackendEvents), typeof(BackendCloudEvents), typeof(FacebookEvents), typeof(AdEvents) }) {
			foreach (FieldInfo field in hub.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)) {
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		typeof(Preference).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		GameServer.Configs.Clear();
	}

	/// <summary>Starts the game as the first scene does.</summary>
	public static void Start() {
		new GameObject("Start", typeof(GameStartup));
		Host.Step();
	}

	private static string FindRoot([CallerFilePath] string source = "") {
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
	}
}
