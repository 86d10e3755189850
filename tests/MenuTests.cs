/*
 * Drives the game through MenuScene's boot and simulated remote presses, then checks the save
 * files in NVDirectory.home, the static game state and the drawn text. Each test starts from
 * TestHost.Reset, may seed console memory with SavedProfiles, then boots, and runs EngineHost
 * frames between presses so the screens can react before the next input. PowerOff followed by Boot
 * stands for a second session that keeps only the files.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Boot and save data, loading, creating and deleting a profile, the main menu; then the rules and error paths
// they rest on.
public class MenuTests
{
	/// <summary>
	/// Raw bytes of a save file, for deserializing it or comparing it byte for byte with an earlier
	/// copy.
	/// </summary>
	static byte[] Nand(string file)
	{
		return File.ReadAllBytes(Path.Combine(NVDirectory.home, file));
	}

	// Console memory from earlier sessions: these names in the first slots, the named profile of slot n with n races.
	static void SavedProfiles(params string[] names)
	{
		// Only the first names.Length entries of the display names are set here.
		ProfileDisplayData display = new ProfileDisplayData();
		for (int i = 0; i < WiiManager.NUM_SLOTS; i++)
		{
			ProfileData profile = new ProfileData();
			// The condition tests i, not race: for a named slot the loop runs i + 1 times, and for
			// an unnamed slot it does not run. With ("Ann", "Bob"), S1 gets 1 race, S2 gets 2 and
			// S3 gets none.
			for (int race = 0; i < names.Length && race <= i; race++)
				profile.IncrementCharacterPlayCount(Characters.FRANKIE);
			// A file is written for every slot index up to NUM_SLOTS, named from S1data.bin,
			// including the unnamed slots.
			MenuScene.Save("S" + (i + 1) + "data.bin", profile);
			if (i < names.Length)
				display.pDisplayNames[i] = names[i];
		}
		MenuScene.Save("Icondata.bin", display);
	}

	// Points remote 0 at the item and presses A.
	static void Click(UiInterface screen, string item)
	{
		// Aims 5 pixels right and down of the item's screen position.
		Vector2 p = screen.FindItem(item).GetScreenPosition() + new Vector2(5, 5);
		// Maps pixels to the pointer range: y goes from 0..height to -1..1, and x is centred on
		// the middle of the screen and divided by 0.375. With width 800 and x 450: (0.5625 - 0.5)
		// / 0.375 ≈ 0.167.
		WiiInput.SetPointer(0, new Vector2((p.x / Screen.width - 0.5f) / 0.375f, 2 * p.y / Screen.height - 1));
		TestHost.Press(0, WiiButton.A);
	}

	/// <summary>
	/// Clicks the "Key" item for each character, so text may only hold characters that have such an
	/// item; an empty string clicks OK alone.
	/// </summary>
	static void Type(UiKbKeyboard keyboard, string text)
	{
		foreach (char c in text)
			Click(keyboard, "Key" + c);
		Click(keyboard, "OKBtn");
		EngineHost.Run(40);
	}

	/// <summary>
	/// Requires both the enabled component and the _Visible flag, the two that MenuScene.Hidden
	/// clears.
	/// </summary>
	static bool Shown(UiInterface screen)
	{
		return screen.enabled && screen._Visible;
	}

	[Fact]
	public void FirstBootCreatesTheSaveFilesAndTheNextBootReadsThem()
	{
		TestHost.Reset();
		MenuScene.Boot();
		foreach (string name in new string[] { "Icondata.bin", "S1data.bin", "S2data.bin", "S3data.bin", "banner.bin" })
			Assert.True(File.Exists(Path.Combine(NVDirectory.home, name)), name);
		// Kept so the second session can be checked against it byte for byte.
		byte[] slot = Nand("S1data.bin");
		Assert.NotNull(UtSerialization.DeserializeBinary<ProfileData>(slot));
		// Three display names are written even though no profile has been made yet.
		Assert.Equal(3, UtSerialization.DeserializeBinary<ProfileDisplayData>(Nand("Icondata.bin")).pDisplayNames.Length);
		MenuScene.PowerOff();
		MenuScene.Boot();
		Assert.True(WiiManager.pStartComplete);
		Assert.Equal(WiiMessageType.NONE, WiiManager.pWiiMessage);
		// The second boot must read the slot file and leave it byte-equal to the first session's
		// copy.
		Assert.Equal(slot, Nand("S1data.bin"));
		Assert.Contains("[SaveSlot1]", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ASavedProfileLoadsIntoThePlayerDataAndOpensTheMainMenu()
	{
		TestHost.Reset();
		SavedProfiles("Ann", "Bob");
		UiProfiles profiles = MenuScene.Boot();
		// Bob's name is drawn at boot, before the carousel reaches his slot.
		Assert.Contains("\"Name: Bob\"", TestHost.Draws());
		TestHost.Press(0, WiiButton.Right);
		EngineHost.Run(40);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		Assert.Equal(2, PlayerData.pSlotIndex);
		// SavedProfiles gave the second slot two races, so this count shows that its own file was
		// loaded.
		Assert.Equal(2, PlayerData.pProfileData.PlayerRaceCount(Characters.FRANKIE));
		Assert.True(WiiManager.pIsLoaded);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.False(profiles.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnEmptySlotOpensTheKeyboardAndTheTypedNameIsSaved()
	{
		TestHost.Reset();
		MenuScene.Boot();
		// On fresh memory the first slot is empty, so A opens the keyboard rather than the main
		// menu.
		TestHost.Press(0, WiiButton.A);
		UiKbKeyboard keyboard = (UiKbKeyboard)Object.FindObjectOfType(typeof(UiKbKeyboard));
		Assert.True(Shown(keyboard));
		Type(keyboard, "ann");
		Assert.Equal("ann", ProfileDisplayData.pInstance.pDisplayNames[0]);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.False(keyboard.enabled);
		// The reboot shows that the name reached the files, not only ProfileDisplayData.pInstance.
		MenuScene.PowerOff();
		MenuScene.Boot();
		Assert.Contains("\"Name: ann\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheSystemKeyboardReturnsTheTypedName()
	{
		TestHost.Reset();
		// The text is set before the screen exists, so the screen's first frame reads it.
		WiiKeyboard.SetTypedText("Ann");
		UiWiiKeyboard keyboard = TestHost.Screen<UiWiiKeyboard>("PfUiWiiKeyboard");
		EngineHost.Frame();
		Assert.Equal("Ann", keyboard.pEnteredName);
		Assert.Equal(WiiKeyboard.State.CLOSED, WiiKeyboard.state);
		Assert.Contains("\"You've entered:Ann\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MinusThenYesDeletesTheProfileAndItsSaveData()
	{
		TestHost.Reset();
		SavedProfiles("Ann", "Bob");
		UiProfiles profiles = MenuScene.Boot();
		TestHost.Press(0, WiiButton.Right);
		EngineHost.Run(40);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		// B goes back from Bob's main menu to the profiles with his slot still in focus; Minus
		// then asks to delete it.
		TestHost.Press(0, WiiButton.B);
		Assert.True(Shown(profiles));
		TestHost.Press(0, WiiButton.Minus);
		Assert.True(UiGenericDB.pInstance.enabled);
		Assert.Equal("Delete the profile?", UiGenericDB.pInstance.FindItem("TxtDialog").GetText());
		EngineHost.Run(30);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		Assert.False(UiGenericDB.pInstance.enabled);
		// The deleted name becomes an empty string, while the third slot, which never had a name,
		// stays null.
		Assert.Equal(new string[] { "Ann", "", null }, UtSerialization.DeserializeBinary<ProfileDisplayData>(Nand("Icondata.bin")).pDisplayNames);
		Assert.Equal(0, UtSerialization.DeserializeBinary<ProfileData>(Nand("S2data.bin")).PlayerRaceCount(Characters.FRANKIE));
		Assert.DoesNotContain("Bob", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(0, "PfUiGameMode")]
	[InlineData(1, "PfUiGameModeMP")]
	[InlineData(2, "PfUiCareerAchievements")]
	[InlineData(3, "PfUiUnlockCodes")]
	[InlineData(4, "PfUiCredits")]
	[InlineData(5, "PfUiHelp")]
	[InlineData(-1, "PfUiProfiles")]
	public void EachMainMenuButtonOpensItsScreenAndBackReturnsToTheProfiles(int button, string screen)
	{
		TestHost.Reset();
		SavedProfiles("Ann");
		MenuScene.Boot();
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		// Each Right moves the carousel one button, so button n is pressed after n moves; -1
		// presses B on the first button instead.
		for (int i = 0; i < button; i++)
		{
			TestHost.Press(0, WiiButton.Right);
			EngineHost.Run(40);
		}
		TestHost.Press(0, button < 0 ? WiiButton.B : WiiButton.A);
		EngineHost.Run(5);
		// Screens are found by the GameObject names that MenuScene.Layout gives them.
		Assert.True(Shown((UiInterface)GameObject.Find(screen).GetComponent(typeof(UiInterface))));
		Assert.False(UiMainMenu.pInstance.enabled);
		// Only the two game mode screens set pMenuScreen; every other case expects NONE.
		Assert.Equal(button == 0 ? MenuScreen.GAMEMODE_SP : button == 1 ? MenuScreen.GAMEMODE_MP : MenuScreen.NONE, UiGameMenu.pMenuScreen);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Deleting another slot must not touch the loaded profile: loading it again gives its own progress.
	[Fact]
	public void ALoadedProfileKeepsItsProgressWhenAnotherSlotIsDeleted()
	{
		TestHost.Reset();
		SavedProfiles("Ann", "Bob");
		MenuScene.Boot();
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		// B leaves Ann's main menu with her profile loaded; Right and Minus then delete Bob in the
		// second slot.
		TestHost.Press(0, WiiButton.B);
		TestHost.Press(0, WiiButton.Right);
		EngineHost.Run(40);
		TestHost.Press(0, WiiButton.Minus);
		EngineHost.Run(30);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		TestHost.Press(0, WiiButton.Left);
		EngineHost.Run(40);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		Assert.True(Shown(UiMainMenu.pInstance));
		// Ann's first slot must still report its single race.
		Assert.Equal(1, PlayerData.pSlotIndex);
		Assert.Equal(1, PlayerData.pProfileData.PlayerRaceCount(Characters.FRANKIE));
	}

	[Theory]
	[InlineData("", "Please enter a name")]
	[InlineData("bob", "A profile exists with \\nthe same name.\\n\\n Please use a different name.")]
	public void AnEmptyOrRepeatedNameIsRefusedByADialog(string name, string message)
	{
		TestHost.Reset();
		SavedProfiles("Ann", "Bob");
		UiProfiles profiles = MenuScene.Boot();
		// Left from the first slot reaches the third, the slot SavedProfiles left unnamed, so A
		// opens the keyboard.
		TestHost.Press(0, WiiButton.Left);
		EngineHost.Run(40);
		TestHost.Press(0, WiiButton.A);
		UiKbKeyboard keyboard = (UiKbKeyboard)Object.FindObjectOfType(typeof(UiKbKeyboard));
		// "bob" differs in case from the saved "Bob", so this case expects the name check to
		// ignore case.
		Type(keyboard, name);
		Assert.True(UiGenericDB.pInstance.enabled);
		Assert.Contains("\"" + message + "\"", TestHost.Draws());
		TestHost.Press(0, WiiButton.A);
		Assert.False(UiGenericDB.pInstance.enabled);
		Assert.True(Shown(keyboard));
		// After the dialog the keyboard returns with its text cleared, and the third slot still
		// has no name.
		Assert.Equal("", keyboard.pText);
		Assert.Null(ProfileDisplayData.pInstance.pDisplayNames[2]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WithTheMemoryFullNoFileIsMadeAndAGoesToDataManagement()
	{
		TestHost.Reset();
		// With 5 free blocks the boot expects no save file at all and the CONT_22 message.
		NVSystem.freeBlocks = 5;
		MenuScene.Boot();
		Assert.Empty(Directory.GetFiles(NVDirectory.home));
		Assert.Equal(WiiMessageType.CONT_22, WiiManager.pWiiMessage);
		Assert.Contains("CONT_22: 1 block", TestHost.Draws());
		// The 90 frames come before A, which must then call ReturnToDataManager.
		EngineHost.Run(90);
		TestHost.Press(0, WiiButton.A);
		Assert.Contains("ReturnToDataManager", WiiOS.Calls);
	}

	[Theory]
	[InlineData(WiiButton.A, "")]
	[InlineData(WiiButton.B, "ReturnToMenu")]
	public void ACorruptNamesFileOffersToDeleteItOrToReturnToTheWiiMenu(WiiButton button, string call)
	{
		TestHost.Reset();
		SavedProfiles("Ann");
		// A zeroed 64 KB names file must fail to deserialize, so the boot raises CONT_27.
		File.WriteAllBytes(Path.Combine(NVDirectory.home, "Icondata.bin"), new byte[64 * 1024]);
		MenuScene.Boot();
		Assert.Equal(WiiMessageType.CONT_27, WiiManager.pWiiMessage);
		Assert.Contains("to Delete File or", TestHost.Draws());
		EngineHost.Run(90);
		TestHost.Press(0, button);
		EngineHost.Run(30);
		// A makes no OS call, while B makes only ReturnToMenu.
		Assert.Equal(call, string.Join(",", WiiOS.Calls));
		// A replaces the names file with a readable one; B leaves the zeroed file in place.
		Assert.Equal(button == WiiButton.A, UtSerialization.DeserializeBinary<ProfileDisplayData>(Nand("Icondata.bin")) != null);
		Assert.Empty(EngineHost.Exceptions);
	}

	// "Delete File" on a corrupt profile gives the slot a fresh profile and frees its name.
	[Fact]
	public void ACorruptProfileIsDeletedAfterItsMessage()
	{
		TestHost.Reset();
		SavedProfiles("Ann");
		// Only the first slot's file is zeroed; its message comes after A loads that slot, not at
		// boot.
		File.WriteAllBytes(Path.Combine(NVDirectory.home, "S1data.bin"), new byte[64 * 1024]);
		UiProfiles profiles = MenuScene.Boot();
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(100);
		Assert.Equal(WiiMessageType.CONT_27, WiiManager.pWiiMessage);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		Assert.Equal(WiiMessageType.NONE, WiiManager.pWiiMessage);
		Assert.NotNull(UtSerialization.DeserializeBinary<ProfileData>(Nand("S1data.bin")));
		// The corrupt slot's name is freed to null, not to the empty string that a Minus deletion
		// leaves.
		Assert.Null(UtSerialization.DeserializeBinary<ProfileDisplayData>(Nand("Icondata.bin")).pDisplayNames[0]);
		Assert.True(Shown(profiles));
		Assert.Empty(EngineHost.Exceptions);
	}
}
