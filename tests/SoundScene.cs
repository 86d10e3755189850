using System.Collections.Generic;
using UnityEngine;

// What the scenes hold for sound: in "Racing" the SoundManager with its clips and the BackgroundAudio of each theme, in
// "GameMenu" the profile screen's voice channel and the main menu's sounds. Other Sn channels are made by their pools as
// they are first used. Clips are blank, named after what they are, one second long (the music a minute). Ears record
// what starts playing.
public static class SoundScene
{
	public static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 1f);
	}

	static AudioClip[] Clips(params string[] names)
	{
		return System.Array.ConvertAll(names, n => Clip(n));
	}

	// Lays out the race as RaceScene does, with the sound objects added to "Racing"; returns the karts.
	public static PhysCar[] Load(GameModes mode, Difficulty difficulty, params Characters[] drivers)
	{
		Listen();
		RaceScene.Setup(mode, difficulty, drivers);
		// The dialog that stays from the title scene has its items: the resume from a pause sets its text.
		Object.DestroyImmediate(UiGenericDB.pInstance.gameObject);
		TestHost.Screen<UiGenericDB>("PfUiGenericDB", TitleScene.Dialog());
		System.Action<string> serve = EngineHost.LevelLoader;
		EngineHost.LevelLoader = delegate(string level)
		{
			serve(level);
			if (level == "Racing")
				Racing();
		};
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		return LevelManager.pAllPhysCars.ToArray();
	}

	static void Racing()
	{
		SoundManager sound = new GameObject("PfSoundManager").AddComponent<SoundManager>();
		sound._KartEngineIdle = Clip("EngineIdle");
		sound._KartEngineForward = Clip("EngineForward");
		sound._KartEngineReverse = Clip("EngineReverse");
		sound._KartCrashLow = Clips("CrashLow");
		sound._KartCrashHigh = Clips("CrashHigh");
		sound._KartCrashKart = Clips("CrashKart");
		List<SoundManager.GamePlaySounds> sounds = new List<SoundManager.GamePlaySounds>();
		foreach (SoundType type in System.Enum.GetValues(typeof(SoundType)))
			sounds.Add(new SoundManager.GamePlaySounds { _SoundType = type, _AudioClip = Clip(type.ToString()) });
		sound._GamePlayAudios = sounds.ToArray();
		List<SoundManager.PowerupAudios> powerups = new List<SoundManager.PowerupAudios>();
		for (PowerupType type = PowerupType.DRAGON; type < PowerupType.END; type++)
			powerups.Add(new SoundManager.PowerupAudios { _Powerup = type, _AudioClips = Clips(type + "Use", type + "Hit") });
		sound._PowerupAudios = powerups.ToArray();
		sound._WinningRaceVOs = Clips("WinVO");
		sound._LosingRaceVOs = Clips("LoseVO");
		sound._NoMedalVOs = Clips("NoMedalVO");
		sound._RaceIntroVOs = Clips("RaceIntroVO1", "RaceIntroVO2");
		sound._PositivePowerupFeedbackVOs = Clips("GoodPowerupVO");
		sound._NegativePowerupFeedbackVOs = Clips("BadPowerupVO");
		sound._LapsLeft = Clips("OneLapLeftVO", "TwoLapsLeftVO");
		sound._FrankieBoostVO = Clip("BoostVO");
		sound._CheckpointVO = Clip("CheckpointVO");
		sound._WinLoseSfx = Clips("LoseJingle", "GrandPrixWinJingle", "WinJingle");
		sound._LapCompletionVOs = Clips("LapVO");
		List<SoundManager.GameModesIntroVOs> modes = new List<SoundManager.GameModesIntroVOs>();
		foreach (GameModes mode in new GameModes[] { GameModes.SINGLERACE, GameModes.SURVIVAL, GameModes.TIMEATTACK, GameModes.COLLECTION_RACE, GameModes.GRAND_PRIX })
			modes.Add(new SoundManager.GameModesIntroVOs { _GameMode = mode, _IntroVO = Clip(mode + "VO") });
		sound._GameModeIntroVOs = modes.ToArray();

		BackgroundAudio music = GameObject.Find("GameManager").GetComponent<BackgroundAudio>();
		music._PostRace = Clip("PostRaceMusic");
		music._AmbienceRacing = Clip("RacingAmbience");
		List<BackgroundAudio.TrackAudio> themes = new List<BackgroundAudio.TrackAudio>();
		foreach (Themes theme in new Themes[] { Themes.SNOWYPEAK, Themes.DESERT })
			themes.Add(new BackgroundAudio.TrackAudio { _Theme = theme, _Ambience = Clip(theme + "Ambience"), _Tracks = new AudioClip[] { AudioClip.Create(theme + "Music1", 60f), AudioClip.Create(theme + "Music2", 60f) } });
		music._BackgroundAudios = themes.ToArray();
	}

	// The menus as MenuScene lays them out, with the sounds the scenes give them: the profile screen's voice lines queued
	// on its channel, the main menu's carousel sounds and a voice line for each of its buttons.
	public static void Menu()
	{
		Listen();
		MenuScene.Serve();
		System.Action<string> serve = EngineHost.LevelLoader;
		EngineHost.LevelLoader = delegate(string level)
		{
			if (level != "GameMenu")
				return;
			SnChannel channel = new GameObject("VOProfileChannel").AddComponent<SnChannel>();
			channel._Pool = "VO_Profile_Pool";
			channel._ClipQueue = Clips("ChooseProfileVO", "PressAVO");
			serve(level);
			GameMenu();
		};
	}

	static void GameMenu()
	{
		UiMainMenu menu = (UiMainMenu)Object.FindObjectOfType(typeof(UiMainMenu));
		menu._SndMenuForward = Clip("MenuForward");
		menu._SndMenuBackward = Clip("MenuBackward");
		menu._SndMenuRotateLeft = Clip("MenuRotateLeft");
		menu._SndMenuRotateRight = Clip("MenuRotateRight");
		foreach (UiItemInfo item in menu._ItemInfo)
			item._ToolTip._SnSound._AudioClip = Clip(item._Name + "VO");
	}

	// An object on the track: a wall, a speed booster, a powerup box.
	public static GameObject Put(string what, Vector3 at)
	{
		EngineHost.BeginLayout();
		GameObject thing = new GameObject(what);
		thing.transform.position = at;
		BoxCollider box = thing.AddComponent<BoxCollider>();
		box.size = new Vector3(8, 2, 1);
		if (what == "wall")
			thing.layer = GameUtilities.mWallMask;
		else if (what == "booster")
		{
			box.isTrigger = true;
			thing.AddComponent<ObSpeedBooster>()._Force = 10f;
		}
		else
		{
			box.isTrigger = true;
			thing.layer = GameUtilities.mCollectibleMask;
			thing.AddComponent<MeshRenderer>();
			thing.AddComponent<ObPickups>()._Type = ObPickups.Type.POWERUP;
		}
		EngineHost.EndLayout();
		return thing;
	}

	// The channel of the pool (the first when it has several).
	public static SnChannel Channel(string pool)
	{
		foreach (SnChannel channel in Object.FindObjectsOfType(typeof(SnChannel)))
			if (channel._Pool == pool)
				return channel;
		return null;
	}

	// What the player hears: "pool: clip" each time a channel starts a clip, in order (a resumed clip does not count).
	public static List<string> Heard = new List<string>();

	public static void Listen()
	{
		Heard.Clear();
		GameObject ears = new GameObject("Ears");
		ears.AddComponent<Ears>();
		Object.DontDestroyOnLoad(ears);
	}

	class Ears : MonoBehaviour
	{
		Dictionary<SnChannel, KeyValuePair<AudioClip, float>> mLast = new Dictionary<SnChannel, KeyValuePair<AudioClip, float>>();

		void LateUpdate()
		{
			foreach (SnChannel channel in FindObjectsOfType(typeof(SnChannel)))
			{
				AudioSource source = channel.pAudioSource;
				KeyValuePair<AudioClip, float> last;
				bool was = mLast.TryGetValue(channel, out last);
				float time = source.isPlaying ? source.time : -1f;
				if (time >= 0f && (!was || last.Key != source.clip || (last.Value < 0f ? time < 0.1f : time < last.Value && !source.loop)))
					Heard.Add(channel._Pool + ": " + source.clip.name);
				mLast[channel] = new KeyValuePair<AudioClip, float>(source.clip, time);
			}
		}
	}
}
