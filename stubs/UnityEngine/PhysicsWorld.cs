// Stand-in for the Unity engine's physics engine: the fixed-step simulation the host runs after FixedUpdate.
// Plain 2D physics in x/y: gravity and velocities move Rigidbodies (z-only rotation); a Joint pins its body
// to the connected body; WheelColliders and colliders meet the ground line (the top edge in x/y of the mesh of
// every collider tagged GroundCollider); triggers report overlaps. Collider shapes: SphereCollider and
// WheelCollider are circles, BoxCollider a box, any other the box of its mesh (or renderer) bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	internal static class PhysicsWorld {
		// Components of scene objects (not prefab templates); check activeInHierarchy / enabled before use.
		internal static readonly List<Rigidbody> Bodies = new List<Rigidbody>();
		internal static readonly List<Collider> Colliders = new List<Collider>();
		internal static readonly List<Joint> Joints = new List<Joint>();

		internal static void Add(Component c) {
			if (c is Rigidbody b) Bodies.Add(b);
			else if (c is Collider col) Colliders.Add(col);
			else if (c is Joint j) Joints.Add(j);
		}
		internal static void Remove(Component c) {
			if (c is Rigidbody b) Bodies.Remove(b);
			else if (c is Collider col) Colliders.Remove(col);
			else if (c is Joint j) Joints.Remove(j);
		}
		internal static void Clear() {
			Bodies.Clear(); Colliders.Clear(); Joints.Clear();
			_lines.Clear(); _pins.Clear(); _contacts.Clear(); _overlaps.Clear();
		}

		const float Margin = 0.005f;

		class Shape { public Vector3 Center; public float Radius; public Vector3[] Corners; public float MinX, MaxX, MinY, MaxY; }
		class Line { public float[] X, Y; public Mesh Mesh; public Vector3 Pos, Scale, Center, Extents; public Quaternion Rot; }
		class Pin { public Rigidbody Conn; public Vector3 Pivot; public Quaternion Rel; }
		class Item { public Collider C; public Rigidbody Body; public bool Dynamic; }

		static readonly Dictionary<Collider, Line> _lines = new Dictionary<Collider, Line>();
		static readonly Dictionary<Joint, Pin> _pins = new Dictionary<Joint, Pin>();
		static List<Tuple<Collider, Collider>> _contacts = new List<Tuple<Collider, Collider>>(), _overlaps = new List<Tuple<Collider, Collider>>();
		static readonly List<Tuple<GameObject, string, object>> _mail = new List<Tuple<GameObject, string, object>>();
		static readonly Dictionary<Rigidbody, Joint> _gov = new Dictionary<Rigidbody, Joint>();
		static readonly Dictionary<Rigidbody, List<Rigidbody>> _kids = new Dictionary<Rigidbody, List<Rigidbody>>();
		static List<Rigidbody> _order = new List<Rigidbody>();
		static List<Tuple<Collider, Line>> _grounds;

		static bool Live(Component c) { return !c._destroyed && c._go.activeInHierarchy && (!(c is Collider col) || col.enabled); }
		static Rigidbody Conn(Joint j) { Rigidbody c = j.connectedBody; return c is null || !Live(c) ? null : c; }
		static float Cross(Vector3 a, Vector3 b) { return a.x * b.y - a.y * b.x; }
		static Vector3 Spin(float w, Vector3 r) { return new Vector3(-w * r.y, w * r.x, 0); }
		static Vector3 PointVelocity(Rigidbody b, Vector3 p) { return b.velocity + Spin(b.angularVelocity.z, p - b.worldCenterOfMass); }
		static bool RotationFrozen(Rigidbody b) { return b.freezeRotation || (b.constraints & RigidbodyConstraints.FreezeRotationZ) != 0; }
		static Vector3 Mask(Rigidbody b, Vector3 v) {
			RigidbodyConstraints c = b.constraints;
			return new Vector3((c & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x, (c & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y, (c & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z);
		}

		internal static void Step(float dt) {
			var bodies = Bodies.Where(b => Live(b) && !b.isKinematic).ToList();
			var dynamic = new HashSet<Rigidbody>(bodies);
			var items = Colliders.Where(Live).Select(c => new Item { C = c, Body = c.attachedRigidbody })
				.Where(i => i.Body is null || i.Body.detectCollisions).ToList();
			foreach (Item i in items) i.Dynamic = !(i.Body is null) && dynamic.Contains(i.Body);
			// Every live collider tagged GroundCollider becomes ground, a trigger included, and is
			// then dropped from items, so it sends no trigger messages; in Unity a trigger is
			// never solid and still sends OnTriggerEnter.
			_grounds = items.Where(i => i.C.CompareTag("GroundCollider")).Select(i => Tuple.Create(i.C, LineOf(i.C))).Where(g => g.Item2 != null).ToList();
			items.RemoveAll(i => i.C.CompareTag("GroundCollider"));

			Prepare(bodies, dynamic, items);
			bodies.RemoveAll(b => !Accelerate(b, dt));
			foreach (Item i in items) if (i.C is WheelCollider w && i.Dynamic) Wheel(w, i.Body, dt);
			Collide(items);
			foreach (Rigidbody b in bodies) Advance(b, dt);
			Snap(dt);
			Triggers(items);

			var mail = _mail.ToArray();
			_mail.Clear();
			foreach (var m in mail) Host.SendTo(m.Item1, m.Item2, m.Item3);
		}

		// Which bodies lie under which in the hierarchy, the auto inertia from the colliders, the joint that pins each body.
		static void Prepare(List<Rigidbody> bodies, HashSet<Rigidbody> dynamic, List<Item> items) {
			_kids.Clear();
			foreach (Rigidbody b in bodies.Where(b => b.transform._children.Count > 0)) {
				var kids = bodies.Where(k => k != b && k.transform.IsChildOf(b.transform)).OrderBy(k => Depth(k.transform)).ToList();
				if (kids.Count > 0) _kids[b] = kids;
			}
			foreach (var g in items.Where(i => i.Dynamic && !i.C.isTrigger).GroupBy(i => i.Body)) {
				Rigidbody b = g.Key;
				Quaternion inv = Quaternion.Inverse(b.rotation);
				var pts = new List<Vector3>();
				foreach (Item i in g) {
					Shape s = ShapeOf(i.C);
					if (s == null) continue;
					if (s.Corners != null) pts.AddRange(s.Corners);
					else { pts.Add(s.Center + new Vector3(s.Radius, s.Radius, 0)); pts.Add(s.Center - new Vector3(s.Radius, s.Radius, 0)); }
				}
				if (pts.Count == 0) continue;
				var local = pts.Select(p => inv * (p - b.position)).ToList();
				float w = local.Max(p => p.x) - local.Min(p => p.x), h = local.Max(p => p.y) - local.Min(p => p.y);
				b._unitInertia = Math.Max(0.01f, (w * w + h * h) / 12f);
			}

			foreach (Joint j in _pins.Keys.Where(j => j._destroyed).ToList()) _pins.Remove(j);
			_gov.Clear();
			var joints = new List<Tuple<Joint, Rigidbody>>();
			foreach (Joint j in Joints) {
				Rigidbody b = j._go.GetComponent<Rigidbody>();
				if (j._destroyed || b is null || !dynamic.Contains(b) || (!(j.connectedBody is null) && Conn(j) is null)) continue;
				joints.Add(Tuple.Create(j, b));
				PinOf(j, b);
			}
			var depth = new Dictionary<Rigidbody, int>();
			foreach (var t in joints) depth[t.Item2] = 1000;
			Func<Rigidbody, int> d = r => r is null || !depth.ContainsKey(r) ? 0 : depth[r];
			for (int n = 0; n < 32; n++) {
				bool changed = false;
				foreach (var t in joints) {
					int v = d(Conn(t.Item1)) + 1;
					if (v < depth[t.Item2]) { depth[t.Item2] = v; changed = true; }
				}
				if (!changed) break;
			}
			foreach (var t in joints.OrderBy(t => depth[t.Item2]))
				if (!_gov.TryGetValue(t.Item2, out Joint g) || d(Conn(t.Item1)) < d(Conn(g))) _gov[t.Item2] = t.Item1;
			_order = _gov.Keys.OrderBy(b => depth[b]).ToList();
		}
		static int Depth(Transform t) { int n = 0; for (; !(t._parent is null); t = t._parent) n++; return n; }

		static Pin PinOf(Joint j, Rigidbody b) {
			Rigidbody c = Conn(j);
			if (_pins.TryGetValue(j, out Pin p) && ReferenceEquals(p.Conn, c)) return p;
			Vector3 a = b.transform.TransformPoint(j.anchor);
			p = new Pin { Conn = c, Pivot = c is null ? a : c.transform.InverseTransformPoint(a), Rel = Quaternion.Inverse(c is null ? Quaternion.identity : c.rotation) * b.rotation };
			return _pins[j] = p;
		}

		// The body a push on b moves: the free body at the end of its chain of joints (null when pinned to the world).
		static Rigidbody Root(Rigidbody b) {
			for (int n = 0; n < 32 && _gov.TryGetValue(b, out Joint j); n++) {
				b = Conn(j);
				if (b is null) return null;
			}
			return b.isKinematic ? null : b;
		}

		// Physics moves a body without dragging the bodies below it in the hierarchy.
		static void Move(Rigidbody b, Vector3 p, Quaternion r) {
			_kids.TryGetValue(b, out List<Rigidbody> kids);
			var saved = kids?.Select(k => Tuple.Create(k.transform.position, k.transform.rotation)).ToArray();
			b.transform.position = p;
			b.transform.rotation = r;
			if (kids != null) for (int i = 0; i < kids.Count; i++) { kids[i].transform.position = saved[i].Item1; kids[i].transform.rotation = saved[i].Item2; }
		}

		// Gravity and drag; false for a sleeping body.
		static bool Accelerate(Rigidbody b, float dt) {
			Vector3 v = b.velocity, w = b.angularVelocity;
			if (b._sleeping && v == Vector3.zero && w == Vector3.zero) return false;
			// Step only clears _sleeping and never sets it, so a resting body keeps being stepped;
			// Unity puts a body to sleep on its own once its energy stays under sleepThreshold.
			b._sleeping = false;
			b.velocity = (b.useGravity ? v + Physics.gravity * dt : v) * Mathf.Clamp01(1 - b.drag * dt);
			b.angularVelocity = new Vector3(0, 0, w.z * Mathf.Clamp01(1 - b.angularDrag * dt));
			return true;
		}
		static void Advance(Rigidbody b, float dt) {
			float w = RotationFrozen(b) ? 0 : Mathf.Clamp(b.angularVelocity.z, -b.maxAngularVelocity, b.maxAngularVelocity);
			b.velocity = Mask(b, b.velocity);
			b.angularVelocity = new Vector3(0, 0, w);
			Move(b, b.position + b.velocity * dt, Quaternion.Euler(0, 0, w * dt * Mathf.Rad2Deg) * b.rotation);
		}

		// Pushes b out along n by depth, then impulses at the contact points take out the velocity into the ground
		// (bounce e above Unity's 2 m/s threshold, friction mu), accumulated over a few passes.
		static void Resolve(Rigidbody b, List<Vector3> points, Vector3 n, float depth, float e, float mu) {
			if (b is null) return;
			if (depth > 0) Move(b, b.position + Mask(b, n * depth), b.rotation);
			Vector3 com = b.worldCenterOfMass, t = new Vector3(n.y, -n.x, 0);
			float m = b.mass, inv = RotationFrozen(b) ? 0 : 1f / b.inertiaTensor.z;
			float[] jn = new float[points.Count], jt = new float[points.Count];
			float[] goal = points.Select(p => Vector3.Dot(PointVelocity(b, p), n)).Select(vn => vn < -2f ? -e * vn : 0).ToArray();
			for (int pass = 0; pass < 8; pass++)
				for (int k = 0; k < points.Count; k++) {
					Vector3 r = points[k] - com;
					float rn = Cross(r, n), rt = Cross(r, t);
					float old = jn[k];
					jn[k] = Math.Max(0, old + (goal[k] - Vector3.Dot(b.velocity + Spin(b.angularVelocity.z, r), n)) / (1 / m + rn * rn * inv));
					Push(b, n * (jn[k] - old), r, m, inv);
					old = jt[k];
					jt[k] = Mathf.Clamp(old - Vector3.Dot(b.velocity + Spin(b.angularVelocity.z, r), t) / (1 / m + rt * rt * inv), -mu * jn[k], mu * jn[k]);
					Push(b, t * (jt[k] - old), r, m, inv);
				}
		}
		static void Push(Rigidbody b, Vector3 j, Vector3 r, float m, float inv) {
			b.velocity = Mask(b, b.velocity + j / m);
			b.angularVelocity = new Vector3(0, 0, b.angularVelocity.z + Cross(r, j) * inv);
		}

		// ---- the ground line ----

		static Line LineOf(Collider g) {
			Mesh m = (g as MeshCollider)?.sharedMesh ?? g._go.GetComponent<MeshFilter>()?.sharedMesh;
			if (m is null || m.vertexCount == 0) return null;
			Transform t = g.transform;
			Bounds mb = m.bounds;
			if (_lines.TryGetValue(g, out Line l) && ReferenceEquals(l.Mesh, m) && l.Pos == t.position && l.Rot == t.rotation && l.Scale == t.lossyScale && l.Center == mb.center && l.Extents == mb.extents) return l;
			Vector3[] w = m.vertices.Select(t.TransformPoint).ToArray();
			int[] tri = m.triangles;
			var xs = new List<float>();
			foreach (float x in w.Select(p => p.x).OrderBy(x => x)) if (xs.Count == 0 || x - xs[xs.Count - 1] > 1e-4f) xs.Add(x);
			float[] X = xs.ToArray(), Y = X.Select(x => float.NegativeInfinity).ToArray();
			foreach (Vector3 p in w) { int k = Index(X, p.x); if (Math.Abs(X[k] - p.x) <= 1e-4f) Y[k] = Math.Max(Y[k], p.y); }
			for (int i = 0; i < tri.Length / 3 * 3; i++) {
				Vector3 a = w[tri[i]], b = w[tri[i % 3 == 2 ? i - 2 : i + 1]];
				if (a.x > b.x) { Vector3 s = a; a = b; b = s; }
				for (int k = Index(X, a.x - 1e-4f); k < X.Length && X[k] <= b.x + 1e-4f; k++)
					if (X[k] >= a.x - 1e-4f) Y[k] = Math.Max(Y[k], b.x - a.x < 1e-6f ? Math.Max(a.y, b.y) : a.y + (b.y - a.y) * Mathf.Clamp01((X[k] - a.x) / (b.x - a.x)));
			}
			return _lines[g] = new Line { X = X, Y = Y, Mesh = m, Pos = t.position, Rot = t.rotation, Scale = t.lossyScale, Center = mb.center, Extents = mb.extents };
		}
		// Index of the last x not above the given one (0 when all are above).
		static int Index(float[] X, float x) {
			int i = Array.BinarySearch(X, x);
			return Math.Max(0, i >= 0 ? i : ~i - 1);
		}
		static Vector3 Normal(Line l, int i) { return new Vector3(l.Y[i] - l.Y[i + 1], l.X[i + 1] - l.X[i], 0).normalized; }
		// The ground height at x and the normal there; false where the line doesn't reach.
		static bool Height(Line l, float x, out float h, out Vector3 n) {
			h = 0; n = Vector3.up;
			if (l.X.Length < 2 || x < l.X[0] || x > l.X[l.X.Length - 1]) return false;
			int i = Math.Min(Index(l.X, x), l.X.Length - 2);
			h = l.Y[i] + (l.Y[i + 1] - l.Y[i]) * (x - l.X[i]) / (l.X[i + 1] - l.X[i]);
			n = Normal(l, i);
			return true;
		}

		// How a shape meets a ground line: the points in contact, the normal out of the ground, the depth.
		static bool Touch(Shape s, Line l, List<Vector3> points, out Vector3 n, out float depth) {
			n = Vector3.up; depth = float.NegativeInfinity;
			float h; Vector3 n0;
			if (s.MaxX < l.X[0] || s.MinX > l.X[l.X.Length - 1]) return false;
			if (s.Corners == null) {
				Vector3 c = s.Center;
				if (Height(l, c.x, out h, out n0) && c.y < h) {
					n = n0; depth = (h - c.y) * n0.y + s.Radius;
					points.Add(new Vector3(c.x, h, c.z));
					return true;
				}
				float best = float.PositiveInfinity;
				Vector3 q = c;
				for (int i = Index(l.X, c.x - s.Radius); i < l.X.Length - 1 && l.X[i] <= c.x + s.Radius; i++) {
					Vector3 a = new Vector3(l.X[i], l.Y[i], c.z), ab = new Vector3(l.X[i + 1], l.Y[i + 1], c.z) - a;
					Vector3 p = a + ab * Mathf.Clamp01(Vector3.Dot(c - a, ab) / ab.sqrMagnitude);
					float dist = (c - p).magnitude;
					if (dist < best) { best = dist; q = p; n = dist > 1e-6f ? (c - p) / dist : Normal(l, i); }
				}
				if (best > s.Radius + Margin) return false;
				depth = s.Radius - best;
				points.Add(q);
				return true;
			}
			foreach (Vector3 k in s.Corners) {
				if (!Height(l, k.x, out h, out n0) || k.y > h + Margin) continue;
				float d = (h - k.y) * n0.y;
				if (d > depth) { depth = d; n = n0; }
				points.Add(new Vector3(k.x, h, k.z));
			}
			return points.Count > 0;
		}

		// ---- shapes ----

		static Shape ShapeOf(Collider c) {
			Transform t = c.transform;
			Vector3 sc = t.lossyScale;
			var s = new Shape();
			if (c is SphereCollider sp) { s.Center = t.TransformPoint(sp.center); s.Radius = sp.radius * Mathf.Max(Math.Abs(sc.x), Math.Abs(sc.y)); }
			if (c is WheelCollider wc) { s.Center = t.TransformPoint(wc.center); s.Radius = wc.radius; }
			if (s.Radius > 0) {
				s.MinX = s.Center.x - s.Radius; s.MaxX = s.Center.x + s.Radius; s.MinY = s.Center.y - s.Radius; s.MaxY = s.Center.y + s.Radius;
				return s;
			}
			if (c is MeshCollider mc && !(mc.sharedMesh is null) && mc.sharedMesh.vertexCount > 0) s.Corners = mc.sharedMesh.vertices.Select(t.TransformPoint).ToArray();
			else {
				Bounds lb;
				if (c is BoxCollider bx) lb = new Bounds(bx.center, bx.size);
				else if (c._go.GetComponent<Renderer>() is Renderer r) lb = r.LocalBounds();
				else return null;
				Vector3 o = lb.center, e = lb.extents;
				if (e.x <= 0 && e.y <= 0) return null;
				s.Corners = new[] { -1, 1, 1, -1 }.Select((fx, i) => t.TransformPoint(o + new Vector3(fx * e.x, (i < 2 ? -1 : 1) * e.y, 0))).ToArray();
			}
			s.Center = s.Corners.Aggregate(Vector3.zero, (a, p) => a + p) / s.Corners.Length;
			s.MinX = s.Corners.Min(p => p.x); s.MaxX = s.Corners.Max(p => p.x); s.MinY = s.Corners.Min(p => p.y); s.MaxY = s.Corners.Max(p => p.y);
			return s;
		}

		// A mesh's outline (any number of points) overlaps as its bounding box.
		static Shape Box(Shape s) {
			if (s.Corners == null || s.Corners.Length == 4) return s;
			return new Shape { Center = s.Center, MinX = s.MinX, MaxX = s.MaxX, MinY = s.MinY, MaxY = s.MaxY,
				Corners = new[] { new Vector3(s.MinX, s.MinY, 0), new Vector3(s.MaxX, s.MinY, 0), new Vector3(s.MaxX, s.MaxY, 0), new Vector3(s.MinX, s.MaxY, 0) } };
		}
		static bool Overlap(Shape a, Shape b) {
			if (a.MaxX < b.MinX || b.MaxX < a.MinX || a.MaxY < b.MinY || b.MaxY < a.MinY) return false;
			a = Box(a); b = Box(b);
			if (a.Corners == null && b.Corners == null) return ((Vector2)(a.Center - b.Center)).magnitude < a.Radius + b.Radius;
			if (a.Corners == null) { Shape s = a; a = b; b = s; }
			if (b.Corners != null) return !Apart(a, b) && !Apart(b, a);
			bool inside = true;
			for (int i = 0; i < 4; i++) {
				Vector3 p = a.Corners[i], q = a.Corners[(i + 1) % 4], pq = q - p;
				if (Cross(pq, b.Center - p) * Cross(pq, a.Corners[(i + 2) % 4] - p) < 0) inside = false;
				Vector2 near = p + pq * Mathf.Clamp01(Vector2.Dot(b.Center - p, pq) / ((Vector2)pq).sqrMagnitude);
				if ((near - (Vector2)b.Center).magnitude < b.Radius) return true;
			}
			return inside;
		}
		// Whether an edge of a separates the boxes a and b.
		static bool Apart(Shape a, Shape b) {
			for (int i = 0; i < 2; i++) {
				Vector3 e = a.Corners[i + 1] - a.Corners[i];
				Vector2 ax = new Vector2(-e.y, e.x);
				float a0 = a.Corners.Min(p => Vector2.Dot(p, ax)), a1 = a.Corners.Max(p => Vector2.Dot(p, ax));
				float b0 = b.Corners.Min(p => Vector2.Dot(p, ax)), b1 = b.Corners.Max(p => Vector2.Dot(p, ax));
				if (a1 < b0 || b1 < a0) return true;
			}
			return false;
		}

		// ---- wheels, collisions, joints, triggers ----

		static void Wheel(WheelCollider wc, Rigidbody b, float dt) {
			Transform t = wc.transform;
			Vector3 o = t.TransformPoint(wc.center), down = -t.up;
			float r = wc.radius, d = wc.suspensionDistance, len = r + d, best = len;
			Vector3 n = Vector3.up;
			Collider hit = null;
			foreach (var gl in _grounds) {
				Collider g = gl.Item1;
				Line l = gl.Item2;
				if (Physics.IsIgnored(wc, g)) continue;
				if (Height(l, o.x, out float h, out Vector3 n0) && o.y < h) {
					float dist = -(h - o.y) * n0.y;
					if (dist < best) { best = dist; n = n0; hit = g; }
					continue;
				}
				float x0 = Math.Min(o.x, o.x + down.x * len), x1 = Math.Max(o.x, o.x + down.x * len);
				for (int i = Index(l.X, x0); i < l.X.Length - 1 && l.X[i] <= x1; i++) {
					Vector3 a = new Vector3(l.X[i], l.Y[i], 0), ab = new Vector3(l.X[i + 1], l.Y[i + 1], 0) - a;
					float den = Cross(down, ab);
					if (Math.Abs(den) < 1e-9f) continue;
					float s = Cross(a - o, ab) / den, u = Cross(a - o, down) / den;
					if (s >= 0 && s < best && u >= 0 && u <= 1) { best = s; n = Normal(l, i); hit = g; }
				}
			}
			wc._grounded = !(hit is null);
			if (hit is null) return;
			Vector3 point = o + down * best, vp = PointVelocity(b, point);
			float c = len - best, vn = Vector3.Dot(vp, n);
			JointSpring sp = wc.suspensionSpring;
			float force = Mathf.Max(0, sp.spring * (Mathf.Min(c, d) - sp.targetPosition * d) - sp.damper * vn);
			Vector3 fw = t.forward;
			fw = (fw - n * Vector3.Dot(fw, n)).normalized;
			float vt = Vector3.Dot(vp, fw), drive = wc.motorTorque / r - Math.Sign(vt) * Mathf.Min(wc.brakeTorque / r, Math.Abs(vt) * b.mass / dt);
			b.AddForceAtPosition(n * force + fw * drive, point);
			if (c > d) Resolve(b, new List<Vector3> { point }, n, c - d, 0, 0);
			wc._hit = new WheelHit { point = point, normal = n, forwardDir = fw, sidewaysDir = Vector3.Cross(n, fw), force = force, forwardSlip = drive / Mathf.Max(force, 1), collider = hit };
			wc._rpm = vt / (2 * Mathf.PI * r) * 60;
		}

		static void Mail(Collider c, string message, object arg) {
			_mail.Add(Tuple.Create(c._go, message, arg));
			Rigidbody b = c.attachedRigidbody;
			if (!(b is null) && b._go != c._go) _mail.Add(Tuple.Create(b._go, message, arg));
		}
		static Collision Hit(Collider self, Collider other, IEnumerable<Vector3> points, Vector3 n, Vector3 rel) {
			return new Collision { _collider = other, _relativeVelocity = rel, _contacts = points.Select(p => new ContactPoint { _point = p, _normal = n, _this = self, _other = other }).ToArray() };
		}

		static void Collide(List<Item> items) {
			var now = new List<Tuple<Collider, Collider>>();
			foreach (Item i in items) {
				if (!i.Dynamic || i.C.isTrigger || i.C is WheelCollider) continue;
				Shape s = ShapeOf(i.C);
				// A dynamic collider is tested only against ground lines, so two dynamic bodies,
				// or a body and an untagged static collider, pass through each other; Unity
				// collides any two non-trigger colliders when one of them has a non-kinematic
				// Rigidbody.
				foreach (var gl in _grounds) {
					Collider g = gl.Item1;
					var points = new List<Vector3>();
					if (s == null || Physics.IsIgnored(i.C, g) || !Touch(s, gl.Item2, points, out Vector3 n, out float depth)) continue;
					Vector3 vp = PointVelocity(i.Body, points[0]);
					PhysicMaterial ma = i.C.sharedMaterial, mb = g.sharedMaterial;
					Resolve(Root(i.Body), points, n, depth, ((ma?.bounciness ?? 0) + (mb?.bounciness ?? 0)) / 2, ((ma?.dynamicFriction ?? 0.6f) + (mb?.dynamicFriction ?? 0.6f)) / 2);
					s = ShapeOf(i.C);
					var pair = Tuple.Create(i.C, g);
					string msg = _contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
					now.Add(pair);
					Mail(i.C, msg, Hit(i.C, g, points, n, -vp));
					Mail(g, msg, Hit(g, i.C, points, -n, vp));
				}
			}
			foreach (var pair in _contacts)
				if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) {
					Mail(pair.Item1, "OnCollisionExit", Hit(pair.Item1, pair.Item2, new Vector3[0], Vector3.zero, Vector3.zero));
					Mail(pair.Item2, "OnCollisionExit", Hit(pair.Item2, pair.Item1, new Vector3[0], Vector3.zero, Vector3.zero));
				}
			_contacts = now;
		}

		// Each pinned body goes back to its pose relative to the connected body; a hinge keeps its own turn about z.
		static void Snap(float dt) {
			foreach (Rigidbody b in _order) {
				Joint j = _gov[b];
				Pin p = PinOf(j, b);
				Rigidbody c = p.Conn;
				Quaternion target = (c is null ? Quaternion.identity : c.rotation) * p.Rel, rot = target;
				Vector3 pivot = c is null ? p.Pivot : c.transform.TransformPoint(p.Pivot);
				Vector3 vc = c is null ? Vector3.zero : PointVelocity(c, pivot);
				float wc = c is null ? 0 : c.angularVelocity.z, w = wc;
				// Any joint other than a hinge about z holds its body rigidly at the stored pose,
				// so a SpringJoint never stretches and a hinge about x or y never turns; in Unity
				// those joints allow that motion.
				if (j is HingeJoint hj && Math.Abs(hj.axis.z) > 0.5f) {
					float sg = Math.Sign(hj.axis.z), I = b.inertiaTensor.z;
					float ang = sg * Mathf.DeltaAngle(0, (b.rotation * Quaternion.Inverse(target)).eulerAngles.z), wr = sg * (b.angularVelocity.z - wc);
					Vector3 arm = b.worldCenterOfMass - pivot;
					if (b.useGravity) wr += sg * Cross(arm, Physics.gravity) * b.mass / (I + b.mass * arm.sqrMagnitude) * dt;
					if (hj.useLimits) {
						JointLimits lim = hj.limits;
						if (ang < lim.min) { ang = lim.min; if (wr < 0) wr *= -lim.minBounce; }
						else if (ang > lim.max) { ang = lim.max; if (wr > 0) wr *= -lim.maxBounce; }
					}
					if (hj.useSpring) {
						JointSpring sp = hj.spring;
						wr = (wr - dt * sp.spring / I * (ang - sp.targetPosition) * Mathf.Deg2Rad) / (1 + dt * sp.damper / I + dt * dt * sp.spring / I);
					}
					if (hj.useMotor) wr = Mathf.MoveTowards(wr, hj.motor.targetVelocity * Mathf.Deg2Rad, hj.motor.force * dt / I);
					hj._angle = ang;
					hj._velocity = wr * Mathf.Rad2Deg;
					rot = Quaternion.Euler(0, 0, sg * ang) * target;
					w = wc + sg * wr;
				}
				Vector3 pos = pivot - rot * Quaternion.Inverse(b.rotation) * (b.transform.TransformPoint(j.anchor) - b.position);
				Move(b, pos, rot);
				b.velocity = vc + Spin(w, pos - pivot);
				b.angularVelocity = new Vector3(0, 0, w);
			}
		}

		static void Triggers(List<Item> items) {
			var live = items.Where(i => !(i.C is WheelCollider)).Select(i => Tuple.Create(i, ShapeOf(i.C))).Where(t => t.Item2 != null).ToList();
			var now = new List<Tuple<Collider, Collider>>();
			for (int x = 0; x < live.Count; x++)
				for (int y = x + 1; y < live.Count; y++) {
					Item a = live[x].Item1, b = live[y].Item1;
					if (!a.C.isTrigger && !b.C.isTrigger || a.Body is null && b.Body is null || ReferenceEquals(a.Body, b.Body)) continue;
					if (Physics.IsIgnored(a.C, b.C) || !Overlap(live[x].Item2, live[y].Item2)) continue;
					var pair = a.C._id < b.C._id ? Tuple.Create(a.C, b.C) : Tuple.Create(b.C, a.C);
					now.Add(pair);
					// Only enter and exit are mailed; Unity also sends OnTriggerStay every physics
					// step while a pair overlaps, which Step never sends.
					if (!_overlaps.Contains(pair)) { Mail(pair.Item1, "OnTriggerEnter", pair.Item2); Mail(pair.Item2, "OnTriggerEnter", pair.Item1); }
				}
			foreach (var pair in _overlaps)
				if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) { Mail(pair.Item1, "OnTriggerExit", pair.Item2); Mail(pair.Item2, "OnTriggerExit", pair.Item1); }
			_overlaps = now;
		}
	}
}
