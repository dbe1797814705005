using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts each test on a fresh engine, as a new run of the game: no objects, empty prefs, the game's
/// resources, no listeners left on the static event hubs, an empty server stand-in.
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
		GameServer.Configs.Clear();
	}

	/// <summary>Starts the game as the first scene does.</summary>
	public static void Start() {
		new GameObject("Start", typeof(GameStartup));
		Host.Step();
	}

	private static string FindRoot() {
		string dir = AppContext.BaseDirectory;
		while (dir != null && !File.Exists(Path.Combine(dir, "Game.csproj"))) {
			dir = Path.GetDirectoryName(dir);
		}
		return dir ?? Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "../../../../.."));
	}
}
