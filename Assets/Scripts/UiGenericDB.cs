/*
 * A persistent dialog singleton that shows yes/no, keyboard-OK and delete-profile prompts, plus a
 * per-controller control-scheme notice. Clicks are forwarded to a target GameObject by
 * SendMessage, using method names the Show methods store. Show methods set the target, text and
 * button visibility and enable the component so Update runs. Update waits for B on the controller
 * in mControllerNum, dismisses the notice and unpauses. It then reopens any delete-profile or
 * keyboard dialog still flagged, from the saved mObject and mDisplayText.
 */
using UnityEngine;

public class UiGenericDB : UiTabButton
{
	public string _YesMessage = "";
	public string _NoMessage = "";
	public string _OKMessage = "";
	public string _CloseMessage = "";
	public string _TextMessage = "";
	public string _MovieMessage = "";
	public GameObject _MessageObject;
	public AudioClip _SndPopupDB;

	/// <summary>
	/// -1 means no control-scheme notice is pending. Zero or more is the controller whose B press
	/// dismisses it, shown as player number plus one (0 gives "Player 1").
	/// </summary>
	private static int mControllerNum =  -1;
	private static UiGenericDB mInstance;

	[System.NonSerialized] public static bool mIsYesNoDialog = false;
	[System.NonSerialized] public static bool mIsDeleteProfile = false;
	[System.NonSerialized] public static bool mIsKbDialog  = false;

	/// <summary>
	/// Together with mObject, keeps the last dialog's text and target so Update can redisplay that
	/// dialog after the notice closes.
	/// </summary>
	private string mDisplayText = "";
	private static GameObject mObject;

	/// <summary>
	/// Remote and classic variants of the A prompt, looked up once by SetReferences.
	/// </summary>
	private UiItem[] mAButtons = new UiItem[2];
	private UiItem[] mControlSchemeItems = new UiItem[3];

	public static bool pIsClickOk
	{
		get 
		{ 
			// True only with no pending notice, the dialog disabled, the game unpaused, the input
			// delay elapsed and no click handled yet this frame, so one press is not consumed
			// twice.
			if ((mControllerNum ==  -1) && !pInstance.enabled && !UiPauseMenu.pIsGamePaused
				&& DelayInput.HasTimeElapsed() 
				&& (Time.frameCount != UiInterface.mClickProcessedFrame))
			{
				return true;
			}
			return false;	
		}
	}
	
	public static bool pDisableCursor 
	{
		// While a controller notice is up, the cursor is disabled unless a yes/no dialog is
		// showing.
		get { return (mControllerNum >= 0 && !mIsYesNoDialog); }
	}
	
	public static int pControllerNum 
	{
		get { return mControllerNum; }
		set { mControllerNum = value; }
	}
	
	public static UiGenericDB pInstance
	{
		get { return mInstance; }
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		// Resets the active controller and navigation settings each time the dialog is shown.
		pActiveController = 0;
		SetReferences();

		SetKeyConfig(true);
		mSkipItems = 1;
		mKartTabs = 0;
		mScrollAllFourDirections = false;
	}

	private void SetReferences()
	{
		// The null check makes the lookup happen once, whether Awake or OnEnable calls it first.
		if (mAButtons[0] == null)
		{
			mAButtons[0] = FindItem("BtnRemoteA");
			mAButtons[1] = FindItem("BtnClassicA");
		}
	}
	
	public override void Awake ()
	{
		base.Awake ();
	
		SetReferences();
		
		mInstance = this;
		DontDestroyOnLoad(gameObject);
		
		// Starts disabled so Update does not poll input until a Show method enables it.
		enabled = false;
	}

	public void ShowControlSchemeItem (int itemIndex)
	{
		UiItem item = FindItem("ControlSchemeUpdate");
		if (item != null)
		{
			// Child panels are cached on the first call and reused afterwards.
			if (mControlSchemeItems[0] == null)
			{
				mControlSchemeItems[0] = item.FindChildItem("BkgRemoteController");
				mControlSchemeItems[1] = item.FindChildItem("BkgNunchukController");
				mControlSchemeItems[2] = item.FindChildItem("BkgClassicController");
			}
		}

		// Shows only the panel at itemIndex and hides the others; for example, 2 leaves only the
		// classic panel visible.
		for (int ii = 0; ii < 3; ++ii)
		{
			if (ii == itemIndex)
			{
				mControlSchemeItems[ii].SetVisibility(true);
			}
			else
			{
				mControlSchemeItems[ii].SetVisibility(false);
			}
		}
	}

	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked (item);
		
		// Returns if a click was already handled this frame, then marks this frame as handled.
		if (UiInterface.mClickProcessedFrame == Time.frameCount)
		{
			return;
		}

		UiInterface.MarkInputProcessed();
				
		// A button forwards only when its message name is non-empty. Yes and No clear
		// mIsDeleteProfile, and OK clears mIsKbDialog, so Update will not reopen a dialog that was
		// answered.
		if (item.GetName() == "YesBtn" && _YesMessage.Length > 0)
		{
			DelayInput.RecordClickTime ();
			
			mIsDeleteProfile = false;

			if(_MessageObject != null)
			{
				_MessageObject.SendMessage(_YesMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (item.GetName() == "NoBtn" && _NoMessage.Length > 0)
		{
			DelayInput.RecordClickTime ();
			mIsDeleteProfile = false;
			
			if(_MessageObject != null)
			{
				_MessageObject.SendMessage(_NoMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (item.GetName() == "OKBtn" && _OKMessage.Length > 0)
		{
			DelayInput.RecordClickTime ();
			mIsKbDialog = false;

			if(_MessageObject != null)
			{
				_MessageObject.SendMessage(_OKMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (item.GetName() == "CloseBtn" && _CloseMessage.Length > 0)
		{
			if(_MessageObject != null)
			{
				_MessageObject.SendMessage(_CloseMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (item.GetName() == "TxtDialog" && _TextMessage.Length > 0)
		{
			if(_MessageObject != null)
			{
				_MessageObject.SendMessage(_TextMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void HideControlSchemeItem ()
	{
		UiItem item = FindItem("ControlSchemeUpdate");
		if (item != null)
		{
			item.SetVisibility(false);
		}
	}

	public override void Update ()
	{
		base.Update ();

		// Runs only while a notice is pending and WiiManager reports no error.
		if ((mControllerNum > -1) && (WiiInputControl.WiiCheckForButtonDown(mControllerNum, WiiButton.Classic_B, WiiButton.Button_B, KeyCode.A)) && !WiiManager.pIsError)
		{
			UiInterface.MarkInputProcessed();
			DelayInput.RecordClickTime();
			// Reset to -1 first so pIsClickOk can become true again once the notice is gone.
			mControllerNum = -1;
			HideControlSchemeItem();
			UiInterface.SetExclusive(null, WiiManager.pInstance.pInterfaceMask, 0.6f);
			pInstance.enabled = false;

			UiPauseMenu.pInstance.UnPauseGame();

			// The cursor is hidden when a game manager exists, but shown again if the player
			// paused the game.
			if (UiPauseMenu.pGameManagerInstance != null)
			{
				WiiCursorManager.pShowCursor = false;
			}

			if (UiPauseMenu.pIsGamePausedByPlayer) 
			{
				WiiCursorManager.pShowCursor = true;
			}

			if (UiGenericDB.mIsDeleteProfile)
			{
				// Reopens the pending dialog with fixed handler names, not the names first passed
				// in.
				ShowDeleteProfileDialog(true, mObject, "OnYesClicked", "OnNoClicked", mDisplayText);
				WiiCursorManager.pShowCursor = true;
			}
			else if (UiGenericDB.mIsKbDialog)
			{
				ShowKeyboardDialog(true, mObject, "OnOkClicked", mDisplayText);
				WiiCursorManager.pShowCursor = true;
			}
		}
	}

	public void ShowKeyboardDialog(bool isShow, GameObject gameObject, string okMethod, string textInDialog)
	{
		mRowSize = 1;
		mColumnSize = 2;
		mObject = gameObject;
		mDisplayText = textInDialog;
		mIsKbDialog = isShow;

		// Enabling or disabling the component follows isShow, which also controls whether Update
		// polls.
		enabled = isShow;

		ShowBackgroundAndText(isShow);
		SetButtonVisibility(false, false, isShow, false);

		_Priority = 1;
		_MessageObject = gameObject;
		_OKMessage =   okMethod;
		// The text is interactive only while shown, so TxtDialog clicks reach ProcessClicked.
		SetText(textInDialog, isShow);
	}

	public void ShowDeleteProfileDialog(bool isShow, GameObject gameObject, string yesMethod, string noMethod, string textInDialog)
	{
		mRowSize = 1;
		mColumnSize = 1;
		mObject = gameObject;
		mDisplayText = textInDialog;
		mIsDeleteProfile = isShow;

		enabled = isShow;

		ShowBackgroundAndText(isShow);
		SetButtonVisibility(isShow, isShow, false, false);

		_Priority = 1;
		// Clearing the target on hide stops later clicks from reaching the old receiver.
		_MessageObject =  isShow ? gameObject : null;
		_YesMessage = yesMethod;
		_NoMessage = noMethod;
		SetText(isShow ? textInDialog : "", false);
	}

	public override void OnMovieEvent(UiItem item, UiMovieEventType eventType)
	{
		if (_MessageObject != null && _MovieMessage.Length > 0)
		{
			_MessageObject.SendMessage(_MovieMessage, eventType, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetButtonVisibility(bool inYesBtn, bool inNoBtn, bool inOKBtn, bool inCloseBtn, bool isAButton)
	{
		// Hides all four buttons first. Then both A prompts are shown or hidden together, and
		// ShowCorrectItem for controller 0 chooses between them.
		SetButtonVisibility(false, false, false, false);

		mAButtons[0].SetVisibility(isAButton);
		mAButtons[1].SetVisibility(isAButton);

		if (isAButton)
		{
			WiiInputControl.ShowCorrectItem(0, mAButtons[0], mAButtons[1]);
		}
	}

	public void ShowControlSchemeUpdate(string message, WiiDevType devType)
	{
		UiItem panel = FindItem("ControlSchemeUpdate");

		if (panel != null)
		{
			SetPriority(1);
			// Hides the general dialog, which also clears mIsYesNoDialog, before the notice panel
			// appears.
			ShowDialogBox(false);

			panel.SetVisibility(true);

			UiItem text = panel.FindChildItem("TxtMessage");
			text.SetText(message);
			text = panel.FindChildItem("TxtPlayerNum");
			text.SetText("Player " + (mControllerNum + 1));

			UiItem remButton = panel.FindChildItem("ARemoteButton");
			UiItem classButton = panel.FindChildItem("AClassicButton");

			// Only CLASSIC shows the classic A prompt; every other device type shows the remote
			// one.
			if (devType == WiiDevType.CLASSIC)
			{
				remButton.SetVisibility(false);
				classButton.SetVisibility(true);
			}
			else
			{
				remButton.SetVisibility(true);
				classButton.SetVisibility(false);
			}
		}
	}

	public void SetButtonVisibility(bool inYesBtn, bool inNoBtn, bool inOKBtn, bool inCloseBtn)
	{
		UiItem yesButton = FindItem("YesBtn");
		yesButton.SetVisibility(inYesBtn);
		UiItem noButton = FindItem("NoBtn");
		noButton.SetVisibility(inNoBtn);
		UiItem OkButton = FindItem("OKBtn");
		OkButton.SetVisibility(inOKBtn);
		UiItem closeButton = FindItem("CloseBtn");
		closeButton.SetVisibility(inCloseBtn);
		
		// This overload always hides the A prompts, so the five-argument overload must be used to
		// show them.
		mAButtons[0].SetVisibility(false);
		mAButtons[1].SetVisibility(false);
	}
	
	public void SetButtonMessage(string buttonMessage)
	{
		UiItem buttonText = FindItem("TxtButtonMessage");
		buttonText.SetText(buttonMessage);
	}
	
	public void ShowBackgroundAndText(bool isActive)
	{
		UiItem bkg = FindItem("BkgDBGeneric");
		bkg.SetVisibility(isActive);
		
		bkg = FindItem("TxtDialog");
		bkg.SetVisibility(isActive);
	}

	public void ShowDialogBox(bool isActive)
	{
		// This flag drives pDisableCursor.
		UiGenericDB.mIsYesNoDialog = isActive;
		ShowBackgroundAndText(isActive);
		SetButtonVisibility(isActive, isActive, false, false);
	}

	public void SetText(string inText, bool interactive)
	{
		UiText dlgText = (UiText)FindItem("TxtDialog");
		dlgText.SetText(inText);
		dlgText.SetInteractive(interactive);
	}

	public void Close()
	{
		// Only stops updates; the visible items keep their current state.
		enabled = false;
	}
}
