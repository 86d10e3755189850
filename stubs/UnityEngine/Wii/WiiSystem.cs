// Stand-in for the Wii platform API: the console's system parts. WiiOS records its calls and leaves nothing; the host sets the reset and power buttons and the disc drive's state; WiiHomeMenu counts its showings; WiiPerf reports the runtime's memory; settings are English, 4:3; the DVD, movie and loading screen parts do nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class WiiOS
	{
		// Stand-in only: the console's reset and power buttons, held down while true; set by the host.
		public static bool resetButtonState, powerButtonState;
		// Stand-in only: the calls made ("Restart 0", "ShutdownSystem", "ReturnToMenu", "ReturnToDataManager").
		public static readonly List<string> Calls = new List<string>();

		public static void Restart(uint code) { Calls.Add("Restart " + code); }
		public static void ShutdownSystem() { Calls.Add("ShutdownSystem"); }
		public static void ReturnToMenu() { Calls.Add("ReturnToMenu"); }
		public static void ReturnToDataManager() { Calls.Add("ReturnToDataManager"); }
	}

	public static class WiiDrive
	{
		public enum State { Ready, Missing, FatalError, WrongDisk, NoDisk, Retry, Disconnect }

		// Stand-in only: set by the host.
		public static State state;
	}

	public static class WiiHomeMenu
	{
		// Stand-in only: how many times the Home Menu was shown.
		public static int shownCount;

		public static void Show() { shownCount++; }
	}

	// MEM1 is the console's 24 MB, left unused here; MEM2 is the runtime's managed heap within what the runtime may use.
	public static class WiiPerf
	{
		public static uint Memory1Total() { return 24u << 20; }
		public static uint Memory1Allocated() { return 0; }
		public static uint Memory2Total() { return (uint)Math.Min(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes, uint.MaxValue); }
		public static uint Memory2Allocated() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
		public static uint GetLargestFreeBlock(uint memory) { return memory == 1 ? Memory1Total() - Memory1Allocated() : Memory2Total() - Math.Min(Memory2Allocated(), Memory2Total()); }
		public static long gcHeapSize { get { return GC.GetGCMemoryInfo().HeapSizeBytes; } }
		public static long gcHeapUsedSize { get { return GC.GetTotalMemory(false); } }

		public static void WriteMemoryAllocationInfo()
		{
			Debug.Log("MEM1 " + Memory1Allocated() + "/" + Memory1Total() + " MEM2 " + Memory2Allocated() + "/" + Memory2Total() + " GC heap " + gcHeapUsedSize + "/" + gcHeapSize);
		}
	}

	public static class WiiConsoleSettings
	{
		public enum Language { ENGLISH = 1 }
		public enum AspectRatio { CRT43_Pillarbox }

		public static AspectRatio aspectRatio;
	}

	public static class WiiLoadingScreen
	{
		public static bool pActive;
	}

	public static class WiiDVDFile
	{
		public static void UnloadAssetBundle(string file, int index) { }
	}

	public static class WiiMoviePlayer
	{
		public static void Stop() { }
	}

	// The console's texts are not here: each is the code's name, with the placeholders the game fills (%1%, the buttons 1 and 2).
	public static class WiiMessages
	{
		public static string GetMessage(WiiMessageType type)
		{
			switch (type)
			{
				case WiiMessageType.CONT_10:
				case WiiMessageType.CONT_11: return type + ": %1%";
				case WiiMessageType.CONT_20: return type + ": 1 2";
				case WiiMessageType.CONT_22: return type + ": %1% block(s)";
				default: return type.ToString();
			}
		}

		public static string GetMessageWithLanguage(WiiMessageType type, WiiConsoleSettings.Language language) { return GetMessage(type); }
	}
}
