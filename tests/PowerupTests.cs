using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests
{
	// A single race after the intro and the countdown; the player's kart first.
	static PhysCar[] Race()
	{
		TestHost.Reset();
		PhysCar[] karts = PowerupScene.Load();
		RaceScene.StartRace();
		return karts;
	}

	// The player drives off the grid and leads.
	static PhysCar[] Lead()
	{
		PhysCar[] karts = Race();
		RaceScene.Drive(karts[0], 30);
		Assert.Equal(1, karts[0].pPosition);
		return karts;
	}

	static int Available(PowerupType type)
	{
		return PrefabManager.pInstance._PowerupInstances.Single(p => p._Type == type)._Available;
	}

	// A thrown kart (PhysCar.Reset) is switched off while it flickers; a hit kart carries the powerup's mark.
	static bool Knocked(PhysCar kart, PowerupType type)
	{
		return !kart.enabled || kart.pCurrentPowerUpOnMe == type;
	}

	// Powerups: the leader drives through a powerup box: the HUD runs the draw, and two seconds later the kart holds a
	// powerup of the first places' band, taken from its pool; the box is gone until it comes back.
	[Fact]
	public void TheBoxGivesTheLeaderAPowerupOfItsBand()
	{
		PhysCar kart = Lead()[0];
		RaceScene.Drive(kart, 300, () => kart.pUiGameInstance.IsRandomPowerupVisible());
		Assert.Equal(1, kart.pPosition);
		Assert.Equal(PowerupType.NONE, kart.pPowerupManager.pCurrentPowerupType);
		ObPickups box = (ObPickups)Object.FindObjectOfType(typeof(ObPickups));
		Assert.False(box.renderer.enabled);
		RaceScene.Drive(kart, 120);
		PowerupType type = kart.pPowerupManager.pCurrentPowerupType;
		Assert.Contains(type, new[] { PowerupType.K9MISSILE, PowerupType.FAKE_POWERUP, PowerupType.TOMATO, PowerupType.SHIELD, PowerupType.OIL_SPILL, PowerupType.EMP });
		Assert.False(kart.pUiGameInstance.IsRandomPowerupVisible());
		Assert.Equal(0, Available(type));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Powerups: the leader's powerup, used with A, reaches the karts its rule picks: the next place (a tomato the next
	// two); a lightning cloud and a frost pixie first hover over it, the missiles fly to it. No other kart is touched.
	[Theory]
	[InlineData(PowerupType.K9MISSILE, 40, 2, 0)]
	[InlineData(PowerupType.BOXING_GLOVE, 40, 2, 0)]
	[InlineData(PowerupType.BOOMERANG, 40, 2, 0)]
	[InlineData(PowerupType.TOMATO, 1, 2, 3)]
	[InlineData(PowerupType.LIGHTNING, 160, 2, 0)]
	[InlineData(PowerupType.FROST_BLOCK, 160, 2, 0)]
	public void ThePowerupReachesTheKartsNextInPlace(PowerupType type, int frames, int first, int second)
	{
		PhysCar[] karts = Lead();
		PhysCar[] reached = karts.Where(k => k.pPosition == first || k.pPosition == second).ToArray();
		PowerupScene.Use(karts[0], type);
		EngineHost.Run(frames);
		Assert.Equal(reached, karts.Where(k => k.pCurrentPowerUpOnMe == type));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Powerups: on the grid, a whirlwind throws the karts it touches and an EMP stops those around the user (found by
	// their chassis): the three grid neighbours, no kart further back.
	[Theory]
	[InlineData(PowerupType.WHIRL_WIND)]
	[InlineData(PowerupType.EMP)]
	public void ThePowerupReachesTheKartsAroundTheUser(PowerupType type)
	{
		PhysCar[] karts = Race();
		Vector3 at = karts[0].transform.position;
		PhysCar[] near = karts.Skip(1).OrderBy(k => Vector3.Distance(k.transform.position, at)).Take(3).ToArray();
		PowerupScene.Use(karts[0], type);
		EngineHost.Run(3);
		Assert.Equal(near, karts.Skip(1).Where(k => Knocked(k, type)).OrderBy(k => Vector3.Distance(k.transform.position, at)));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Powerups: a fake box dropped at the leader's last waypoint throws the karts that drive into it, and goes back to its
	// pool.
	[Fact]
	public void AFakeBoxThrowsTheKartsThatDriveIntoIt()
	{
		PhysCar[] karts = Lead();
		RaceScene.Drive(karts[0], 60, () => karts[0].transform.position.z > 26f);
		PowerupScene.Use(karts[0], PowerupType.FAKE_POWERUP);
		EngineHost.Run(30);
		Assert.True(karts[0].enabled);
		Assert.Contains(karts.Skip(1), k => Knocked(k, PowerupType.FAKE_POWERUP) && k.transform.position.z < 20f);
		Assert.Equal(1, Available(PowerupType.FAKE_POWERUP));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Powerups: oil rides behind the kart that holds it; used, it lies two waypoints back, and the player who drives into
	// it spins.
	[Fact]
	public void OilLeftBehindSpinsTheKartThatDrivesIntoIt()
	{
		PhysCar[] karts = Race();
		PhysCar oiler = karts[1];
		oiler.pPowerupManager.AddPowerupOfType(PowerupType.OIL_SPILL);
		for (int i = 0; i < 300 && oiler.pCurrentWaypointIdx < 2; i++)
			EngineHost.Frame();
		Assert.Equal(oiler.transform, PrefabManager.pInstance.GetActiveTransforms(PowerupType.OIL_SPILL)[0]._Transform.parent);
		oiler.UsePowerup();
		PhysCar kart = karts[0];
		RaceScene.Drive(kart, 60, () => kart.transform.position.z > 19f);
		Quaternion heading = kart.transform.rotation;
		RaceScene.Drive(kart, 15);
		Assert.True(Quaternion.Angle(heading, kart.transform.rotation) > 90f);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Powerups: the dragon carries the player's kart above the track along the waypoints, then lets it down to drive on.
	[Fact]
	public void TheDragonCarriesTheKartAlongTheTrack()
	{
		PhysCar kart = Lead()[0];
		Vector3 start = kart.transform.position;
		PowerupScene.Use(kart, PowerupType.DRAGON);
		EngineHost.Run(60);
		Assert.Equal(PowerupType.DRAGON, kart.pCurrentPowerUpOnMe);
		Assert.True(kart.rigidbody.isKinematic);
		Assert.True(kart.transform.position.y > 3f);
		Assert.True(kart.transform.position.z > start.z + 20f);
		EngineHost.Run(200);
		Assert.Equal(PowerupType.NONE, kart.pCurrentPowerUpOnMe);
		Assert.False(kart.rigidbody.isKinematic);
		Assert.True(kart.IsOnGround());
		Assert.Equal(1, Available(PowerupType.DRAGON));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Shield: it takes the next hit (an EMP next to the player), blinks and is gone; the hit after it reaches the kart.
	[Fact]
	public void AShieldTakesTheNextHit()
	{
		PhysCar[] karts = Race();
		PowerupScene.Use(karts[0], PowerupType.SHIELD);
		Assert.Equal(PowerupType.SHIELD, karts[0].pCurrentPowerUpOnMe);
		karts[1].pPowerupManager.AddPowerupOfType(PowerupType.EMP);
		karts[1].UsePowerup();
		Assert.Equal(PowerupType.EMP, karts[2].pCurrentPowerUpOnMe);
		Assert.Equal(PowerupType.SHIELD, karts[0].pCurrentPowerUpOnMe);
		EngineHost.Run(60);
		Assert.Equal(PowerupType.NONE, karts[0].pCurrentPowerUpOnMe);
		Assert.Equal(1, Available(PowerupType.SHIELD));
		karts[1].pPowerupManager.AddPowerupOfType(PowerupType.EMP);
		karts[1].UsePowerup();
		Assert.Equal(PowerupType.EMP, karts[0].pCurrentPowerUpOnMe);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Steal: the boxing glove knocks the powerup out of the kart it hits; the powerup hovers over that kart, flies to
	// the thief and is his once it has hovered there.
	[Fact]
	public void AStolenPowerupMovesToTheThief()
	{
		PhysCar[] karts = Lead();
		PhysCar victim = karts.Single(k => k.pPosition == 2);
		victim.pPowerupManager.AddPowerupOfType(PowerupType.SHIELD);
		PowerupScene.Use(karts[0], PowerupType.BOXING_GLOVE);
		EngineHost.Run(40);
		Assert.Equal(PowerupType.BOXING_GLOVE, victim.pCurrentPowerUpOnMe);
		Assert.Equal(PowerupType.NONE, victim.pPowerupManager.pCurrentPowerupType);
		StealPowerup steal = (StealPowerup)Object.FindObjectsOfType(typeof(StealPowerup)).Single(s => ((StealPowerup)s).enabled);
		Assert.True(Vector3.Distance(steal.transform.position, victim.transform.position) < 3f);
		EngineHost.Run(400);
		Assert.Equal(PowerupType.SHIELD, karts[0].pPowerupManager.pCurrentPowerupType);
		Assert.False(karts[0].pPowerupBeingStolen);
		Assert.False(steal.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Target searches go down to the last place: when an EMP has just stopped the karts in places 2 to 5, the leader's
	// glove and boomerang reach the last kart.
	[Theory]
	[InlineData(PowerupType.BOXING_GLOVE)]
	[InlineData(PowerupType.BOOMERANG)]
	public void TheLastKartCanBeReached(PowerupType type)
	{
		PhysCar[] karts = Lead();
		foreach (PhysCar kart in karts.Where(k => k.pPosition > 1 && k.pPosition < 6))
			kart.PowerupReset(false, PowerupType.EMP);
		PhysCar last = karts.Single(k => k.pPosition == 6);
		PowerupScene.Use(karts[0], type);
		EngineHost.Run(40);
		Assert.Equal(type, last.pCurrentPowerUpOnMe);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Pools: a kart that stops with its powerup unused gives the object back once, while another kart holds the pool's
	// other whirlwind.
	[Fact]
	public void AStoppedKartGivesItsUnusedPowerupBackOnce()
	{
		PhysCar[] karts = Race();
		karts[0].pPowerupManager.AddPowerupOfType(PowerupType.WHIRL_WIND);
		karts[1].pPowerupManager.AddPowerupOfType(PowerupType.WHIRL_WIND);
		karts[0].StopGame(true);
		Assert.Equal(1, Available(PowerupType.WHIRL_WIND));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Pools: a powerup used with no kart to reach (an EMP has just stopped all the others) gives its object back, so the
	// box can deal that type again; lightning and frost find no kart to strike.
	[Theory]
	[InlineData(PowerupType.K9MISSILE)]
	[InlineData(PowerupType.BOXING_GLOVE)]
	[InlineData(PowerupType.TOMATO)]
	[InlineData(PowerupType.LIGHTNING)]
	[InlineData(PowerupType.FROST_BLOCK)]
	public void APowerupWithNoKartToReachGoesBackToItsPool(PowerupType type)
	{
		PhysCar[] karts = Lead();
		foreach (PhysCar kart in karts.Skip(1))
			kart.PowerupReset(false, PowerupType.EMP);
		PowerupScene.Use(karts[0], type);
		Assert.True(karts.Skip(1).All(k => k.pCurrentPowerUpOnMe == PowerupType.EMP));
		Assert.Equal(PowerupType.NONE, karts[0].pPowerupManager.pCurrentPowerupType);
		Assert.Equal(1, Available(type));
		Assert.NotNull(PrefabManager.pInstance.GetInstance(type, 1));
		Assert.Empty(EngineHost.Exceptions);
	}
}
