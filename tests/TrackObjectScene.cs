using UnityEngine;

// Track objects as a level holds them, laid on the tests' track (RaceScene) with the rest of the track when it loads. The
// time-attack kart starts at (0, 0, 14) and drives up the first straight along x = 0 toward node 1 at z = 60: the objects
// lie across that straight. The karts' roots are on the Vehicle layer with a body collider, as the objects expect.
public static class TrackObjectScene
{
	// Sets the race up (one player unless drivers are given) with the objects that lay() puts on the track, starts it and
	// returns the first player's kart.
	public static PhysCar Race(GameModes mode, System.Action lay, params Characters[] drivers)
	{
		RaceScene.Setup(mode, Difficulty.EASY, drivers.Length > 0 ? drivers : new Characters[] { Characters.CJ });
		foreach (GameObject kart in new GameObject[] { RaceScene.KartPrefab, RaceScene.AiKartPrefab })
		{
			kart.layer = GameUtilities.mVehicleMask;
			BoxCollider body = kart.AddComponent<BoxCollider>();
			body.center = new Vector3(0, 1, 0);
			body.size = new Vector3(2, 1, 3);
		}
		EngineHost.LevelLoader = delegate(string level)
		{
			RaceScene.Serve(level);
			if (level == RaceScene.Theme + "Track" + RaceScene.TrackId)
				lay();
		};
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		RaceScene.StartRace();
		return LevelManager.pAllPhysCars[0];
	}

	static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	// A trigger across the track at z with the object's script (some are internal to the game, so by name) and its
	// inspector fields as name, value pairs.
	public static Component Trigger(string type, float z, params object[] fields)
	{
		Component c = Box(type, new Vector3(0, 1, z), new Vector3(8, 2, 2), true).AddComponent(type);
		for (int i = 0; i < fields.Length; i += 2)
			c.GetType().GetField((string)fields[i]).SetValue(c, fields[i + 1]);
		return c;
	}

	public static T Trigger<T>(float z, params object[] fields) where T : Component
	{
		return (T)Trigger(typeof(T).Name, z, fields);
	}

	public static Transform Point(string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		return go.transform;
	}

	// Children named "0", "1"... at these points (a spline's or a path's nodes).
	static GameObject Nodes(GameObject parent, params Vector3[] points)
	{
		for (int i = 0; i < points.Length; i++)
			Point(i.ToString(), points[i]).parent = parent.transform;
		return parent;
	}

	// A collection-mode collectible that floats and turns.
	public static void Collectible(float z)
	{
		Collectibles item = Trigger<Collectibles>(z);
		item.gameObject.AddComponent<MeshRenderer>();
		item.gameObject.AddComponent<ObFloat>();
		item.gameObject.AddComponent<ObRotate>();
	}

	// A ramp of three steps up to a 1.2 high top that ends at z + 13, the ramp trigger over it.
	public static void Ramp(float z, float drag)
	{
		for (int i = 1; i <= 3; i++)
			Box("Step" + i, new Vector3(0, 0.2f * i, z + 2 * i + (i == 3 ? 3 : 0)), new Vector3(8, 0.4f * i, i == 3 ? 8 : 2), false).layer = GameUtilities.mGroundMask;
		Box("Ramp", new Vector3(0, 1.5f, z + 7), new Vector3(8, 3, 12), true).AddComponent<ObRampTrigger>()._DragScale = drag;
	}

	// A jump that carries the kart up a spline from z to 8 m high and down again 30 m on, a metre a frame.
	public static void SplineJump(float z)
	{
		SplineControl spline = Nodes(new GameObject("JumpSpline"), new Vector3(0, 0, z + 2), new Vector3(0, 8, z + 17), new Vector3(0, 0, z + 32)).AddComponent<SplineControl>();
		spline.Speed = 1f;
		spline._AlignTangent = true;
		Trigger<SplineJump>(z)._JumpSpline = spline;
	}

	// A trigger that swings the kart in an arc over a point 10 m below the track to 30 m on, in a second.
	public static void Slerp(float z)
	{
		Trigger<SlerpKart>(z, "_FromPoint", Point("From", new Vector3(0, 0, z)), "_ToPoint", Point("To", new Vector3(0, 0, z + 30)),
			"_Center", Point("Center", new Vector3(0, -10, z + 15)), "_Duration", 1f);
	}

	// Scenery that breaks when a kart hits it: its pieces fly apart (Destructible), or a barrier's pieces show while its
	// animation plays (DestructibleAnim); either is whole again after the respawn time.
	public static Renderer Destructible(float z, bool animated, float respawn)
	{
		GameObject go = Trigger(animated ? "DestructibleAnim" : "Destructible", z, "_RespawnTime", respawn).gameObject;
		if (animated)
			go.AddComponent<Animation>();
		for (int i = 0; i < 4; i++)
		{
			GameObject piece = new GameObject("Piece0" + i);
			piece.transform.parent = go.transform;
			piece.transform.localPosition = new Vector3(i - 1.5f, 0, 0);
			piece.AddComponent<MeshRenderer>();
			if (!animated)
				piece.AddComponent<Rigidbody>();
		}
		return go.AddComponent<MeshRenderer>();
	}

	// A shortcut (path 1) from the first straight across to node 3: the NavigationPath trigger at its mouth routes the
	// players onto it, the shortcut's own trigger the AI karts.
	public static void Shortcut(float z)
	{
		GameObject path = Nodes(Box("Shortcut", new Vector3(0, 1, z), new Vector3(8, 2, 2), true), new Vector3(0, 0, z + 10), new Vector3(15, 0, z + 30), new Vector3(35, 0, z + 45));
		path.AddComponent<ShortcutPath>();
		Trigger<NavigationPath>(z, "_PathID", 1, "_Type", NavigationPath.Type.ENTRY);
	}
}
