// Stand-in for the Wii platform API: the hooks EngineHost calls. BeginFrame latches the controllers' presses and releases; Reset puts every Wii part back as at power-on.
namespace UnityEngine
{
	internal static class WiiHost
	{
		internal static void BeginFrame() { WiiInput.BeginFrame(); }

		internal static void Reset()
		{
			WiiInput.Reset();
			WiiKeyboard.Reset();
			NVDirectory.Reset();
			NVSystem.freeBlocks = NVSystem.DefaultFreeBlocks;
			NVSystem.freeNodes = NVSystem.DefaultFreeNodes;
			WiiOS.resetButtonState = WiiOS.powerButtonState = false;
			WiiOS.Calls.Clear();
			WiiDrive.state = WiiDrive.State.Ready;
			WiiHomeMenu.shownCount = 0;
			WiiLoadingScreen.pActive = false;
			WiiConsoleSettings.aspectRatio = WiiConsoleSettings.AspectRatio.CRT43_Pillarbox;
		}
	}
}
