// Stand-in for the Unity engine's physics components and types (state; the simulation is in PhysicsWorld).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class PhysicMaterial : Object {
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float bounciness { get; set; }
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { _name = name; }
	}

	public static class Physics {
		internal static readonly HashSet<Tuple<Collider, Collider>> _ignored = new HashSet<Tuple<Collider, Collider>>();
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) {
			if (ignore) { _ignored.Add(Tuple.Create(a, b)); _ignored.Add(Tuple.Create(b, a)); }
			else { _ignored.Remove(Tuple.Create(a, b)); _ignored.Remove(Tuple.Create(b, a)); }
		}
		internal static bool IsIgnored(Collider a, Collider b) { return _ignored.Contains(Tuple.Create(a, b)); }
	}

	public class Rigidbody : Component {
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float maxAngularVelocity { get; set; } = 7f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public RigidbodyConstraints constraints;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		internal bool _sleeping;
		internal float _unitInertia = 0.1f;
		Vector3? _inertia;

		// unless set, from the extent of the body's colliders (PhysicsWorld fills _unitInertia)
		public Vector3 inertiaTensor { get { return _inertia ?? Vector3.one * (_unitInertia * mass); } set { _inertia = value; } }
		/// <summary>
		/// Setting position moves the transform immediately here; in Unity, Rigidbody.position
		/// changes the transform only after the next physics step.
		/// </summary>
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public void WakeUp() { _sleeping = false; }
		public void Sleep() { _sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public bool IsSleeping() { return _sleeping; }

		// velocity change a force gives over one fixed step
		Vector3 Change(Vector3 f, ForceMode mode, float m) {
			switch (mode) {
				case ForceMode.Force: return f / m * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / m;
				default: return f;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			// The velocity change is applied at once, so velocity read right after the call
			// already includes it; Unity collects added forces and applies them only during the
			// next physics step.
			velocity += Change(force, mode, mass);
			_sleeping = false;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			Vector3 i = inertiaTensor, d = Change(torque, mode, 1f);
			angularVelocity += mode == ForceMode.Force || mode == ForceMode.Impulse ? new Vector3(d.x / i.x, d.y / i.y, d.z / i.z) : d;
			_sleeping = false;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
			Vector3 d = worldCenterOfMass - (position - new Vector3(0, upwardsModifier, 0));
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			float k = radius > 0 ? 1 - dist / radius : 1;
			AddForce(d.normalized * (force * k), mode);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public PhysicMaterial material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; !(t is null); t = t._parent) { Rigidbody r = t._go.GetComponent<Rigidbody>(); if (!(r is null)) return r; } return null; }
		}
		/// <summary>
		/// Colliders that do not override this, BoxCollider and MeshCollider among them here,
		/// report zero-size bounds at the transform position, whereas Unity gives the world-space
		/// box enclosing the collider's shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public override Bounds bounds {
			get { Vector3 s = transform.lossyScale; float r = radius * Mathf.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * r)); }
		}
	}
	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}
	public class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public struct WheelHit {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 forwardDir { get; set; }
		public Vector3 sidewaysDir { get; set; }
		public float force { get; set; }
		public float forwardSlip { get; set; }
		public float sidewaysSlip { get; set; }
		public Collider collider { get; set; }
	}
	public class WheelCollider : Collider {
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.1f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float mass { get; set; } = 1f;
		public JointSpring suspensionSpring = new JointSpring { spring = 1, damper = 0 };
		public Vector3 center { get; set; }
		internal bool _grounded;
		internal WheelHit _hit;
		internal float _rpm;
		public bool isGrounded { get { return _grounded; } }
		public float rpm { get { return _rpm; } }
		public bool GetGroundHit(out WheelHit hit) { hit = _grounded ? _hit : default(WheelHit); return _grounded; }
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointLimits { public float min, max, minBounce, maxBounce; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }

	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component {
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 connectedAnchor { get; set; }
		public float breakForce { get; set; } = float.PositiveInfinity;
		public float breakTorque { get; set; } = float.PositiveInfinity;
	}
	public class HingeJoint : Joint {
		public JointLimits limits { get; set; }
		public JointSpring spring { get; set; }
		public JointMotor motor { get; set; }
		public bool useLimits { get; set; }
		public bool useSpring { get; set; }
		public bool useMotor { get; set; }
		internal float _angle, _velocity;
		public float angle { get { return _angle; } }
		public float velocity { get { return _velocity; } }
	}
	public class FixedJoint : Joint { }

	public struct ContactPoint {
		internal Vector3 _point, _normal;
		internal Collider _this, _other;
		public Vector3 point { get { return _point; } }
		public Vector3 normal { get { return _normal; } }
		public Collider thisCollider { get { return _this; } }
		public Collider otherCollider { get { return _other; } }
	}
	public class Collision {
		internal ContactPoint[] _contacts = new ContactPoint[0];
		internal Vector3 _relativeVelocity;
		internal Collider _collider;
		public ContactPoint[] contacts { get { return _contacts; } }
		public Vector3 relativeVelocity { get { return _relativeVelocity; } }
		public Collider collider { get { return _collider; } }
		public Rigidbody rigidbody { get { return _collider?.attachedRigidbody; } }
		public Transform transform { get { return _collider?.transform; } }
		public GameObject gameObject { get { return _collider?.gameObject; } }
	}
}
