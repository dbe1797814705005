// Stand-in for the Unity engine's rendering, audio and effect components and assets (state only, nothing is drawn or played).
using System;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; _name = source._name; }
		/// <summary>
		/// Gives true only for "_Color" and "_MainTex", whatever the material; in Unity the answer
		/// depends on the material's shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex"; }
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Bounds bounds { get; internal set; }
	}

	public class Mesh : Object {
		Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
		Vector2[] _uv = new Vector2[0];
		int[] _triangles = new int[0];
		public Bounds bounds { get; set; }
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])_normals.Clone(); } set { _normals = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
		public int vertexCount { get { return _vertices.Length; } }
		public void Clear() { _vertices = new Vector3[0]; _normals = new Vector3[0]; _uv = new Vector2[0]; _triangles = new int[0]; bounds = new Bounds(); }
		public void RecalculateBounds() {
			if (_vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(_vertices[0], Vector3.zero);
			foreach (Vector3 v in _vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() {
			var n = new Vector3[_vertices.Length];
			for (int i = 0; i + 2 < _triangles.Length; i += 3) {
				Vector3 a = _vertices[_triangles[i]], b = _vertices[_triangles[i + 1]], c = _vertices[_triangles[i + 2]];
				Vector3 f = Vector3.Cross(b - a, c - a);
				n[_triangles[i]] += f; n[_triangles[i + 1]] += f; n[_triangles[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			_normals = n;
		}
		internal override Object CloneAsset() {
			var m = (Mesh)base.CloneAsset();
			m._vertices = (Vector3[])_vertices.Clone(); m._normals = (Vector3[])_normals.Clone();
			m._uv = (Vector2[])_uv.Clone(); m._triangles = (int[])_triangles.Clone();
			return m;
		}
	}

	public class MeshFilter : Component {
		Mesh _shared;
		bool _own;
		public Mesh sharedMesh { get { return _shared; } set { _shared = value; _own = false; } }
		public Mesh mesh {
			get {
				if (!_own) { _shared = _shared is null ? new Mesh() : (Mesh)_shared.CloneAsset(); _own = true; }
				return _shared;
			}
			set { _shared = value; _own = true; }
		}
	}

	public class Renderer : Component {
		Material _shared;
		bool _own;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>
		/// Here this is only enabled and active in hierarchy; in Unity isVisible is true only while
		/// some camera actually renders the renderer, so an off-screen one reads false.
		/// </summary>
		public bool isVisible { get { return enabled && _go.activeInHierarchy; } }
		public Material sharedMaterial { get { return _shared; } set { _shared = value; _own = false; } }
		public Material material {
			get {
				if (!_own) { _shared = _shared is null ? new Material() : new Material(_shared) { _name = _shared.name + " (Instance)" }; _own = true; }
				return _shared;
			}
			set { _shared = value; _own = true; }
		}

		internal virtual Bounds LocalBounds() {
			MeshFilter mf = _go.GetComponent<MeshFilter>();
			return mf is null || mf.sharedMesh is null ? new Bounds() : mf.sharedMesh.bounds;
		}
		// World axis-aligned box around the local bounds.
		public Bounds bounds {
			get {
				Bounds lb = LocalBounds();
				Transform t = transform;
				var b = new Bounds(t.TransformPoint(lb.min), Vector3.zero);
				for (int i = 0; i < 8; i++) {
					Vector3 c = lb.min, s = lb.size;
					b.Encapsulate(t.TransformPoint(new Vector3(c.x + ((i & 1) != 0 ? s.x : 0), c.y + ((i & 2) != 0 ? s.y : 0), c.z + ((i & 4) != 0 ? s.z : 0))));
				}
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer {
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
	}
	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		internal override Bounds LocalBounds() { return sprite is null ? new Bounds() : sprite.bounds; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
	}

	public class AudioClip : Object {
		public float length { get; internal set; }
	}
	public class AudioSource : Behaviour {
		double _startedAt = double.NaN;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public void Play() { _startedAt = Time._realtime; }
		public void Stop() { _startedAt = double.NaN; }
		/// <summary>
		/// Empty body: nothing is played and isPlaying is untouched, whereas Unity plays the clip
		/// once at the scaled volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public bool isPlaying {
			get { return !double.IsNaN(_startedAt) && !(clip is null) && (loop || Time._realtime - _startedAt < clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
		}
	}

	public class ParticleSystem : Component {
		bool _playing;
		public bool loop { get; set; } = true;
		public int particleCount { get; private set; }
		/// <summary>
		/// Play only sets a flag and no particles are spawned or expire over time, so particleCount
		/// changes only through Emit and Clear, unlike Unity's simulated system.
		/// </summary>
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		public bool isPlaying { get { return _playing; } }
		public bool isStopped { get { return !_playing; } }
	}

	public class ParticleEmitter : Component {
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public bool useWorldSpace { get; set; } = true;
		public Vector3 worldVelocity { get; set; }
		public Vector3 localVelocity { get; set; }
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; set; } = 50f;
		public int particleCount { get; private set; }
		/// <summary>
		/// Adds the average of minEmission and maxEmission, truncated (50 and 50 give 50); Unity's
		/// legacy emitter emits a random count between the two.
		/// </summary>
		public void Emit() { particleCount += (int)((minEmission + maxEmission) / 2); }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public static Camera main {
			get {
				Camera[] cams = allCameras;
				// When no enabled camera is tagged MainCamera, this falls back to the enabled
				// camera of lowest depth; Unity returns null in that case.
				return cams.FirstOrDefault(c => c._go.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
			}
		}
		public static Camera[] allCameras { get { return Host.FindAll(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); } }

		// half extents of the view at distance z
		Vector2 Half(float z) {
			float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(h * aspect, h);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = transform.InverseTransformPoint(p);
			Vector2 h = Half(l.z);
			return new Vector3((l.x / h.x + 1) / 2 * Screen.width, (l.y / h.y + 1) / 2 * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector2 h = Half(p.z);
			return transform.TransformPoint(new Vector3((p.x / Screen.width * 2 - 1) * h.x, (p.y / Screen.height * 2 - 1) * h.y, p.z));
		}
	}
}
