// Stand-in for the Unity engine's services: Application, Debug, Time, Input, Screen, Resources, PlayerPrefs, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		internal static string _level = "";
		internal static readonly List<string> _levels = new List<string>();
		public static void Quit() { Host.QuitRequested = true; }
		public static void LoadLevel(string name) {
			Host._pendingLevel = name;
			if (!Host._inFrame) Host.LoadLevelNow();
		}
		public static string loadedLevelName { get { return _level; } }
		public static int loadedLevel { get { return _levels.IndexOf(_level); } }
		public static bool isLoadingLevel { get { return Host._pendingLevel != null; } }
		/// <summary>
		/// Always false in this stub, while Unity reports true when the game runs inside the
		/// editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed at local-area reachability whatever the real network state, unlike Unity, which
		/// reports the device's current connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Only logs the URL, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug {
		static void Write(int level, string prefix, object message) {
			if (level >= Host.LogLevel) Console.Out.WriteLine(prefix + " " + message);
		}
		public static void Log(object message) { Write(0, "[log]", message); }
		public static void Log(object message, Object context) { Write(0, "[log]", message); }
		public static void LogWarning(object message) { Write(1, "[warning]", message); }
		public static void LogWarning(object message, Object context) { Write(1, "[warning]", message); }
		public static void LogError(object message) { Write(2, "[error]", message); }
		public static void LogError(object message, Object context) { Write(2, "[error]", message); }
		public static void LogException(Exception e) { Host.ReportException(e); }
	}

	public static class Time {
		internal static double _time, _fixedTime, _realtime;
		internal static float _delta, _unscaledDelta;
		internal static int _frame;
		internal static bool _inFixed;
		static float _scale = 1, _fixedDelta = 1f / 60f;

		internal static void Reset() { _time = _fixedTime = _realtime = 0; _delta = _unscaledDelta = 0; _frame = 0; _inFixed = false; _scale = 1; _fixedDelta = 1f / 60f; }
		internal static void NewFrame(float frameTime) {
			_frame++;
			_unscaledDelta = frameTime;
			_realtime += frameTime;
			_delta = frameTime * _scale;
			_time += _delta;
		}
		public static float time { get { return (float)(_inFixed ? _fixedTime : _time); } }
		public static float deltaTime { get { return _inFixed ? _fixedDelta : _delta; } }
		public static float fixedTime { get { return (float)_fixedTime; } }
		public static float fixedDeltaTime { get { return _fixedDelta; } set { _fixedDelta = value; } }
		public static float timeScale { get { return _scale; } set { _scale = Math.Max(0, value); } }
		public static float unscaledDeltaTime { get { return _unscaledDelta; } }
		public static float unscaledTime { get { return (float)_realtime; } }
		/// <summary>
		/// Advances only by the frame times given to NewFrame, so it stays constant within a frame,
		/// while Unity reads the real clock on each call.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)_realtime; } }
		/// <summary>
		/// Returns the same value as time in this stub, whereas Unity counts this from the most
		/// recent level load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get { return _frame; } }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		// host requests
		internal static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _pressed = new HashSet<KeyCode>();
		internal static readonly List<Vector2> _taps = new List<Vector2>();
		internal static readonly Dictionary<int, Vector2> _fingers = new Dictionary<int, Vector2>();
		// this frame's state
		static HashSet<KeyCode> _now = new HashSet<KeyCode>(), _prev = new HashSet<KeyCode>();
		static Dictionary<int, Vector2> _touchNow = new Dictionary<int, Vector2>(), _touchPrev = new Dictionary<int, Vector2>();
		static Touch[] _touches = new Touch[0];
		static Vector3 _mouse;

		internal static void Reset() {
			_held.Clear(); _pressed.Clear(); _taps.Clear(); _fingers.Clear();
			_now.Clear(); _prev.Clear(); _touchNow.Clear(); _touchPrev.Clear();
			_touches = new Touch[0];
			_mouse = Vector3.zero;
		}
		internal static void NewFrame() {
			_prev = _now;
			_now = new HashSet<KeyCode>(_held.Concat(_pressed));
			_pressed.Clear();
			_touchPrev = _touchNow;
			_touchNow = new Dictionary<int, Vector2>(_fingers);
			foreach (Vector2 t in _taps) {
				int id = 0;
				while (_touchNow.ContainsKey(id) || _touchPrev.ContainsKey(id)) id++;
				_touchNow[id] = t;
			}
			_taps.Clear();
			var list = new List<Touch>();
			foreach (var t in _touchNow) {
				Vector2 old;
				bool had = _touchPrev.TryGetValue(t.Key, out old);
				list.Add(new Touch { fingerId = t.Key, position = t.Value, deltaPosition = had ? t.Value - old : Vector2.zero, deltaTime = Time.unscaledDeltaTime, tapCount = 1,
					phase = !had ? TouchPhase.Began : t.Value == old ? TouchPhase.Stationary : TouchPhase.Moved });
			}
			foreach (var t in _touchPrev)
				if (!_touchNow.ContainsKey(t.Key)) list.Add(new Touch { fingerId = t.Key, position = t.Value, tapCount = 1, phase = TouchPhase.Ended });
			_touches = list.OrderBy(t => t.fingerId).ToArray();
			if (_touches.Length > 0) _mouse = _touches[0].position;
		}

		public static bool GetKey(KeyCode key) { return _now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _now.Contains(key) && !_prev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !_now.Contains(key) && _prev.Contains(key); }
		public static bool anyKeyDown { get { return _now.Any(k => !_prev.Contains(k)) || GetMouseButtonDown(0); } }
		public static bool GetMouseButton(int button) { return button == 0 && _touchNow.Count > 0; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _touchNow.Count > 0 && _touchPrev.Count == 0; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _touchNow.Count == 0 && _touchPrev.Count > 0; }
		public static Vector3 mousePosition { get { return _mouse; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		public static float dpi { get; internal set; } = 160;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public class TextAsset : Object {
		internal byte[] _bytes;
		public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes); } }
		public byte[] bytes { get { return _bytes; } }
		public override string ToString() { return text; }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> _blanks = new Dictionary<string, Object>();
		static readonly string[] _exts = { "", ".txt", ".json", ".bytes", ".xml", ".csv" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			Object found;
			if (Host._prefabs.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
			if (type.IsAssignableFrom(typeof(TextAsset)) && Host.ResourcesFolder != null)
				foreach (string ext in _exts) {
					string file = Path.Combine(Host.ResourcesFolder, path + ext);
					if (File.Exists(file)) return new TextAsset { _name = Path.GetFileName(path), _bytes = File.ReadAllBytes(file) };
				}
			if (type == typeof(Object)) type = typeof(GameObject);
			if (typeof(Component).IsAssignableFrom(type)) return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
			if (type == typeof(TextAsset) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			string key = type.FullName + ":" + path;
			// For a GameObject or other concrete non-text type, a path with no matching prefab
			// still yields an empty object of that type, created once and cached per type and
			// path, where Unity's Resources.Load returns null for a missing asset.
			if (!_blanks.TryGetValue(key, out found)) {
				found = type == typeof(GameObject) ? new GameObject(path, true) : (Object)Activator.CreateInstance(type, true);
				found._name = path;
				_blanks[key] = found;
			}
			return found;
		}
	}

	public static class PlayerPrefs {
		internal static string _path;
		internal static Dictionary<string, Dictionary<string, JsonElement>> _data;

		static Dictionary<string, JsonElement> Table(string kind) {
			if (_data == null) {
				_data = null;
				if (_path != null && File.Exists(_path))
					_data = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(_path));
				_data = _data ?? new Dictionary<string, Dictionary<string, JsonElement>>();
				foreach (string k in new[] { "int", "float", "string" }) if (!_data.ContainsKey(k)) _data[k] = new Dictionary<string, JsonElement>();
			}
			return _data[kind];
		}
		static void Set(string kind, string key, object value) {
			Table("int").Remove(key); Table("float").Remove(key); Table("string").Remove(key);
			Table(kind)[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void SetInt(string key, int value) { Set("int", key, value); }
		public static void SetFloat(string key, float value) { Set("float", key, value); }
		public static void SetString(string key, string value) { Set("string", key, value); }
		public static int GetInt(string key, int defaultValue = 0) { JsonElement e; return Table("int").TryGetValue(key, out e) ? e.GetInt32() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { JsonElement e; return Table("float").TryGetValue(key, out e) ? e.GetSingle() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { JsonElement e; return Table("string").TryGetValue(key, out e) ? e.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Table("int").ContainsKey(key) || Table("float").ContainsKey(key) || Table("string").ContainsKey(key); }
		public static void DeleteKey(string key) { Table("int").Remove(key); Table("float").Remove(key); Table("string").Remove(key); Save(); }
		public static void DeleteAll() { Table("int"); foreach (var t in _data.Values) t.Clear(); Save(); }
		public static void Save() {
			Table("int");
			if (_path != null) File.WriteAllText(_path, JsonSerializer.Serialize(_data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public struct LayerMask {
		static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) {
			int i = _names.IndexOf(layerName);
			// An unknown name is appended and given the next index while fewer than 32 names
			// exist, whereas Unity returns -1 for a layer name that is not defined.
			if (i < 0 && _names.Count < 32) { _names.Add(layerName); i = _names.Count - 1; }
			return i;
		}
	}
}
