/*
 * Builds the game's prefabs in code and registers each one under a resource path with
 * Host.RegisterPrefab, so later loads by those paths find them. Register drives the whole build:
 * physics materials first, then bikes, paint jobs, riders, skins, collectibles, pickups, the
 * desert location and its props, and last the jet pack, stunt ball and effects manager. The
 * helpers compose. Root makes an inactive top-level object, Node makes a child with optional
 * components, Box makes a flat two-faced mesh, and Shape puts that mesh and a material named after
 * the object on either kind. Pickup and FX register their own results, so their callers only set
 * fields afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// The prefabs the Unity editor would hold, built from engine objects and the game's components and
/// registered with the engine stand-in. The tests reuse them. Art is a plain box mesh; effects are
/// bare particle systems, emitters and trails.
/// </summary>
public static class Prefabs {

	/// <summary>
	/// Each name becomes the prefab key "Bikes/" plus the name; GameBike also uses it as the root
	/// object's name.
	/// </summary>
	static readonly string[] Bikes = { "Free", "Dirt450", "Cream", "Country", "Rapido", "Rocket", "Enforcer", "Daredevil" };
	/// <summary>
	/// Twenty-four paint jobs, three for each of the eight bikes, each registered as "PaintJobs/"
	/// plus the name with VisualBike's geometry.
	/// </summary>
	static readonly string[] PaintJobs = { "FreeBlack", "FreeBlue", "FreeSilver", "Dirt450ccBlue", "Dirt450ccOrange", "Dirt450ccYellow",
		"CreamRed", "CreamGreen", "CreamTeal", "CountryRed", "CountryBeige", "CountrySilver", "RapidoRed", "RapidoBlack", "RapidoBlue",
		"RocketRed", "RocketOrange", "RocketWhite", "EnforcerBlack", "EnforcerWhite", "EnforcerYellow", "DaredevilFlames", "DaredevilMurica", "DaredevilOrange" };
	/// <summary>
	/// For each skin folder a Helmet and a Torso are registered, sized as the pieces Rider attaches
	/// to the head and butt.
	/// </summary>
	static readonly string[] SkinPaths = { "Default", "Red", "Gold" };

	/// <summary>
	/// Fills the prefab registry once. The materials are registered first, and StuntBall later
	/// loads the one named "StuntBall". Each Pickup call registers its object inside the helper, so
	/// its line shows no RegisterPrefab.
	/// </summary>
	public static void Register() {
		// Bumper slides easily at friction 0.2, while Tire grips at 1 and bounces a little at 0.3.
		// Ground keeps the material's defaults.
		Host.RegisterPrefab("Bumper", new PhysicMaterial("Bumper") { dynamicFriction = 0.2f, staticFriction = 0.2f });
		Host.RegisterPrefab("Tire", new PhysicMaterial("Tire") { dynamicFriction = 1f, staticFriction = 1f, bounciness = 0.3f });
		Host.RegisterPrefab("Ground", new PhysicMaterial("Ground"));
		Host.RegisterPrefab("StuntBall", new PhysicMaterial("StuntBall") { bounciness = 0.8f });

		foreach (string name in Bikes) Host.RegisterPrefab("Bikes/" + name, GameBike(name));
		foreach (string name in PaintJobs) Host.RegisterPrefab("PaintJobs/" + name, VisualBike(name));
		Host.RegisterPrefab("Basic/GameRider", Rider("GameRider", true));
		Host.RegisterPrefab("Basic/GhostRider", Rider("GhostRider", false));
		foreach (string path in SkinPaths) {
			// A null parent makes Shape build a root object, so these pieces are standalone
			// prefabs rather than children.
			Host.RegisterPrefab("RiderSprite/" + path + "/Helmet", Shape("Helmet", null, Vector3.zero, 0.5f, 0.5f));
			Host.RegisterPrefab("RiderSprite/" + path + "/Torso", Shape("Torso", null, Vector3.zero, 0.4f, 0.7f));
		}

		foreach (CollectibleType type in new[] { CollectibleType.star, CollectibleType.buck, CollectibleType.gas, CollectibleType.pinataStar,
			CollectibleType.pinataGas, CollectibleType.jetPack, CollectibleType.stuntBall }) {
			// Capitalises only the first letter of the enum name, so pinataStar gives "PinataStar"
			// and the key "Collectibles/PinataStar".
			string name = char.ToUpper(type.ToString()[0]) + type.ToString().Substring(1);
			Host.RegisterPrefab("Collectibles/" + name, Collectible(name, type));
		}
		Pickup<CratePackage>("Crate", 1f);
		// Both gadget crates share the GadgetCratePackage component and differ only in the gadget
		// type set on the returned component.
		Pickup<GadgetCratePackage>("CrateJetPack", 1f)._gadgeType = CollectibleType.jetPack;
		Pickup<GadgetCratePackage>("CrateStuntBall", 1f)._gadgeType = CollectibleType.stuntBall;
		Pickup<MineItem>("Mine", 0.6f);
		// The accelerator has the largest trigger, radius 4, and a force of 20 set after it is
		// built.
		Pickup<ForceItem>("Accel", 4f)._force = 20f;

		Host.RegisterPrefab("Locations/Desert", DesertLocation());
		Host.RegisterPrefab("Desert/woodenRamp01", Prop("woodenRamp01", new Vector2(-6f, 0f), new Vector2(0f, 2f), new Vector2(0.3f, 0f)));
		// The three buses share one outline. It rises from (-8, 0) to (-4.5, 3), runs flat to
		// (4.5, 3) and drops to (5, 0).
		foreach (string bus in new[] { "busGreen", "busRed", "busBlue" })
			Host.RegisterPrefab("Desert/" + bus, Prop(bus, new Vector2(-8f, 0f), new Vector2(-4.5f, 3f), new Vector2(4.5f, 3f), new Vector2(5f, 0f)));
		Host.RegisterPrefab("Desert/moundsTire", Prop("moundsTire", new Vector2(-3f, 0f), new Vector2(-1f, 0.8f), new Vector2(1f, 0.8f), new Vector2(3f, 0f)));

		Host.RegisterPrefab("JetPackPrefab", JetPack());
		Host.RegisterPrefab("StuntBallPrefab", StuntBall());
		Host.RegisterPrefab("GameSpecialFXManager", FXManager());
	}

	// ---- building blocks ----

	static GameObject Root(string name) {
		// The template object is left inactive. Children made by Node are not deactivated
		// themselves.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The parent is assigned before localPosition, so the position is measured from the parent.
	/// Components are added in the order given.
	/// </summary>
	static GameObject Node(string name, Transform parent, Vector3 position, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Bits of the vertex index pick each corner. Bit 0 chooses x, bit 1 chooses y and bit 2
	/// chooses z, with a fixed depth of 0.2. For example, i = 5 (binary 101) gives (+w/2, -h/2,
	/// +0.1).
	/// </summary>
	static Mesh Box(float width, float height) {
		Mesh mesh = new Mesh();
		Vector3[] v = new Vector3[8];
		for (int i = 0; i < 8; i++) v[i] = new Vector3(((i & 1) - 0.5f) * width, ((i >> 1 & 1) - 0.5f) * height, ((i >> 2 & 1) - 0.5f) * 0.2f);
		mesh.vertices = v;
		// Only the front face (vertices 0 to 3) and the back face (4 to 7) are triangulated, with
		// opposite winding. The box has no side faces.
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6 };
		return mesh;
	}

	static GameObject Shape(string name, Transform parent, Vector3 position, float width, float height) {
		// A null parent yields a standalone inactive root, and any other parent yields a child at
		// the given local position.
		GameObject go = parent == null ? Root(name) : Node(name, parent, position);
		go.AddComponent<MeshFilter>().sharedMesh = Box(width, height);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		return go;
	}

	/// <summary>
	/// The object is registered under "FX/" plus its name. The component of type T is returned so
	/// FXManager can keep its transform.
	/// </summary>
	static T FX<T>(string name) where T : Component {
		GameObject go = Root(name);
		go.AddComponent<T>();
		Host.RegisterPrefab("FX/" + name, go);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// When trigger is true, the sphere detects overlaps for pickups. When it is false, it is a
	/// solid contact shape, as used for bumpers and ragdoll parts.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius, bool trigger) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// ---- bikes ----

	/// <summary>
	/// The game bike: a body, two wheels half a metre across below it, the bumpers that crash it when
	/// they meet the ground, and the rider's targets.
	/// </summary>
	static GameObject GameBike(string name) {
		GameObject root = Root(name);
		root.AddComponent<Rigidbody>();
		BikeController bike = root.AddComponent<BikeController>();
		// The body, bumper and target positions mirror the rider's layout. The Butt sits at (-0.3,
		// 0.6), the hands at x 0.5 and y 0.9, and the feet at (0, 0.1), so each target lines up
		// with its part.
		bike._visuals = new[] { Shape("Body", root.transform, new Vector3(0f, 0.1f, 0f), 1.8f, 0.6f).transform };
		bike._frontWheel = Shape("FrontWheel", root.transform, new Vector3(0.9f, -0.35f, 0f), 0.9f, 0.9f);
		bike._backWheel = Shape("BackWheel", root.transform, new Vector3(-0.9f, -0.35f, 0f), 0.9f, 0.9f);
		bike._extraWheels = new Transform[0];
		GameObject bumper = Node("Bumper", root.transform, new Vector3(0f, 0.1f, 0f));
		// The bumper sphere has radius 0.45 at the body centre, and the rider bumper has radius
		// 0.35 at head height. Both are solid, not triggers, and both are listed in _colliders.
		Sphere(bumper, 0.45f, false);
		GameObject head = Node("RiderBumper", root.transform, new Vector3(-0.1f, 1.2f, 0f));
		Sphere(head, 0.35f, false);
		bike._colliders = new[] { bumper.transform, head.transform };
		// The three targets are empty nodes that carry only a name and a position.
		Node("HandsTarget", root.transform, new Vector3(0.5f, 0.9f, 0f));
		Node("FeetTarget", root.transform, new Vector3(0f, 0.1f, 0f));
		Node("ButtTarget", root.transform, new Vector3(-0.3f, 0.6f, 0f));
		return root;
	}

	/// <summary>
	/// The paint job's look, as the replay shows it: under Pivot a body and the wheels.
	/// </summary>
	static GameObject VisualBike(string name) {
		// The geometry repeats GameBike's body and wheels, but it sits under a Pivot node and has
		// no rigidbody, colliders or controller.
		GameObject root = Root(name);
		Transform pivot = Node("Pivot", root.transform, Vector3.zero).transform;
		Shape("Body", pivot, new Vector3(0f, 0.1f, 0f), 1.8f, 0.6f);
		Shape("FrontWheel", pivot, new Vector3(0.9f, -0.35f, 0f), 0.9f, 0.9f);
		Shape("BackWheel", pivot, new Vector3(-0.9f, -0.35f, 0f), 0.9f, 0.9f);
		return root;
	}

	// ---- riders ----

	/// <summary>
	/// The ragdoll under Pivot, posed on the bike: hinged limbs around the butt, and the butt, hands
	/// and feet with a free joint the bike takes. The ghost has the same parts with no physics.
	/// </summary>
	static GameObject Rider(string name, bool physics) {
		GameObject root = Root(name);
		Transform pivot = Node("Pivot", root.transform, Vector3.zero).transform;
		RiderController rider = root.AddComponent<RiderController>();
		// With physics, each part gets a 2 kg rigidbody (the Butt gets 10 kg), a solid sphere of
		// the given radius, the RagdollCollider tag and a RiderCollider. The ghost gets only the
		// bare nodes.
		Func<string, Vector3, float, GameObject> part = (n, p, r) => {
			GameObject go = Node(n, pivot, p);
			if (physics) {
				go.AddComponent<Rigidbody>().mass = n == "Butt" ? 10f : 2f;
				Sphere(go, r, false);
				go.tag = "RagdollCollider";
				go.AddComponent<RiderCollider>();
			}
			return go;
		};
		// Each hinge turns about the z axis, so limbs swing in the bike's plane within ±30
		// degrees. A spring and a motor drive the joint. It connects to the other part's
		// rigidbody, so that part must already exist.
		Action<GameObject, GameObject> hinge = (go, to) => {
			if (physics) {
				HingeJoint j = go.AddComponent<HingeJoint>();
				j.connectedBody = to.rigidbody;
				j.axis = Vector3.forward;
				j.useLimits = true;
				j.limits = new JointLimits { min = -30f, max = 30f };
				j.spring = new JointSpring { spring = 50f, damper = 5f };
				j.motor = new JointMotor { targetVelocity = 300f, force = 100f };
			}
		};
		// The FixedJoint is added with no connected body here.
		Action<GameObject> toBike = go => { if (physics) go.AddComponent<FixedJoint>(); };

		GameObject head = part("Head", new Vector3(-0.1f, 1.3f, 0f), 0.25f);
		Shape("Helmet", head.transform, Vector3.zero, 0.5f, 0.5f);
		// Index 0 is the left side at z = +0.1 and index 1 is the right side at z = -0.1. The loop
		// below relies on this pairing.
		GameObject[] arms = { part("ArmL", new Vector3(0.1f, 1f, 0.1f), 0.12f), part("ArmR", new Vector3(0.1f, 1f, -0.1f), 0.12f) };
		GameObject[] hands = { part("HandL", new Vector3(0.5f, 0.9f, 0.1f), 0.1f), part("HandR", new Vector3(0.5f, 0.9f, -0.1f), 0.1f) };
		GameObject[] legs = { part("LegL", new Vector3(-0.1f, 0.35f, 0.1f), 0.15f), part("LegR", new Vector3(-0.1f, 0.35f, -0.1f), 0.15f) };
		GameObject[] feet = { part("FootL", new Vector3(0f, 0.1f, 0.1f), 0.1f), part("FootR", new Vector3(0f, 0.1f, -0.1f), 0.1f) };
		GameObject butt = part("Butt", new Vector3(-0.3f, 0.6f, 0f), 0.3f);
		Shape("Torso", butt.transform, new Vector3(0.1f, 0.3f, 0f), 0.4f, 0.7f);
		// The Butt is built after the limbs, but the hinges are only added now that every part and
		// its rigidbody exist.
		toBike(butt);
		hinge(head, butt);
		for (int i = 0; i < 2; i++) {
			hinge(arms[i], butt);
			hinge(hands[i], arms[i]);
			toBike(hands[i]);
			hinge(legs[i], butt);
			hinge(feet[i], legs[i]);
			toBike(feet[i]);
		}
		// Only the physics rider has a RiderCollider on the head, which is why these lines check
		// physics first.
		if (physics) head.GetComponent<RiderCollider>()._isRidersHead = true;
		if (physics) head.GetComponent<RiderCollider>()._playHurtSound = true;

		Func<GameObject[], Transform[]> t = gos => Array.ConvertAll(gos, g => g.transform);
		// The same transform arrays are given to both RiderController and RiderAnalyser.
		rider._hands = t(hands);
		rider._feet = t(feet);
		rider._arms = t(arms);
		rider._legs = t(legs);
		rider._butt = butt.transform;
		rider._head = head.transform;
		if (physics) {
			RiderAnalyser analyser = root.AddComponent<RiderAnalyser>();
			analyser._arms = rider._arms;
			analyser._feet = rider._feet;
			analyser._legs = rider._legs;
			analyser._butt = rider._butt;
			analyser._head = rider._head;
		}
		return root;
	}

	// ---- items ----

	static GameObject Collectible(string name, CollectibleType type) {
		// Every collectible has a trigger sphere of radius 0.6 and a 0.8 box mesh.
		GameObject root = Root(name);
		root.AddComponent<CollectibleItem>()._collectibleType = type;
		Sphere(root, 0.6f, true);
		Shape("Mesh", root.transform, Vector3.zero, 0.8f, 0.8f);
		// The four moving kinds (both piñatas, jet pack and stunt ball) get a rigidbody without
		// gravity.
		if (type == CollectibleType.pinataStar || type == CollectibleType.pinataGas || type == CollectibleType.jetPack || type == CollectibleType.stuntBall) {
			root.AddComponent<Rigidbody>().useGravity = false;
		}
		return root;
	}

	static T Pickup<T>(string name, float radius) where T : Component {
		GameObject root = Root(name);
		T item = root.AddComponent<T>();
		Sphere(root, radius, true);
		// The box is radius tall and centred at half its height, so its base rests on the origin.
		// For example, Accel at radius 4 spans y from 0 to 4.
		Shape("Mesh", root.transform, new Vector3(0f, radius * 0.5f, 0f), radius, radius);
		Host.RegisterPrefab("Pickups/" + name, root);
		return item;
	}

	/// <summary>
	/// A prop the wheels ride on: its outline (left to right, from the ground up) is a ground
	/// collider.
	/// </summary>
	static GameObject Prop(string name, params Vector2[] outline) {
		GameObject root = Root(name);
		// A 6 by 2 box raised by 1 stands on the ground line.
		Shape("Mesh", root.transform, new Vector3(0f, 1f, 0f), 6f, 2f);
		// Every outline point becomes a CurvePoint with an upward normal, in the order given.
		CurveMeshCollider.Create(root.transform, new System.Collections.Generic.List<CurvePoint>(Array.ConvertAll(outline,
			p => new CurvePoint(p, Vector3.up))), "GroundCollider", 0, null);
		return root;
	}

	// ---- world ----

	static GameObject DesertLocation() {
		GameObject root = Root("Desert");
		root.AddComponent<Location>();
		Node("DustFX", root.transform, Vector3.zero, typeof(ParticleEmitter));
		Node("GroundChunkFX", root.transform, Vector3.zero, typeof(ParticleEmitter));
		// All three effects are ParticleEmitter children, and only SkidFX also has an
		// EmitterController.
		Node("SkidFX", root.transform, Vector3.zero, typeof(ParticleEmitter), typeof(EmitterController));
		return root;
	}

	static GameObject JetPack() {
		GameObject root = Root("JetPack");
		// The jet pack's rigidbody is kinematic, so forces do not move it.
		root.AddComponent<Rigidbody>().isKinematic = true;
		Shape("Mesh", root.transform, Vector3.zero, 0.4f, 0.6f);
		// The mesh is 0.6 tall, so its bottom is at -0.3 and the flame sits just below it at -0.4.
		Node("Flame", root.transform, new Vector3(0f, -0.4f, 0f), typeof(ParticleSystem));
		return root;
	}

	/// <summary>
	/// The stunt ball: a bouncing sphere 3 m across a rider, its mesh under MeshPivot, and under
	/// Pivot (shown when it breaks) its pieces.
	/// </summary>
	static GameObject StuntBall() {
		GameObject root = Root("StuntBall");
		root.AddComponent<Rigidbody>().mass = 5f;
		StuntBallCollider ball = root.AddComponent<StuntBallCollider>();
		// A radius of 3 matches the 6 by 6 mesh under MeshPivot.
		ball._radius = 3f;
		// The name matches the PhysicMaterial registered first in Register.
		ball._material = (PhysicMaterial)Resources.Load("StuntBall", typeof(PhysicMaterial));
		Transform meshPivot = Node("MeshPivot", root.transform, Vector3.zero).transform;
		Shape("Mesh", meshPivot, Vector3.zero, 6f, 6f);
		Transform pivot = Node("Pivot", root.transform, Vector3.zero).transform;
		for (int i = 0; i < 4; i++) {
			// Bit 0 of i picks x and bit 1 picks y. Piece 0 sits at (-1, -1), 1 at (1, -1), 2 at
			// (-1, 1) and 3 at (1, 1). With 2 by 2 boxes, the pieces tile a 4 by 4 square.
			GameObject piece = Shape("Piece" + i, pivot, new Vector3((i & 1) * 2f - 1f, (i >> 1) * 2f - 1f, 0f), 2f, 2f);
			piece.AddComponent<Rigidbody>();
		}
		return root;
	}

	static GameObject FXManager() {
		GameObject root = Root("GameSpecialFXManager");
		GameSpecialFXManager fx = root.AddComponent<GameSpecialFXManager>();
		// Each FX call registers its effect as "FX/" plus the name before the manager keeps its
		// transform.
		fx._slamLinesPrefab = FX<ParticleSystem>("SlamLines").transform;
		fx._accelLinesPrefab = FX<ParticleSystem>("AccelLines").transform;
		fx._springLinesPrefab = FX<ParticleSystem>("SpringLines").transform;
		fx._megaBoostPrefab = FX<ParticleSystem>("MegaBoost").transform;
		fx._collectPrefab = FX<ParticleSystem>("Collect").transform;
		fx._sparksPrefab = FX<ParticleSystem>("Sparks").transform;
		fx._explosionPrefab = FX<ParticleSystem>("Explosion").transform;
		fx._boostTrailPrefab = FX<TrailRenderer>("BoostTrail").transform;
		fx._collectibleTrailPrefab = FX<TrailRenderer>("CollectibleTrail").transform;
		// Shape does not register anything, so the shadow is registered by hand under the same
		// "FX/" prefix.
		fx._shadowPrefab = Shape("Shadow", null, Vector3.zero, 2f, 0.2f).transform;
		Host.RegisterPrefab("FX/Shadow", fx._shadowPrefab.gameObject);
		return root;
	}
}
