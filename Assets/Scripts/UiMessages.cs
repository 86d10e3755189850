using UnityEngine;

/// <summary>
/// This class is used to manage the UI messages in the pause menu
/// </summary>
public class UiMessages : UiInterface
{
	#region Fields

	private UiItem mTxtObjectives;
	private UiItem[] mTxtMessages;
	private UiItem[] mAButtons = new UiItem[2];

	#endregion Fields
	#region Methods (11)

	void OnEnable()
	{
		//VO needs to be played on the start message
		PlayGameModeVO();
	}

	void PlayGameModeVO()
	{
		//make sure the game is not being resarted
		if (GameManager.pInstance != null && SoundManager.pInstance != null)
		{
			SoundManager.pInstance.PlayGameModeVO(GameManager.pGameMode);
		}
	}

	public override void Start()
	{
		GetReferences();
	}

	//-------------------
	private void GetReferences()
	{
		//--------------------------getting references
		if (mTxtObjectives == null)
		{
			//Buttons
			mAButtons[0] = FindItem("BtnRemoteA");
			mAButtons[1] = FindItem("BtnClassicA");

			//--mTxtObjectives
			UiItem bkgMessage = FindItem("BkgMessages");
			mTxtObjectives = bkgMessage.FindChildItem("TxtObjectives");

			//--mTxtMessages
			mTxtMessages = new UiItem[3];
			mTxtMessages[0] = FindItem("TxtMessage1");
			mTxtMessages[1] = FindItem("TxtMessage2");
			mTxtMessages[2] = FindItem("TxtMessage3");
		}
	}

	//-------------
	public void SetObjective(string message)
	{
		enabled = true;

		GetReferences();
		//logic
		mTxtObjectives.SetText(message);
	}

	//-------------
	public void SetMessage(string message, int id)
	{
		enabled = true;

		GetReferences();
		//logic
		mTxtMessages[id].SetText(message);
	}

	public override void Update()
	{
		//not active during in-game pause, left for legacy reasons
		if (UiPauseMenu.pIsGamePaused)
			return;

		//not active during the pan camera animation after setting up the scenery
		if (LevelManager.pInstance.pPanCamera.pTransitionScreen.enabled)
			return;

		// Shows the A prompt that matches the active controller.
		WiiInputControl.ShowCorrectItem(0, mAButtons[0], mAButtons[1]);
		if (enabled)
		{
			//-------remote A button pressed
			if (DelayInput.HasTimeElapsed()
				&& WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.Button2, KeyCode.A))
			{
				// Stops the mode voice-over started in OnEnable before the countdown begins.
				SoundManager.StopVO();

				//hide
				enabled = false;

				//display next screen
				GameManager.pInstance.StartCountdown();
			}
		}
	}
	#endregion Methods
}
