// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int _nextId;
		internal int _id = ++_nextId;
		internal bool _destroyed;
		internal string _name = "";

		public string name {
			get { return this is Component c && !(c._go is null) ? c._go._name : _name; }
			set { if (this is Component c && !(c._go is null)) c._go._name = value; else _name = value; }
		}
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool IsNull(Object o) { return o is null || o._destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && _destroyed); }
		public override int GetHashCode() { return _id; }

		internal virtual Object CloneAsset() {
			var c = (Object)MemberwiseClone();
			c._id = ++_nextId;
			c._name = _name + "(Clone)";
			return c;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			// With no delay and outside a frame the object is destroyed at once here, whereas
			// Unity always defers Destroy until the end of the current frame, so code that looks
			// at the object right after the call can find it gone sooner than it would in Unity.
			if (t <= 0 && !Host._inFrame) Host.DestroyNow(obj);
			else Host._pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time._time + Math.Max(0, t)));
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?._go;
			if (!(go is null)) go.transform.root.gameObject._dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) { return Host.FindAll(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Host.FindAll(type).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindAll(typeof(T)).Cast<T>().ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true, _template, _dontDestroy;
		/// <summary>
		/// Any int is stored as the layer here; Unity rejects a layer outside 0 to 31 with an
		/// error.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list; CompareTag and the tag searches below likewise never complain about an
		/// unknown tag.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false) {
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool template) {
			_name = name;
			_template = template;
			_transform = new Transform { _go = this };
			_components.Add(_transform);
			if (!template) Host._scene.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get { for (Transform t = _transform; !(t is null); t = t._parent) if (!t._go._activeSelf) return false; return true; }
		}
		public void SetActive(bool value) {
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (before != activeInHierarchy && !_template && !_destroyed) Host.ActivationChanged(this, !before);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return _transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) is null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			_components.Add(c);
			if (!_template) {
				Host.Register(c);
				if (c is MonoBehaviour mb && activeInHierarchy) Host.Activate(mb);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in _components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return _components.Where(type.IsInstanceOfType).ToArray(); }

		internal IEnumerable<GameObject> Hierarchy() {
			yield return this;
			foreach (Transform c in _transform._children.ToArray())
				foreach (GameObject g in c._go.Hierarchy()) yield return g;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g._components).Where(type.IsInstanceOfType).ToArray();
		}
		public T GetComponentInParent<T>() {
			// This walk returns a component from any ancestor whether or not its game object is
			// active, whereas Unity's GetComponentInParent, unless asked to include inactive
			// objects, returns only components on active game objects.
			for (Transform t = _transform; !(t is null); t = t._parent) { Component c = t._go.GetComponent(typeof(T)); if (!(c is null)) return (T)(object)c; }
			return default(T);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToArray()) any |= Messages.Send(mb, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			if (name.Contains('/')) {
				string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in Host._scene.ToArray())
					if (g._transform._parent is null && g._name == p[0] && g.activeInHierarchy) {
						Transform t = p.Length > 1 ? g._transform.Find(p[1]) : g._transform;
						if (!(t is null) && t._go.activeInHierarchy) return t._go;
					}
				return null;
			}
			return Host._scene.FirstOrDefault(g => g._name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag only gives an empty array here; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host._scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Component : Object {
		internal GameObject _go;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go._transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public bool CompareTag(string t) { return _go.tag == t; }

		public Rigidbody rigidbody { get { return _go.rigidbody; } }
		public Collider collider { get { return _go.collider; } }
		public Renderer renderer { get { return _go.renderer; } }
		public ParticleSystem particleSystem { get { return _go.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return _go.particleEmitter; } }
		public HingeJoint hingeJoint { get { return _go.hingeJoint; } }
		public AudioSource audio { get { return _go.audio; } }
		public Camera camera { get { return _go.camera; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return _go.GetComponents(type); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return _go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return _go.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && !(_go is null) && !_go._template && !_destroyed) {
					if (value) Host.Activate(mb); else Host.Deactivate(mb);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awoken, _started, _live;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		internal Coroutine StartCoroutine(IEnumerator routine, string methodName) {
			if (_go is null || _destroyed || !_go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { _routine = routine, _owner = this, _method = methodName };
			Host._coroutines.Add(c);
			Host.Advance(c);
			return c;
		}
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c._method == methodName); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c._routine == routine); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, c => !c._method?.StartsWith("\u0001") ?? true); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			StartCoroutine(InvokeRoutine(methodName, time, repeatRate), "\u0001" + methodName);
		}
		IEnumerator InvokeRoutine(string methodName, float time, float repeatRate) {
			if (time > 0) yield return new WaitForSeconds(time); else yield return null;
			do {
				Messages.Send(this, methodName, null);
				if (repeatRate < 0) yield break;
				if (repeatRate > 0) yield return new WaitForSeconds(repeatRate); else yield return null;
			} while (true);
		}
		public void CancelInvoke() { Host.StopCoroutines(this, c => c._method?.StartsWith("\u0001") ?? false); }
		public void CancelInvoke(string methodName) { Host.StopCoroutines(this, c => c._method == "\u0001" + methodName); }
		public bool IsInvoking(string methodName) { return Host._coroutines.Any(c => c._owner == this && c._method == "\u0001" + methodName); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator _routine;
		internal MonoBehaviour _owner;
		internal string _method;
		internal bool _done;
		internal object _wait;
		internal double _until;
		internal int _frame, _fixedStep;
		internal Coroutine _waiter;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal Vector3 _lp, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, _parent)) return;
			for (Transform t = p; !(t is null); t = t._parent) if (ReferenceEquals(t, this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool wasActive = _go.activeInHierarchy;
			_parent?._children.Remove(this);
			_parent = p;
			p?._children.Add(this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				_ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (wasActive != _go.activeInHierarchy && !_go._template) Host.ActivationChanged(_go, !wasActive);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { Transform t = this; while (!(t._parent is null)) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				t = t._children.FirstOrDefault(c => c._go._name == part);
				if (t is null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public bool IsChildOf(Transform p) { for (Transform t = this; !(t is null); t = t._parent) if (ReferenceEquals(t, p)) return true; return false; }

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }
		public Vector3 localEulerAngles { get { return _lr.eulerAngles; } set { _lr = Quaternion.Euler(value); } }
		public Vector3 position {
			get { return _parent is null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent is null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent is null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent is null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = _lp + _lr * Vector3.Scale(_ls, p);
			return _parent is null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(_lr) * ((_parent is null ? p : _parent.InverseTransformPoint(p)) - _lp);
			return new Vector3(Div(v.x, _ls.x), Div(v.y, _ls.y), Div(v.z, _ls.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo) { Rotate(Quaternion.Euler(euler), relativeTo); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		void Rotate(Quaternion q, Space relativeTo) {
			if (relativeTo == Space.Self) _lr = _lr * q; else rotation = q * rotation;
		}
	}
}
