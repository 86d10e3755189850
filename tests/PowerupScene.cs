/*
 * Builds the race scene that the powerup tests drive. Load sets up a single race with RaceScene,
 * adds the powerup components to the kart prefabs, installs Serve as the level loader and then
 * loads "Racing", so every kart spawned from those prefabs carries the components. Serve passes
 * each load on to RaceScene.Serve first and then adds its own objects: the PrefabManager's pools
 * for "Racing", and the powerup box for any other level. The prefabs must be changed and the
 * loader installed before LoadLevel, or the spawned karts and pools would miss them.
 */
using UnityEngine;

// Powerups on the "Racing" scene and the test track (RaceScene): the twelve powerups on each kart's "Powerups" child,
// the PrefabManager's pools (one object of each type but two whirlwinds; the boomerang's missiles come from the red
// shell each kart makes), the steal display, the dirt splat, and a powerup box among the easy level objects on the
// track's second straight. The karts' wheel colliders lie on the vehicle layer, their chassis on its own.
public static class PowerupScene
{
	/// <summary>
	/// Child sets this as a local position, so it is relative to the track's "Powerups" group, not
	/// to the world.
	/// </summary>
	public static readonly Vector3 BoxAt = new Vector3(30, 1, 80);

	// A single race on the easy level: the player's kart first, then five AI karts.
	public static PhysCar[] Load()
	{
		RaceScene.Setup(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		Kart(RaceScene.KartPrefab);
		Kart(RaceScene.AiKartPrefab);
		// This has to come before LoadLevel so that Serve handles "Racing" and the track it brings
		// in.
		EngineHost.LevelLoader = Serve;
		Application.LoadLevel("Racing");
		// One frame lets the GameManager spawn the karts before pAllPhysCars is read.
		EngineHost.Frame();
		return LevelManager.pAllPhysCars.ToArray();
	}

	// The kart's powerup, queued as a box gives it (PowerupManager.AddPowerupOfType), then A on the remote.
	public static void Use(PhysCar kart, PowerupType type)
	{
		kart.pPowerupManager.AddPowerupOfType(type);
		TestHost.Press((int)kart.pPlayerId, WiiButton.A);
	}

	static void Kart(GameObject kart)
	{
		foreach (WheelCollider wheel in kart.GetComponentsInChildren(typeof(WheelCollider)))
			wheel.gameObject.layer = GameUtilities.mVehicleMask;
		// FindChild gives null when there is no "Powerups" child, so a prefab without one fails
		// here.
		GameObject powerups = kart.transform.FindChild("Powerups").gameObject;
		Dragon dragon = powerups.AddComponent<Dragon>();
		dragon._Duration = 1.5f;
		dragon._Speed = 30f;
		dragon._ImpulseForce = 0.5f;
		powerups.AddComponent<WhirlWind>()._Duration = 4f;
		powerups.AddComponent<K9MissilePowerUp>()._Duration = 5f;
		powerups.AddComponent<Lightning>();
		powerups.AddComponent<FakePowerup>();
		powerups.AddComponent<Tomato>()._Duration = 2f;
		powerups.AddComponent<Shield>()._Duration = 10f;
		powerups.AddComponent<OilSpill>()._Duration = 5f;
		powerups.AddComponent<FrostBlock>();
		powerups.AddComponent<Emp>()._RadiusDamageRange = 7f;
		powerups.AddComponent<BoxingGlove>();
		powerups.AddComponent<Boomerang>()._Duration = 5f;
	}

	static void Serve(string level)
	{
		RaceScene.Serve(level);
		// Any level not called "Racing" is taken to be the track, which must hold a LevelManager
		// whose _EasyLevelObjects contains "Powerups".
		if (level == "Racing")
			Pools((PrefabManager)Object.FindObjectOfType(typeof(PrefabManager)));
		else
		{
			LevelManager track = (LevelManager)Object.FindObjectOfType(typeof(LevelManager));
			GameObject box = Child(track._EasyLevelObjects.FindChild("Powerups").gameObject, "PowerupBox", BoxAt);
			box.AddComponent<MeshRenderer>();
			box.AddComponent<ObPickups>()._Type = ObPickups.Type.POWERUP;
			Trigger(box, new Vector3(2, 4, 16));
		}
	}

	static void Pools(PrefabManager manager)
	{
		GameObject dragon = new GameObject("PfDragon");
		Child(dragon, "Chst", Vector3.up);
		GameObject whirlwind = new GameObject("PfWhirlWind");
		whirlwind.AddComponent<PowerupCollision>();
		whirlwind.AddComponent<Animation>();
		Trigger(whirlwind, new Vector3(12, 4, 12));
		GameObject lightning = new GameObject("PfLightning");
		lightning.AddComponent<LightningObject>();
		lightning.AddComponent<Animation>();
		GameObject fake = new GameObject("PfFakePowerup");
		fake.AddComponent<FakePowerupObj>();
		Trigger(fake, new Vector3(16, 4, 2));
		GameObject tomato = new GameObject("PfTomato");
		// TomatoSplat gets two material effects.
		tomato.AddComponent<TomatoSplat>()._Effect = new MaterialEffect[] { new MaterialEffect(), new MaterialEffect() };
		GameObject shield = new GameObject("PfShield");
		shield.AddComponent<PowerupCollision>();
		Trigger(shield, new Vector3(3, 3, 5));
		GameObject oil = new GameObject("PfOilSpill");
		oil.AddComponent<OilSpillObject>();
		Child(oil, "Balloon", Vector3.up);
		Child(oil, "PfPrtOilDrop", Vector3.zero).AddComponent<ParticleEmitter>();
		GameObject plane = Child(oil, "Plane", Vector3.zero);
		plane.AddComponent<SpinKart>();
		Trigger(plane, new Vector3(16, 1, 2));
		GameObject pixie = new GameObject("PfPixie");
		pixie.AddComponent<Animation>();
		PixieObject frost = pixie.AddComponent<PixieObject>();
		frost._CloudTransform = Child(pixie, "Cloud", Vector3.zero).transform;
		frost._IceCubeTransform = Child(pixie, "IceCube", Vector3.zero).transform;
		frost._IceCubeTransform.gameObject.AddComponent<Animation>();
		GameObject emp = new GameObject("PfEmp");
		// There are eleven entries and none for BOOMERANG. Each has a count of 1 except the
		// whirlwind's 2, so two karts can hold a whirlwind at the same time.
		manager._PowerupInstances = new PrefabManager.PowerupInstances[]
		{
			Pool(PowerupType.DRAGON, dragon), Pool(PowerupType.WHIRL_WIND, whirlwind, 2),
			Pool(PowerupType.K9MISSILE, Missile("PfK9Missile")),
			Pool(PowerupType.LIGHTNING, lightning), Pool(PowerupType.FAKE_POWERUP, fake), Pool(PowerupType.TOMATO, tomato),
			Pool(PowerupType.SHIELD, shield), Pool(PowerupType.OIL_SPILL, oil), Pool(PowerupType.FROST_BLOCK, pixie),
			Pool(PowerupType.EMP, emp), Pool(PowerupType.BOXING_GLOVE, Missile("PfBoxingGlove"))
		};
		GameObject shell = new GameObject("PfRedShell");
		// There are three missiles, at local x of -1, 0 and 1 and one unit up. Each is disabled so
		// it stays still until it is launched.
		for (int i = 0; i < 3; i++)
			Child(shell, "Missile", new Vector3(i - 1, 1, 0)).AddComponent<K9Missile>().enabled = false;
		manager._RedShell = Prefab(shell);
		GameObject splat = new GameObject("PfDirtSplat");
		Child(splat, "DirtScreen", Vector3.zero).AddComponent<MeshRenderer>().material = new Material(Shader.Find("Dirt"));
		manager._DirtSplat = Prefab(splat);
		GameObject steal = new GameObject("PfStealPowerup");
		steal.AddComponent<StealPowerup>();
		manager._StealPowerup = Prefab(steal);
	}

	static GameObject Missile(string name)
	{
		GameObject missile = new GameObject(name);
		// The K9Missile is disabled so a pooled copy does not fly before it is fired.
		missile.AddComponent<K9Missile>().enabled = false;
		return missile;
	}

	/// <summary>
	/// Builds one pool entry. For example, Pool(PowerupType.WHIRL_WIND, whirlwind, 2) makes an
	/// entry of type WHIRL_WIND with _Count 2, whose _Prefab is the whirlwind's transform.
	/// </summary>
	static PrefabManager.PowerupInstances Pool(PowerupType type, GameObject prefab, int count = 1)
	{
		PrefabManager.PowerupInstances pool = new PrefabManager.PowerupInstances();
		pool._Type = type;
		pool._Prefab = Prefab(prefab);
		pool._Count = count;
		return pool;
	}

	/// <summary>
	/// Returns the Transform because the PrefabManager's pool, red shell, dirt and steal fields
	/// take Transforms.
	/// </summary>
	static Transform Prefab(GameObject go)
	{
		EngineHost.MakePrefab(go);
		return go.transform;
	}

	/// <summary>
	/// A trigger collider lets karts drive through the box while still raising trigger events.
	/// </summary>
	static void Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The parent is set first so that the local position that follows is measured from the
		// parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
