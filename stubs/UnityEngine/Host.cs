// Stand-in for the Unity engine's player loop. HOST-ONLY: the members of Host are called by the host program
// (example/) and the tests, never by game code. They play what the Unity player does: run frames with
// simulated deterministic time, inject input, set the screen, register the editor's prefabs, list the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> _scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> _pendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, Object> _prefabs = new Dictionary<string, Object>();
		internal static bool _inFrame, _inEndOfFrame, _quitSent;
		internal static int _fixedStep;
		internal static string _pendingLevel;

		/// <summary>Seconds of game time one Step() simulates (default 1/60 = one fixed step per frame).</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>Folder Resources.Load reads text assets from.</summary>
		public static string ResourcesFolder;
		/// <summary>0 all logs, 1 warnings and errors, 2 errors only, 3 nothing.</summary>
		public static int LogLevel;
		/// <summary>Set by Application.Quit(); the host's loop stops.</summary>
		public static bool QuitRequested;
		/// <summary>Exceptions thrown by game code inside messages and coroutines (caught and printed).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>JSON file PlayerPrefs live in (null: memory only).</summary>
		public static string PrefsPath {
			get { return PlayerPrefs._path; }
			set { PlayerPrefs._path = value; PlayerPrefs._data = null; }
		}

		/// <summary>Destroys every object, resets time, input, screen, prefabs and random seed.</summary>
		public static void Reset() {
			foreach (GameObject g in _scene.ToArray()) if (g._transform._parent is null) DestroyNow(g);
			_scene.Clear(); _behaviours.Clear(); _coroutines.Clear(); _pendingDestroy.Clear(); _prefabs.Clear();
			Resources._blanks.Clear();
			PhysicsWorld.Clear();
			Physics._ignored.Clear();
			Time.Reset();
			Input.Reset();
			SetScreen(960, 640);
			PlayerPrefs._data = null;
			UnityEngine.Random.seed = 0;
			Exceptions.Clear();
			QuitRequested = _quitSent = _inFrame = false;
			_fixedStep = 0;
			_pendingLevel = null;
			Application._level = "";
		}

		/// <summary>Makes a GameObject hierarchy (built under an inactive root, so no messages ran) a prefab that
		/// Resources.Load(path) returns; any other engine object (material, clip...) is served as it is.</summary>
		public static void RegisterPrefab(string path, Object asset) {
			if (asset is GameObject go) {
				foreach (GameObject g in go.Hierarchy().ToList()) {
					g._template = true;
					_scene.Remove(g);
					foreach (Component c in g._components) { Unregister(c); if (c is MonoBehaviour mb) StopCoroutines(mb, x => true); }
				}
				go._transform._parent?._children.Remove(go._transform);
				go._transform._parent = null;
				go._activeSelf = true;
			}
			_prefabs[path] = asset;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void PressKey(KeyCode key) { Input._pressed.Add(key); }
		public static void HoldKey(KeyCode key, bool down) { if (down) Input._held.Add(key); else Input._held.Remove(key); }
		public static void Tap(float x, float y) { Input._taps.Add(new Vector2(x, y)); }
		public static void HoldTouch(int fingerId, float x, float y) { Input._fingers[fingerId] = new Vector2(x, y); }
		public static void ReleaseTouch(int fingerId) { Input._fingers.Remove(fingerId); }

		/// <summary>Sends OnApplicationPause(paused) to every active component.</summary>
		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void RunFrames(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }
		public static void Run(float seconds) { RunFrames((int)Math.Round(seconds / FrameTime)); }

		/// <summary>One frame: Start, FixedUpdate + physics (per fixed step), Update, coroutines, LateUpdate, destroys, scene load.</summary>
		public static void Step() {
			_inFrame = true;
			Time.NewFrame(FrameTime);
			Input.NewFrame();
			RunStarts();
			while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-7) {
				Time._fixedTime += Time.fixedDeltaTime;
				_fixedStep++;
				Time._inFixed = true;
				SendAll("FixedUpdate");
				PhysicsWorld.Step(Time.fixedDeltaTime);
				ResumeCoroutines(c => c._wait is WaitForFixedUpdate && _fixedStep > c._fixedStep);
				Time._inFixed = false;
			}
			RunStarts();
			SendAll("Update");
			ResumeCoroutines(c => Time.frameCount > c._frame && (c._wait is WaitForSeconds ? Time._time >= c._until - 1e-6 : !(c._wait is WaitForFixedUpdate || c._wait is WaitForEndOfFrame)));
			SendAll("LateUpdate");
			_inEndOfFrame = true;
			ResumeCoroutines(c => c._wait is WaitForEndOfFrame && Time.frameCount > c._frame);
			_inEndOfFrame = false;
			foreach (var p in _pendingDestroy.ToArray())
				if (p.Value <= Time._time + 1e-7) { _pendingDestroy.Remove(p); if (!Object.IsNull(p.Key)) DestroyNow(p.Key); }
			_inFrame = false;
			if (_pendingLevel != null) LoadLevelNow();
			if (QuitRequested && !_quitSent) { _quitSent = true; Broadcast("OnApplicationQuit", null); }
		}

		/// <summary>What a person would see: visible texts and sprites with their world positions, top to bottom, left to right.</summary>
		public static string ListScreen() {
			var items = new List<Tuple<float, float, string>>();
			foreach (GameObject g in _scene.ToArray()) {
				if (!g.activeInHierarchy) continue;
				Renderer r = g.GetComponent<Renderer>();
				if (!(r is null) && !r.enabled) continue;
				var tm = g.GetComponent<TextMesh>();
				var sr = r as SpriteRenderer;
				string what = !(tm is null) && !string.IsNullOrEmpty(tm.text) && tm.color.a > 0 ? "text \"" + tm.text.Replace("\n", "\\n") + "\""
					: !(sr is null) && !(sr.sprite is null) && sr.color.a > 0 ? "sprite " + sr.sprite.name : null;
				if (what == null) continue;
				Vector3 p = g._transform.position;
				items.Add(Tuple.Create((float)Math.Round(p.x, 1), (float)Math.Round(p.y, 1), what));
			}
			var sb = new StringBuilder();
			foreach (var i in items.OrderByDescending(i => i.Item2).ThenBy(i => i.Item1))
				sb.Append(i.Item3).Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", i.Item1, i.Item2)).Append('\n');
			return sb.ToString();
		}

		// ---- engine internals ----

		internal static void ReportException(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Console.Error.WriteLine("[error] " + e);
		}

		internal static void Register(Component c) {
			if (c is MonoBehaviour mb) _behaviours.Add(mb);
			PhysicsWorld.Add(c);
		}
		internal static void Unregister(Component c) {
			if (c is MonoBehaviour mb) _behaviours.Remove(mb);
			PhysicsWorld.Remove(c);
		}

		internal static void Activate(MonoBehaviour mb) {
			if (!mb._go.activeInHierarchy || mb._destroyed) return;
			if (!mb._awoken) { mb._awoken = true; Messages.Send(mb, "Awake", null); }
			if (mb._enabled && !mb._live && !mb._destroyed && mb._go.activeInHierarchy) { mb._live = true; Messages.Send(mb, "OnEnable", null); }
		}
		internal static void Deactivate(MonoBehaviour mb) {
			if (!mb._live) return;
			mb._live = false;
			Messages.Send(mb, "OnDisable", null);
		}
		internal static void ActivationChanged(GameObject root, bool active) {
			foreach (GameObject g in root.Hierarchy().ToList()) {
				if (g.activeInHierarchy != active) continue;
				foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToArray()) {
					if (active) Activate(mb);
					else { Deactivate(mb); StopCoroutines(mb, c => true); }
				}
			}
		}

		internal static void DestroyNow(Object o) {
			if (o._destroyed) return;
			if (o is GameObject go) {
				var all = go.Hierarchy().ToList();
				var mbs = all.SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour mb in mbs) Deactivate(mb);
				foreach (MonoBehaviour mb in mbs) if (mb._awoken) Messages.Send(mb, "OnDestroy", null);
				foreach (GameObject g in all) {
					foreach (Component c in g._components) Kill(c);
					g._destroyed = true;
					_scene.Remove(g);
				}
				go._transform._parent?._children.Remove(go._transform);
			} else if (o is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			} else if (o is Component c) {
				if (c is MonoBehaviour mb) {
					Deactivate(mb);
					if (mb._awoken) Messages.Send(mb, "OnDestroy", null);
				}
				Kill(c);
				c._go._components.Remove(c);
			} else o._destroyed = true;
		}
		static void Kill(Component c) {
			c._destroyed = true;
			Unregister(c);
			if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
		}

		internal static IEnumerable<Object> FindAll(Type type) {
			foreach (GameObject g in _scene.ToArray()) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g._components) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Sends a message (e.g. OnCollisionEnter with its Collision) to the enabled behaviours of an active object.
		internal static void SendTo(GameObject go, string message, object arg) {
			if (go._destroyed || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray()) if (mb._live) Messages.Send(mb, message, arg);
		}
		internal static void Broadcast(string message, object arg) {
			foreach (MonoBehaviour mb in _behaviours.ToArray()) if (mb._live) Messages.Send(mb, message, arg);
		}
		static void SendAll(string message) {
			foreach (MonoBehaviour mb in _behaviours.ToArray()) if (mb._live && mb._started) Messages.Send(mb, message, null);
		}
		static void RunStarts() {
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._live && !mb._started) { mb._started = true; Messages.Send(mb, "Start", null); }
		}

		internal static void LoadLevelNow() {
			string level = _pendingLevel;
			_pendingLevel = null;
			foreach (GameObject g in _scene.ToArray())
				if (!g._destroyed && g._transform._parent is null && !g._dontDestroy) DestroyNow(g);
			Application._level = level;
			if (!Application._levels.Contains(level)) Application._levels.Add(level);
			// The index sent is the level's position in Application._levels, where a level not yet
			// listed is appended, rather than Unity's build index.
			Broadcast("OnLevelWasLoaded", Application._levels.IndexOf(level));
		}

		// ---- coroutines ----

		internal static void Advance(Coroutine c) {
			if (c._done) return;
			bool more;
			try { more = c._routine.MoveNext(); } catch (Exception ex) { ReportException(ex); more = false; }
			if (c._done) return;
			if (!more) { Finish(c); return; }
			object y = c._routine.Current;
			c._frame = _inEndOfFrame || !(y is WaitForEndOfFrame) ? Time.frameCount : Time.frameCount - 1;
			c._fixedStep = _fixedStep;
			if (y is System.Collections.IEnumerator e) y = c._owner.StartCoroutine(e);
			c._wait = y;
			if (y is WaitForSeconds w) c._until = Time._time + w._seconds;
			if (y is Coroutine inner) {
				if (inner._done) c._wait = null; else inner._waiter = c;
			}
		}
		static void Finish(Coroutine c) {
			c._done = true;
			_coroutines.Remove(c);
			Coroutine w = c._waiter;
			c._waiter = null;
			if (w != null && !w._done) Advance(w);
		}
		static void ResumeCoroutines(Func<Coroutine, bool> ready) {
			foreach (Coroutine c in _coroutines.ToArray()) if (!c._done && !(c._wait is Coroutine) && ready(c)) Advance(c);
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			foreach (Coroutine c in _coroutines.ToArray())
				if (ReferenceEquals(c._owner, owner) && which(c)) { c._done = true; _coroutines.Remove(c); }
		}
	}

	// Unity messages, found by name on the most derived declaring class (private ones too), cached per type.
	internal static class Messages {
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> _cache = new Dictionary<Tuple<Type, string>, MethodInfo>();

		internal static MethodInfo Find(Type type, string name) {
			var key = Tuple.Create(type, name);
			MethodInfo m;
			if (_cache.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return _cache[key] = m;
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg) {
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			// A one-parameter message whose argument has another type is skipped silently and
			// reported as not sent; Unity instead logs a script error about the parameter type and
			// ignores the message.
			if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return false;
			try {
				object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
				// Here any message that returns an IEnumerator is started as a coroutine, Update
				// and Awake included; Unity does this only for some messages, such as Start.
				if (r is System.Collections.IEnumerator co && !mb._destroyed && mb._go.activeInHierarchy) mb.StartCoroutine(co);
			} catch (Exception e) { Host.ReportException(e); }
			return true;
		}
	}

	// Instantiate: deep copy of a GameObject hierarchy with its components; fields pointing inside the copy are remapped.
	internal static class Cloner {
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?._go;
			if (src is null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root._name = src._name + "(Clone)";
			if (position.HasValue) { root._transform._lp = position.Value; root._transform._lr = rotation; }
			else { root._transform._lp = src._transform.position; root._transform._lr = src._transform.rotation; root._transform._ls = src._transform.lossyScale; }
			foreach (var p in map) if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
			var all = root.Hierarchy().ToList();
			foreach (GameObject g in all) {
				g._template = false;
				Host._scene.Add(g);
				foreach (Component c in g._components) Host.Register(c);
			}
			foreach (GameObject g in all)
				if (g.activeInHierarchy)
					foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToArray()) Host.Activate(mb);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src._name, true) { layer = src.layer, tag = src.tag, _activeSelf = src._activeSelf };
			map[src] = go;
			map[src._transform] = go._transform;
			Transform t = go._transform;
			t._lp = src._transform._lp; t._lr = src._transform._lr; t._ls = src._transform._ls;
			t._parent = parent;
			parent?._children.Add(t);
			foreach (Component c in src._components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._go = go;
				if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
				go._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src._transform._children) CopyTree(child._go, t, map);
			return go;
		}

		static FieldInfo[] Fields(Type type) {
			FieldInfo[] fs;
			if (_fields.TryGetValue(type, out fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return _fields[type] = list.ToArray();
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Fields(src.GetType())) {
				object v = f.GetValue(src);
				// All instance fields down to the engine base classes are copied, private and
				// non-serialized ones included, whereas Unity's Instantiate copies only serialized
				// fields and leaves the rest at their initial values. Other class references are
				// not deep-copied, as Unity does for serializable classes: the copy shares the
				// original's object, and only when its own constructor left the field null.
				// Delegates are never carried over.
				if (v == null || v is string || f.FieldType.IsValueType || v is Object || v is Array || IsList(v)) f.SetValue(dst, Remap(v, map));
				else if (!(v is Delegate) && f.GetValue(dst) == null) f.SetValue(dst, v);
			}
		}
		static bool IsList(object v) { return v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>); }

		static object Remap(object v, Dictionary<Object, Object> map) {
			Object mapped;
			if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
			if (v is Array a) {
				var c = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			if (v != null && IsList(v)) {
				var n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (System.Collections.IList)v) n.Add(e is Object ? Remap(e, map) : e);
				return n;
			}
			return v;
		}
	}
}
