using System;
using UnityEngine;
using Xunit;

// A screen of the game asking for a store's catalogue, as a shop would when it opens.
public class StoreCaller : MonoBehaviour
{
	/// <summary>
	/// Set only by OnStoreLoaded, so the store test's check depends on the load calling back into
	/// this object.
	/// </summary>
	public StoreData mStore;

	void Start() { ItemsInStoreData.Load(1, gameObject); }

	void OnStoreLoaded(StoreData inStore) { mStore = inStore; }
}

public class ConsoleTests
{
	static void Boot()
	{
		TestHost.Reset();
		ConsoleScene.Load();
		EngineHost.Run(120);
	}

	[Fact]
	public void ARemoteLostInARaceShowsItsMessageAndPausesTheRaceUntilItIsBack()
	{
		Boot();
		ConsoleScene.Race();
		WiiInput.SetError(0, WiiErrorStatus.NOT_READY);
		// Fifteen frames is enough for the message to appear; restoring OK and running as long
		// again must take it down and set the time scale back to 1.
		EngineHost.Run(15);
		Assert.Contains("\"Player 1\\nCONT_19\\n\"", TestHost.Draws());
		Assert.Equal(0f, Time.timeScale);
		WiiInput.SetError(0, WiiErrorStatus.OK);
		EngineHost.Run(15);
		Assert.DoesNotContain("CONT_19", TestHost.Draws());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The balance board's battery warns only once it has stayed low for more than 4 seconds.
	[Fact]
	public void ABalanceBoardLowOnBatteryForMoreThanFourSecondsWarnsAndPausesTheRace()
	{
		Boot();
		ConsoleScene.Race();
		// The balance board is read on channel 3; batteryLevel 1 counts as low here and 4 as
		// recovered.
		WiiInputControl.AddInputStyle(0, InputStyle.REMOTE_WITH_BALANCE_BOARD);
		WiiInput.SetDeviceType(3, WiiDevType.BalanceBoard);
		WiiInput.SetError(3, WiiErrorStatus.OK);
		WiiInput.SetPadInfo(3, new WiiPadInfo { batteryLevel = 1 });
		// At 60 frames a second, 240 frames is exactly four seconds, so no warning may show yet;
		// the 60 frames after pass it.
		EngineHost.Run(240);
		Assert.Equal(WiiMessageType.NONE, WiiManager.pWiiMessage);
		EngineHost.Run(60);
		Assert.Contains("\"Player 1\\nCONT_35\\n\"", TestHost.Draws());
		Assert.Contains("[ContinueBtn]", TestHost.Draws());
		Assert.Equal(0f, Time.timeScale);
		WiiInput.SetPadInfo(3, new WiiPadInfo { batteryLevel = 4 });
		EngineHost.Run(30);
		Assert.Equal(WiiMessageType.NONE, WiiManager.pWiiMessage);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PluggingInAClassicControllerShowsTheControlSchemeNoticeUntilBIsPressed()
	{
		Boot();
		WiiInput.SetDeviceType(0, WiiDevType.CLASSIC);
		EngineHost.Run(2);
		string draws = TestHost.Draws();
		Assert.Contains("[BkgClassicController]", draws);
		Assert.Contains("\"Your control scheme has changed.\"", draws);
		Assert.Contains("\"Player 1\"", draws);
		Assert.Equal(0f, Time.timeScale);
		WiiInput.SetClassicButtons(0, (uint)WiiButton.ClassicB);
		EngineHost.Frame();
		WiiInput.SetClassicButtons(0, 0);
		EngineHost.Frame();
		Assert.DoesNotContain("[ControlSchemeUpdate]", TestHost.Draws());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Pressed while the profile is being written, each waits for the save to end.
	[Theory]
	[InlineData("Home", "Home Menu")]
	[InlineData("Reset", "Restart 0")]
	[InlineData("Power", "ShutdownSystem")]
	public void HomeResetAndPowerWaitForTheRunningSave(string button, string result)
	{
		Boot();
		PlayerData.pSlotIndex = 1;
		// Starts a profile write that needs several frames, so the button pressed in the next
		// frame meets it still running.
		PlayerData.pProfileData.Save();
		WiiInput.SetButtons(0, button == "Home" ? (uint)WiiButton.Home : 0);
		WiiOS.resetButtonState = button == "Reset";
		WiiOS.powerButtonState = button == "Power";
		EngineHost.Frame();
		// After one frame nothing may have happened: no Home Menu and no WiiOS call.
		Assert.False(WiiManager.pLastSaveComplete);
		Assert.Equal("", Done());
		EngineHost.Run(10);
		Assert.True(WiiManager.pLastSaveComplete);
		Assert.Equal(result, Done());
	}

	static string Done()
	{
		// Joins both records so one string covers each case, e.g. "" before and "Restart 0" after
		// the reset.
		return (WiiHomeMenu.shownCount > 0 ? "Home Menu" : "") + string.Join(",", WiiOS.Calls);
	}

	[Fact]
	public void OnePlusHomePagesTheDebugStatsAndTheLogPageShowsWhatUtDebugLogs()
	{
		TestHost.Reset();
		ConsoleScene.DebugOverlays();
		// 130 frames give the counter a full second of samples before checking "FPS : 60".
		EngineHost.Run(130);
		Assert.Contains("\"FPS : 60\"", TestHost.Draws());
		UtDebug.LogWarning("Track loaded");
		TestHost.Press(0, WiiButton.One | WiiButton.Home);
		TestHost.Press(0, WiiButton.One | WiiButton.Home);
		// 24576 is Memory1Total's 24 << 20 bytes in units of 1024.
		Assert.Contains("Box (20, 20, 640, 48) \"MEM1 USED: 0\\nMEM1 FREE: 24576", TestHost.Draws());
		Assert.Contains("Lowest FPS = 60.50", TestHost.Draws());
		TestHost.Press(0, WiiButton.One | WiiButton.Home);
		TestHost.Press(0, WiiButton.One | WiiButton.Home);
		Assert.Contains("Window (300, 20, 320, 200) \"Log\"", TestHost.Draws());
		Assert.Contains("\"Track loaded\\n\"", TestHost.Draws());
		TestHost.Press(0, WiiButton.One | WiiButton.Home);
		Assert.Contains("\"Build Version = 7\\n FPS = 60.50", TestHost.Draws());
		// The last page drops the log, so its line is gone.
		Assert.DoesNotContain("Track loaded", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AShopGetsItsStoreItemsFromTheStoresXml()
	{
		TestHost.Reset();
		EngineHost.BeginLayout();
		StoreCaller shop = new GameObject("Shop").AddComponent<StoreCaller>();
		EngineHost.EndLayout();
		EngineHost.Frame();
		Assert.Equal(new[] { "Wood Cutter", "Thumper" }, Array.ConvertAll(shop.mStore.mItems, i => i.ItemName));
		Assert.Same(shop.mStore, ItemsInStoreData.FindStore(1));
		Assert.Empty(EngineHost.Exceptions);
	}
}
