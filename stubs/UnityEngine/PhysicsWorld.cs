// Stand-in for the Unity engine's physics engine: the fixed-step simulation the host runs after FixedUpdate.
using System.Collections.Generic;

namespace UnityEngine {
	internal static class PhysicsWorld {
		// Components of scene objects (not prefab templates); check activeInHierarchy / enabled before use.
		// Messages: Host.SendTo(gameObject, "OnCollisionEnter", collision); ignored pairs: Physics.IsIgnored(a, b).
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
		internal static void Clear() { Bodies.Clear(); Colliders.Clear(); Joints.Clear(); }

		internal static void Step(float dt) { /* filled by the physics helper */ }
	}
}
