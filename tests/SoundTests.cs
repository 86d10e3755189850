using System.Linq;
using UnityEngine;
using Xunit;

// Sound: what SoundManager and BackgroundAudio play through the Sn channels, from their callers in the menus and the
// race; then the channel rules they rest on (pools, queues, OnSnEnd).
public class SoundTests
{
	// The theme's ambience from the load, the fly-over during the pan, the pre-race loop behind the objectives, the
	// countdown; at the start the music of the theme's track and the racing ambience, and the pre-race loop stops.
	[Fact]
	public void TheThemeAndTrackMusicPlayFromTheLoadToTheStart()
	{
		TestHost.Reset();
		SoundScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		Assert.True(SoundScene.Channel("DEFAULT_POOL").pLoop);
		RaceScene.StartRace();
		EngineHost.Run(2);
		Assert.Equal(new[] { "DEFAULT_POOL: SNOWYPEAKAmbience", "Pool2: FLY_THROUGH", "Pool2: PRE_RACE_MULTIPLE", "VO_Pool: SINGLERACEVO", "Pool1: COUNTDOWN",
			"Pool1: RACING_STARTS", "Music_Pool: SNOWYPEAKMusic1", "Ambient_Racing_Pool: RacingAmbience", "EngineIdle: EngineIdle" }, SoundScene.Heard);
		Assert.False(SoundScene.Channel("Pool2").pAudioSource.isPlaying);
		Assert.True(SoundScene.Channel("Music_Pool").pAudioSource.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The player's kart idles on the grid, revs up with speed (the forward loop capped at the limit volume, its pitch
	// rising), and backing up plays the reverse loop.
	[Fact]
	public void TheKartsEngineIdlesRevsWithSpeedAndReverses()
	{
		TestHost.Reset();
		PhysCar kart = SoundScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		EngineHost.Run(2);
		AudioSource idle = SoundScene.Channel("EngineIdle").pAudioSource;
		Assert.True(idle.isPlaying && idle.loop);
		Assert.Equal(1f, idle.volume);
		RaceScene.Drive(kart, 30);
		AudioSource forward = SoundScene.Channel("EngineForward").pAudioSource;
		float pitch = forward.pitch;
		RaceScene.Drive(kart, 30);
		Assert.True(forward.isPlaying && forward.loop);
		Assert.Equal(0.3f, forward.volume);
		Assert.True(forward.pitch > pitch && pitch > 0.5f);
		Assert.Equal(0f, idle.volume);
		WiiInput.SetButtons(0, (uint)WiiButton.One);
		EngineHost.Run(120);
		AudioSource reverse = SoundScene.Channel("EngineReverse").pAudioSource;
		Assert.True(reverse.isPlaying && reverse.volume > 0f);
		Assert.Equal(0f, forward.volume);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Driving into a wall plays a crash on the player's pool, on the remote's speaker and rumbles it; driving through a
	// powerup box plays the pickup.
	[Theory]
	[InlineData("wall", "Pool1: CrashHigh")]
	[InlineData("box", "Pool1: POWERUP_COLLECT")]
	[InlineData("booster", "Pool1: TRACK_BOOST")]
	public void WhatTheKartHitsPlaysOnThePlayersPool(string thing, string sound)
	{
		TestHost.Reset();
		PhysCar kart = SoundScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ)[0];
		SoundScene.Put(thing, new Vector3(0, 1, 40));
		RaceScene.StartRace();
		WiiInput.Calls.Clear();
		RaceScene.Drive(kart, 150, () => SoundScene.Heard.Contains(sound));
		Assert.Contains(sound, SoundScene.Heard);
		Assert.Equal(thing == "wall", WiiInput.Calls.Contains("PlayRemoteAudio 0 CrashHigh") && WiiInput.Calls.Contains("PlayRumbleMotor 0"));
		Assert.Empty(EngineHost.Exceptions);
	}

	// The title's intro line with the pet talking until it ends (OnSnEnd), the profile screen's queued lines, then in
	// the main menu the forward sound, each button's line and the carousel's turn.
	[Fact]
	public void TheMenusPlayTheirVoiceLinesAndSounds()
	{
		TestHost.Reset();
		MenuScene.Save("S1data.bin", new ProfileData());
		ProfileDisplayData names = new ProfileDisplayData();
		names.pDisplayNames[0] = "Ann";
		MenuScene.Save("Icondata.bin", names);
		SoundScene.Menu();
		UiStartup title = TitleScene.Load();
		title._FrankieIntroVO = SoundScene.Clip("FrankieIntroVO");
		title._PetFrankie = new GameObject("PetFrankie");
		Animation pet = title._PetFrankie.AddComponent<Animation>();
		EngineHost.Run(70);
		Assert.True(pet.IsPlaying("Talk"));
		EngineHost.Run(60);
		Assert.True(pet.IsPlaying("Idle"));
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(150);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		TestHost.Press(0, WiiButton.Right);
		EngineHost.Run(30);
		Assert.Equal(new[] { "VO_Pool: FrankieIntroVO", "VO_Profile_Pool: ChooseProfileVO", "VO_Profile_Pool: PressAVO", "SFX_Pool: MenuForward",
			"VO_Pool: BtnSinglePlayerVO", "VO_Pool: BtnMultiPlayerVO", "SFX_Pool: MenuRotateRight" }, SoundScene.Heard);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Time attack: the mode's line with the objectives, then (on its end) the race intro lines one after the other;
	// in the race each checkpoint's line.
	[Fact]
	public void TheRacesVoiceLinesFollowTheModeAndTheCheckpoints()
	{
		TestHost.Reset();
		PhysCar kart = SoundScene.Load(GameModes.TIMEATTACK, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.ShowObjectives();
		EngineHost.Run(180);
		RaceScene.RunCountdown();
		RaceScene.Drive(kart, 600, () => kart.pNumCheckPointsReached == 2);
		EngineHost.Frame();
		Assert.Equal(new[] { "VO_Pool: TIMEATTACKVO", "VO_Pool: RaceIntroVO1", "VO_Pool: RaceIntroVO2", "VO_Pool: CheckpointVO", "VO_Pool: CheckpointVO" },
			SoundScene.Heard.Where(h => h.StartsWith("VO_Pool")));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Time attack won (every checkpoint passed) or lost (the time runs out on the grid): the result's jingle, then the
	// post-race music once it has ended.
	[Theory]
	[InlineData(true, new[] { "SFX_Pool: WinJingle" })]
	[InlineData(false, new[] { "VO_Pool: NoMedalVO", "SFX_Pool: LoseJingle" })]
	public void TheResultsJingleIsFollowedByThePostRaceMusic(bool drive, string[] jingle)
	{
		TestHost.Reset();
		PhysCar kart = SoundScene.Load(GameModes.TIMEATTACK, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		RaceScene.Drive(kart, drive ? 1500 : 0, () => kart.pGameCompleted);
		for (int i = 0; i < 600 && !kart.pGameCompleted; i++)
			EngineHost.Frame();
		EngineHost.Run(2);
		Assert.Equal(jingle, SoundScene.Heard.Skip(SoundScene.Heard.Count - jingle.Length));
		Assert.False(SoundScene.Channel("Music_Pool").pAudioSource.isPlaying);
		EngineHost.Run(60);
		Assert.Equal("Music_Pool: PostRaceMusic", SoundScene.Heard.Last());
		Assert.Empty(EngineHost.Exceptions);
	}

	// A remote lost in the race pauses every channel where it is; back, they play on from there.
	[Fact]
	public void APauseStopsTheSoundsAndTheResumePlaysThemOn()
	{
		TestHost.Reset();
		PhysCar kart = SoundScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		RaceScene.Drive(kart, 30);
		AudioSource music = SoundScene.Channel("Music_Pool").pAudioSource, ambience = SoundScene.Channel("DEFAULT_POOL").pAudioSource;
		WiiInput.SetError(0, WiiErrorStatus.NOT_READY);
		EngineHost.Run(15);
		float at = music.time;
		Assert.True(AudioListener.pause);
		Assert.False(music.isPlaying || ambience.isPlaying);
		EngineHost.Run(120);
		Assert.Equal(at, music.time);
		WiiInput.SetError(0, WiiErrorStatus.OK);
		EngineHost.Run(15);
		Assert.False(AudioListener.pause);
		Assert.True(music.isPlaying && ambience.isPlaying && music.time > at && music.time < at + 0.3f);
		Assert.Empty(EngineHost.Exceptions);
	}

	// In the menus, a remote lost for more than a second silences them; back, they are heard again.
	[Fact]
	public void AMessageOverTheMenusSilencesThemUntilItClears()
	{
		TestHost.Reset();
		MenuScene.Boot();
		WiiInput.SetError(0, WiiErrorStatus.NOT_READY);
		EngineHost.Run(90);
		Assert.True(AudioListener.pause);
		WiiInput.SetError(0, WiiErrorStatus.OK);
		EngineHost.Run(15);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A scene's channels of one pool, each with an optional queue of clips.
	static SnChannel[] Pool(string pool, int count, params string[] queue)
	{
		EngineHost.BeginLayout();
		SnChannel[] channels = new SnChannel[count];
		for (int i = 0; i < count; i++)
		{
			channels[i] = new GameObject(pool + i).AddComponent<SnChannel>();
			channels[i]._Pool = pool;
			if (queue.Length > 0)
				channels[i]._ClipQueue = queue.Select(n => SoundScene.Clip(n)).ToArray();
		}
		EngineHost.EndLayout();
		return channels;
	}

	// Each play takes a channel of the pool that is free; with all busy there is none, unless forced, which takes a
	// busy one. A pool the scene has no channel for gets one, kept through level loads.
	[Fact]
	public void APoolGivesAFreeChannelAndOnlyAForcedPlayTakesABusyOne()
	{
		TestHost.Reset();
		SnChannel[] pool = Pool("SFX_Pool", 2);
		Assert.Same(pool[0], SnChannel.Play(SoundScene.Clip("A"), "SFX_Pool", false));
		Assert.Same(pool[1], SnChannel.Play(SoundScene.Clip("B"), "SFX_Pool", false));
		Assert.Null(SnChannel.Play(SoundScene.Clip("C"), "SFX_Pool", false));
		Assert.Same(pool[0], SnChannel.Play(SoundScene.Clip("C"), "SFX_Pool", true));
		Assert.Equal("C", pool[0].pClip.name);
		EngineHost.Run(61);
		Assert.Same(pool[0], SnChannel.AcquireChannel("SFX_Pool", false));
		SnIChannel made = SnChannel.Play(SoundScene.Clip("D"), "New_Pool", false);
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		Assert.True(made.pAudioSource.isPlaying);
		Assert.Same(made, SnChannel.AcquireChannel("New_Pool", true));
		Assert.Empty(EngineHost.Exceptions);
	}

	// The scene's queue plays its clips in turn, once, and again from the first after ResetQueueIndex; a queue given to
	// Play runs through as many passes as asked.
	[Fact]
	public void AQueuePlaysItsClipsInTurnForItsPasses()
	{
		TestHost.Reset();
		SoundScene.Listen();
		SnChannel channel = Pool("VO_Profile_Pool", 1, "One", "Two")[0];
		SnChannel.PlayPool("VO_Profile_Pool");
		EngineHost.Run(150);
		channel.ResetQueueIndex();
		SnChannel.PlayPool("VO_Profile_Pool");
		EngineHost.Run(30);
		SnChannel.Play(new[] { SoundScene.Clip("Three"), SoundScene.Clip("Four") }, "VO_Profile_Pool", 2, true, null);
		EngineHost.Run(300);
		Assert.Equal(new[] { "One", "Two", "One", "Three", "Four", "Three", "Four" }, SoundScene.Heard.Select(h => h.Substring(h.IndexOf(' ') + 1)));
		Assert.Empty(EngineHost.Exceptions);
	}

	class Ends : MonoBehaviour
	{
		public System.Collections.Generic.List<string> mEnds = new System.Collections.Generic.List<string>();

		void OnSnEnd(SnEvent inEvent)
		{
			mEnds.Add(inEvent.mType + " " + inEvent.mPool + " " + inEvent.mClip.name);
		}
	}

	// The target hears OnSnEnd when its clip ends by itself: not when it is stopped, nor while it is paused past its end,
	// but once it has played on after the resume.
	[Fact]
	public void OnSnEndComesWhenTheClipEndsByItselfNotWhenStoppedOrPaused()
	{
		TestHost.Reset();
		Ends target = new GameObject("Target").AddComponent<Ends>();
		SnChannel.Play(SoundScene.Clip("Stopped"), "SFX_Pool", true, target.gameObject).Stop();
		EngineHost.Run(90);
		SnChannel.Play(SoundScene.Clip("Paused"), "SFX_Pool", true, target.gameObject);
		EngineHost.Run(30);
		SnChannel.PauseAll();
		EngineHost.Run(90);
		Assert.Empty(target.mEnds);
		SnChannel.ResumeAll();
		EngineHost.Run(25);
		Assert.Empty(target.mEnds);
		EngineHost.Run(10);
		Assert.Equal(new[] { "END SFX_Pool Paused" }, target.mEnds);
		Assert.Empty(EngineHost.Exceptions);
	}
}
