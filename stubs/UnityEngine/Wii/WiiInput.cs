// Stand-in for the Wii platform API: the controllers. No hardware: the host sets each channel's buttons, device, error, pointer, tilt and sticks; presses and releases are latched once a frame (WiiHost.BeginFrame). Rumble and speaker calls are logged in WiiInput.Calls, not played.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct WiiNunchuk
	{
		public Vector2 stick;
	}

	// Buttons in the classic's bit space.
	public struct WiiClassic
	{
		public Vector2 leftStick, rightStick;
		internal uint held, down, up;

		public bool GetButton(WiiButton button) { return (held & (uint)button) != 0; }
		public bool GetButtonDown(WiiButton button) { return (down & (uint)button) != 0; }
		public bool GetButtonUp(WiiButton button) { return (up & (uint)button) != 0; }
		internal void Latch(uint next) { up = held & ~next; down = next & ~held; held = next; }
	}

	// Buttons in the remote's bit space; an attached classic's are in classic.
	public struct WiiRemote
	{
		public WiiDevType deviceType;
		public WiiErrorStatus error;
		public WiiDataFormat dataFormat;
		public Vector2 position, verticalOrientation;
		public WiiNunchuk nunchuk;
		public WiiClassic classic;
		internal uint held, down, up;

		public bool GetButton(WiiButton button) { return (held & (uint)button) != 0; }
		public bool GetButtonDown(WiiButton button) { return (down & (uint)button) != 0; }
		public bool GetButtonUp(WiiButton button) { return (up & (uint)button) != 0; }
		internal void Latch(uint next) { up = held & ~next; down = next & ~held; held = next; }
	}

	public struct WiiPadInfo
	{
		public WiiErrorStatus asyncResult;
		public int batteryLevel;
		public bool lowBattery, soundBufferNearEmpty;
	}

	public static class WiiInput
	{
		public static int mouseController;
		// Stand-in only: rumble and speaker events ("PlayRumbleMotor 0", "ControlMotor 1 True", "StopRemoteAudio 0", ...).
		public static readonly List<string> Calls = new List<string>();

		static readonly WiiRemote[] mState = new WiiRemote[4];
		static readonly WiiPadInfo[] mPad = new WiiPadInfo[4];
		static readonly uint[] mNext = new uint[4], mNextClassic = new uint[4];
		static readonly float[] mRumbleEnd = new float[4], mAudioEnd = new float[4];
		static readonly bool[] mMotor = new bool[4];

		static WiiInput() { Reset(); }

		// Stand-in only: the host's controls, per channel 0-3. Buttons are bit masks (uint)WiiButton..., seen from the next frame on.
		public static void SetButtons(int channel, uint held) { mNext[channel] = held; }
		public static void SetClassicButtons(int channel, uint held) { mNextClassic[channel] = held; }
		public static void SetDeviceType(int channel, WiiDevType type) { mState[channel].deviceType = type; }
		public static void SetError(int channel, WiiErrorStatus error) { mState[channel].error = error; }
		public static void SetPointer(int channel, Vector2 position) { mState[channel].position = position; }
		public static void SetOrientation(int channel, Vector2 orientation) { mState[channel].verticalOrientation = orientation; }
		public static void SetPadInfo(int channel, WiiPadInfo info) { mPad[channel] = info; }
		public static void SetSticks(int channel, Vector2 left, Vector2 right)
		{
			mState[channel].nunchuk.stick = left;
			mState[channel].classic.leftStick = left;
			mState[channel].classic.rightStick = right;
		}

		public static WiiRemote GetControllerState(uint channel) { return mState[channel]; }
		public static WiiPadInfo GetPadInfo(uint channel) { return mPad[channel]; }
		public static bool IsPadInfoReady(uint channel) { return true; }
		public static WiiErrorStatus RequestPadInfo(uint channel) { return mState[channel].error; }

		public static WiiErrorStatus Probe(uint channel, ref WiiDevType type)
		{
			type = mState[channel].deviceType;
			return mState[channel].error;
		}

		// The mouse is set by the host through Input.
		public static void SetMouseButtonMapping(int mouseButton, WiiButton button) { }

		public static void ControlMotor(int channel, bool on)
		{
			if (mMotor[channel] != on) Calls.Add("ControlMotor " + channel + " " + on);
			mMotor[channel] = on;
		}

		// The pattern lasts pattern.Length / rate seconds.
		public static void PlayRumbleMotor(int channel, byte[] pattern, int rate)
		{
			mRumbleEnd[channel] = Time.time + pattern.Length / (float)rate;
			Calls.Add("PlayRumbleMotor " + channel);
		}

		public static void StopRumbleMotorPlayback(int channel)
		{
			if (IsRumbleMotorPlaybackPlaying(channel)) Calls.Add("StopRumbleMotorPlayback " + channel);
			mRumbleEnd[channel] = 0f;
		}

		public static bool IsRumbleMotorPlaybackPlaying(int channel) { return Time.time < mRumbleEnd[channel]; }

		// The clip plays for its length.
		public static void PlayRemoteAudio(int channel, AudioClip clip, int volume)
		{
			mAudioEnd[channel] = Time.time + (clip != null ? clip.length : 0f);
			Calls.Add("PlayRemoteAudio " + channel + " " + (clip != null ? clip.name : "null"));
		}

		public static void StopRemoteAudio(int channel)
		{
			if (IsRemoteAudioPlaying(channel)) Calls.Add("StopRemoteAudio " + channel);
			mAudioEnd[channel] = 0f;
		}

		public static bool IsRemoteAudioPlaying(int channel) { return Time.time < mAudioEnd[channel]; }

		internal static void BeginFrame()
		{
			for (int i = 0; i < 4; i++)
			{
				mState[i].Latch(mNext[i]);
				mState[i].classic.Latch(mNextClassic[i]);
			}
		}

		// Channel 0: a remote, OK. Channels 1-3: nothing connected.
		internal static void Reset()
		{
			for (int i = 0; i < 4; i++)
			{
				mState[i] = new WiiRemote { deviceType = i == 0 ? WiiDevType.REMOTE : WiiDevType.None, error = i == 0 ? WiiErrorStatus.OK : WiiErrorStatus.NOT_READY };
				mPad[i] = new WiiPadInfo { batteryLevel = 4 };
				mNext[i] = mNextClassic[i] = 0;
				mRumbleEnd[i] = mAudioEnd[i] = 0f;
				mMotor[i] = false;
			}
			mouseController = 0;
			Calls.Clear();
		}
	}
}
