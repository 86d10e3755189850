using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackObjectTests
{
	// Track objects: each object laid across the first straight 35 m on, and the first sign of what it does to the time-attack
	// kart that reaches it, the player holding 2 and B (B spends the boost store when there is one).
	[Theory]
	[InlineData("ObSpeedBooster")]
	[InlineData("BoostCell")]
	[InlineData("Ramp")]
	[InlineData("Teleport")]
	[InlineData("Crusher")]
	[InlineData("CrusherImpulse")]
	[InlineData("ObBumpyRoadTrigger")]
	[InlineData("ObTriggerDragToTarget")]
	[InlineData("Collectibles")]
	[InlineData("SplineJump")]
	[InlineData("SpinKart")]
	[InlineData("SlerpKart")]
	[InlineData("ResetKart")]
	[InlineData("PhysSurface")]
	public void AKartReachingATrackObjectIsActedOn(string kind)
	{
		TestHost.Reset();
		Func<PhysCar, bool> acted = null;
		PhysCar kart = TrackObjectScene.Race(GameModes.TIMEATTACK, delegate { acted = Lay(kind, 35); });
		WiiInput.SetButtons(0, (uint)(WiiButton.Two | WiiButton.B));
		for (int i = 0; i < 200 && !acted(kart); i++)
			EngineHost.Frame();
		Assert.True(acted(kart));
		Assert.Empty(EngineHost.Exceptions);
	}

	static Func<PhysCar, bool> Lay(string kind, float z)
	{
		Func<PhysCar, bool> thrown = k => k.pSpeed > 2 * k._TopSpeed;
		Func<PhysCar, bool> spun = k => k.transform.forward.z < 0f;
		Func<PhysCar, bool> putBack = k => !k.enabled && k.transform.position == RaceScene.Nodes[0];
		switch (kind)
		{
		case "Ramp":
			TrackObjectScene.Ramp(z, 2f);
			return k => k.transform.position.y > 0.3f && k.rigidbody.velocity.z < 0.75f * k._TopSpeed;
		case "Teleport":
			TrackObjectScene.Trigger<Teleport>(z, "_TeleportToTransform", TrackObjectScene.Point("To", new Vector3(20, 0, 40)));
			return k => k.transform.position == new Vector3(20, 0, 40);
		case "Crusher":
			TrackObjectScene.Trigger("CrusherMasterTrigger", z, "_SlaveTriggerObject", TrackObjectScene.Trigger("CrusherSlaveTrigger", z - 1).gameObject);
			return putBack;
		case "CrusherImpulse":
			TrackObjectScene.Trigger("CrusherMasterTrigger", z, "_ApplyImpulse", true);
			return spun;
		case "ObBumpyRoadTrigger":
			TrackObjectScene.Trigger(kind, z);
			return k => k.transform.position.y > 0.2f;
		case "ObTriggerDragToTarget":
			TrackObjectScene.Trigger(kind, z, "_Target", TrackObjectScene.Point("To", new Vector3(20, 0, z)), "_DragForce", 5f);
			return k => k.rigidbody.velocity.x > 5f;
		case "Collectibles":
			TrackObjectScene.Collectible(z);
			return k => k.pCoinsCollected == 1;
		case "SplineJump":
			TrackObjectScene.SplineJump(z);
			return thrown;
		case "SpinKart":
			TrackObjectScene.Trigger(kind, z);
			return spun;
		case "SlerpKart":
			TrackObjectScene.Slerp(z);
			return thrown;
		case "ResetKart":
			TrackObjectScene.Trigger(kind, z);
			return putBack;
		case "PhysSurface":
			TrackObjectScene.Trigger<PhysSurface>(z, "_SurfaceFriction", 30f);
			return k => k.GetEffectiveSpeed(1f) < 1f;
		}
		TrackObjectScene.Trigger(kind, z);
		return k => k.rigidbody.velocity.z > 1.2f * k._TopSpeed;
	}

	// The bumpy road rumbles the remote of each player whose kart is on it, player 2's here, until the kart has left it.
	[Fact]
	public void TheBumpyRoadRumblesItsPlayersRemoteWhileOnIt()
	{
		TestHost.Reset();
		TrackObjectScene.Race(GameModes.SINGLERACE, delegate { TrackObjectScene.Trigger("ObBumpyRoadTrigger", 40).GetComponent<BoxCollider>().size = new Vector3(8, 2, 20); }, Characters.CJ, Characters.NINJA);
		PhysCar kart = LevelManager.pAllPhysCars[1];
		RaceScene.Drive(kart, 300, () => WiiInput.IsRumbleMotorPlaybackPlaying(1));
		Assert.True(WiiInput.IsRumbleMotorPlaybackPlaying(1));
		Assert.DoesNotContain("PlayRumbleMotor 0", WiiInput.Calls);
		RaceScene.Drive(kart, 300, () => kart.transform.position.z > 55f);
		WiiInput.Calls.Clear();
		EngineHost.Run(60);
		Assert.DoesNotContain("PlayRumbleMotor 1", WiiInput.Calls);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A kart breaks a destructible on the track: the whole mesh gives way to its pieces until the respawn time is up.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DestructiblesBreakAndComeBack(bool animated)
	{
		TestHost.Reset();
		Renderer whole = null;
		PhysCar kart = TrackObjectScene.Race(GameModes.TIMEATTACK, delegate { whole = TrackObjectScene.Destructible(35, animated, 1f); });
		Renderer piece = whole.transform.FindChild("Piece00").renderer;
		RaceScene.Drive(kart, 150, () => !whole.enabled);
		Assert.True(!whole.enabled && piece.enabled);
		EngineHost.Run(60);
		Assert.True(whole.enabled && !piece.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A shortcut from the first straight to node 3: the NavigationPath trigger at its mouth routes the player onto it, the
	// shortcut's own trigger the AI karts; at its end the player is back on the race path at node 3.
	[Fact]
	public void PlayersAndAiKartsTakeTheShortcut()
	{
		TestHost.Reset();
		PhysCar kart = TrackObjectScene.Race(GameModes.SINGLERACE, delegate { TrackObjectScene.Shortcut(30); });
		RaceScene.Drive(kart, 150, () => kart.pCurrentPathID == 1);
		Assert.Equal(1, kart.pCurrentPathID);
		RaceScene.Drive(kart, 200, () => kart.pCurrentPathID == 0);
		Assert.Equal(3, kart.pCurrentWaypointIdx);
		Assert.True(LevelManager.pAllPhysCars.Where(k => k.pType == Vehicle.Type.AI).All(k => k.pCurrentPathID == 1));
		Assert.Empty(EngineHost.Exceptions);
	}
}
