using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Helper class to set and get wii remote inputs.
/// Can also be used to check for controller values using static functions provided so you can access the wii remote
/// variables from any script in the game and to easily Interact with wii remote options like rumble and audio.
/// *IMPORTANT* This class expects that the scene this is used in has a WiiManager in it.
/// Features:
/// - Provides you with the wii remote variables such as button states and data format
/// - Allows for easily changing the rumble motor and audio (sound) properties of the wii remote
/// - Provides pad information about the status of the battery and the sound buffer
/// - Allows for checking for any of the button states on the wii controllers without having to check for each type of controller.
/// API Sections:
/// - Static variables that point to important sdk variables
/// - Static Set functions to change the rumble motor and audio (sound) properties of a wii remote
/// USAGE For accessing values:
/// When using a remote at index where index is the index of the remote in the sdk.
/// To get a wii remote value, you would simply call functions like WiiInputControl.GetWiiRemoteDataFormat(index)
/// or WiiInputControl.GetWiiRemoteValues(index).
/// </summary>
[System.Serializable]
public class WiiInputControl
{   
    //--- Static variables ---
    private static uint mNbControllers = 1;
	///
	/// The input style for each controller number.
	/// 
	public struct InputStyleInfo
	{
		public InputStyle mInputStyle;
		public bool mError;
	}
    
    /// <summary>
    /// This is the number of slots always polled and scanned for Home, and the size of the
    /// per-controller arrays.
    /// </summary>
    public static byte mDefaultRemoteSupported = 4;
    
    /* corresponding style for each input controller number */
	public static InputStyleInfo[] mInputStylesInfo = new InputStyleInfo[4];
	
    /* information on the type of device type for the input controllers */
    public static PersistInt[] mInputDevTypeInfo = new PersistInt[] { new PersistInt("Fu_mInputDevTypeInfo0",-1), new PersistInt("Fu_mInputDevTypeInfo1",0), new PersistInt("Fu_mInputDevTypeInfo2",0), new PersistInt("Fu_mInputDevTypeInfo3",0)};
	
    // Wii remote variables
    private static WiiRemote[] mRemote = new WiiRemote[4]; // Contains the current values of all of the buttons,
                                                                // speaker, etc, of the Wii
    private static WiiPadInfo[] mPadInfo = new WiiPadInfo[4];
	/* list of all the specific levels where extra control can be assigned to the remote that initiates the level 
	   if mMouseController then this will apply */
	private static List<string> mControllerSpecificLevel = new List<string>();
    private static bool mLowBatteryCheckStarted = false;
    private static float mLowBatteryTimeStart = 0.0f;
    /// <summary>
    /// This is how many seconds a low balance-board battery must last before it is reported.
    /// </summary>
    private static float mLowBatteryLiferSpan = 4.0f;
    /// <summary>
    /// This holds the mouse controller saved when cursor emulation is turned off.
    /// </summary>
    private static int mMouseController = 0;
    private static bool mIsError = false;
    private static float mWaitTime = 0.0f;
	
	/* check if the there has been a control scheme change */
    public static bool pIsWaitError
    {
        get
        {
            return mIsError;
        }
    }
    
    /* number of remote controllers that is in the system */
    public static uint pNbControllers
    {
        get
        {
            return mNbControllers;
        }
        set
        {
            mNbControllers = value;
        }
    }
    
    /* return which of the wii remote devices you are controlling */
    public static WiiRemote[] pRemote
    {
        get
        {
            return mRemote;
        }
    }

    public static WiiPadInfo[] pPadInfoAt
    {
        get
        {
            return mPadInfo;
        }
    }

    /***********************************************************************************************
     * name:		WiiControlStickMovement
     * description: Check if the wii classic or nunchuk joystick is moved past the threshold
     * param:		player = controller number or -1 for all, threshold, isLeftStick
     * return:		true if the stick was moved past the threshold
     ***********************************************************************************************/
    public static bool WiiControlStickMovement(int player, float threshold, bool isLeftStick)
    {
        // A player of -1 scans controllers 0 to mNbControllers - 1. Any other value scans only
        // that index.
        int totalCount = 0;
        int startIndex = 0;
        if (player == -1)
            totalCount = (int)mNbControllers;
        else
        {
            totalCount = player + 1; //just that one
            startIndex = player; //just that one
        }

        for (int remoteCount = startIndex; remoteCount < totalCount; ++remoteCount)
        {
            if (mRemote[remoteCount].deviceType == WiiDevType.CLASSIC || mRemote[remoteCount].deviceType == WiiDevType.NUNCHUK)
            {
                if (mRemote[remoteCount].deviceType == WiiDevType.CLASSIC)
                {
                    if(isLeftStick)
                    {
                        // The sign of the threshold picks the direction, and only the x axis is
                        // tested. With 0.5, an x of 0.6 counts. With -0.5, an x of -0.6 counts. A
                        // threshold of 0 is treated as a test for any move to the left.
                        if (threshold > 0)
                        {
                            if (mRemote[remoteCount].classic.leftStick.x > threshold)
                                return true;
                        }
                        else
                        {
                            if (mRemote[remoteCount].classic.leftStick.x < threshold)
                                return true;
                        }
                    }
                    else
                    {
                        if (threshold > 0)
                        {
                            if (mRemote[remoteCount].classic.rightStick.x > threshold)
                                return true;
                        }
                        else
                        {
                            if (mRemote[remoteCount].classic.rightStick.x < threshold)
                                return true;
                        }
                    }
                }
                else if (mRemote[remoteCount].deviceType == WiiDevType.NUNCHUK)
                {
                    // A nunchuk has one stick, so isLeftStick is ignored here.
                    if (threshold > 0)
                    {
                        if (mRemote[remoteCount].nunchuk.stick.x > threshold)
                            return true;
                    }
                    else
                    {
                        if (mRemote[remoteCount].nunchuk.stick.x < threshold)
                            return true;
                    }
                }
            }
        }
        return false;
    }

    /***********************************************************************************************
     * name:		WiiCheckForButtonDown
     * description: Check if a button was pressed on any of the controllers.
     * param:		player = use it to specify a particular player(controller). Use -1 for all controllers, 
	 *				classicButton, remoteButton, nunchuckButton = the respective buttons for each type
	 *				of controller, keyCode = the keyboard shortcut of that command (if in editor mode)
     * return:		true if any button was pressed
     ***********************************************************************************************/
    public static bool WiiCheckForButtonDown(int player, WiiButton classicButton, WiiButton remoteButton, WiiButton nunchuckButton, KeyCode keyCode)
    {
        int totalCount = 0;
        int startIndex = 0;
        // With a single controller in a communication-error wait, every button check reports
        // nothing, including the editor key.
        if (mIsError && mNbControllers == 1)
            return false;

        if (player == -1)
            totalCount = (int)mNbControllers;
        else
        {
            totalCount = player + 1; //just that one
            startIndex = player; //just that one
        }

        // In the editor, the key's release counts as a press, so the keyboard can stand in for the
        // remote.
        if (Application.isEditor && Input.GetKeyUp(keyCode)) { return true; }

        for (int nbCont = startIndex; nbCont < totalCount; ++nbCont)
        {
			// Slots with no controller, a non-working remote or a null controller are skipped.
			if (mRemote[nbCont].deviceType == WiiDevType.NOCONTROLLER || mRemote[nbCont].deviceType == WiiDevType.NONFUNCTIONINGREMOTE || mRemote[nbCont].deviceType == WiiDevType.NULLCONTROLLER)
				continue;
			
			if (mRemote[nbCont].deviceType == WiiDevType.CLASSIC)
            {
                if (mRemote[nbCont].classic.GetButtonDown(classicButton))
                    return true;
            }
            else if (mRemote[nbCont].deviceType == WiiDevType.NUNCHUK)
            {
                // For a nunchuk, either the nunchuk button or the remote button counts. Both are
                // read from the remote's own state.
                if (mRemote[nbCont].GetButtonDown(nunchuckButton) || mRemote[nbCont].GetButtonDown(remoteButton))
                    return true;
            }
            else
            {
                if (mRemote[nbCont].GetButtonDown(remoteButton) || mRemote[nbCont].GetButtonDown(nunchuckButton))
                    return true;
            }
        }
        return false;
    }   

    /***********************************************************************************************
     * name:		WiiCheckForButtonUp
     * description: Check if a button was release on any of the controllers.
     * param:		player = use it to specify a particular player(controller). Use -1 for all controllers, 
	 *				classicButton, remoteButton = the respective buttons for each type
	 *				of controller, keyCode = the keyboard shortcut of that command (if in editor mode)
     * return:		true if any button was released
     ***********************************************************************************************/
    public static bool WiiCheckForButtonUp(int player, WiiButton classicButton, WiiButton remoteButton, KeyCode keyCode)
    {
        int totalCount = 0;
        int startIndex = 0;
        if (mIsError && mNbControllers == 1)
            return false;

        if (player == -1)
            totalCount = (int)mNbControllers;
        else
        {
            totalCount = player + 1; //just that one
            startIndex = player; //just that one
        }

        if (Application.isEditor && Input.GetKeyUp(keyCode)) { return true; }

        for (int nbCont = startIndex; nbCont < totalCount; ++nbCont)
        {
			if (mRemote[nbCont].deviceType == WiiDevType.NOCONTROLLER || mRemote[nbCont].deviceType == WiiDevType.NONFUNCTIONINGREMOTE || mRemote[nbCont].deviceType == WiiDevType.NULLCONTROLLER)
				continue;
			
			if (mRemote[nbCont].deviceType == WiiDevType.CLASSIC)
                {
                    if (mRemote[nbCont].classic.GetButtonUp(classicButton))
                        return true;
                }
                else
                {
                    if (mRemote[nbCont].GetButtonUp(remoteButton))
                        return true;
                }
        }
        return false;
    } 

    /***********************************************************************************************
     * name:		WiiCheckForButtonDown
     * description: Check if a button was pressed on any of the controllers.
     * param:		player = use it to specify a particular player(controller). Use -1 for all controllers, 
	 *				classicButton, remoteButton = the respective buttons for each type
	 *				of controller, keyCode = the keyboard shortcut of that command (if in editor mode)
     * return:		true if any button was pressed
     ***********************************************************************************************/
    public static bool WiiCheckForButtonDown(int player, WiiButton classicButton, WiiButton remoteButton, KeyCode keyCode)
    {
        int totalCount = 0;
        int startIndex = 0;
        // With a single controller in a communication-error wait, every button check reports
        // nothing.
        if (mIsError && mNbControllers == 1)
            return false;

        if (player == -1)
            totalCount = (int)mNbControllers;
        else
        {
            totalCount = player + 1; //just that one
            startIndex = player; //just that one
        }

        if (Application.isEditor && Input.GetKeyUp(keyCode)) { return true; }

        for (int nbCont = startIndex; nbCont < totalCount; ++nbCont)
        {
			if (mRemote[nbCont].deviceType == WiiDevType.NOCONTROLLER || mRemote[nbCont].deviceType == WiiDevType.NONFUNCTIONINGREMOTE || mRemote[nbCont].deviceType == WiiDevType.NULLCONTROLLER)
				continue;
			
			if (mRemote[nbCont].deviceType == WiiDevType.CLASSIC)
            {
                if (mRemote[nbCont].classic.GetButtonDown(classicButton))
                    return true;
            }
            else
            {
                // Any device other than a classic controller is read as a bare remote here.
                if (mRemote[nbCont].GetButtonDown(remoteButton))
                    return true;
            }
        }
        return false;
    } 

    public static bool WiiRemoteCheckForHomeButton()
    {
        bool bfound = false;

        // All supported slots are scanned, not only mNbControllers, so Home is caught on any
        // connected controller. A classic controller reports both its own Home and the remote's
        // Home.
        for (byte i = 0; i < mDefaultRemoteSupported; ++i)
        {
            if (mRemote[i].deviceType == WiiDevType.CLASSIC)
            {
                if (mRemote[i].classic.GetButtonDown(WiiButton.CLASSIC_HOME))
                {
                    bfound = true;
                    break;
                }
            }
            if (mRemote[i].GetButtonDown(WiiButton.HOME))
            {
                bfound = true;
                break;
            }
        }
        return bfound;
    }

    /***********************************************************************************************
     * name:		CheckControlSchemeUpdate
     * description: Check if there has been any change in the input scheme of any of the remotes of the system
     * param:		startIndex = from controller number, count = up to controller number
     * return:		None
     ***********************************************************************************************/
    private static void CheckControlSchemeUpdate(int startIndex, int count)
    {
        // If not enough time has elapsed for input and monitoring for a change in input scheme then exit
        if(!DelayInput.HasTimeElapsed())
            return;

        // When controller 0 is on a classic controller and the mouse controller is 0, the cursor
        // is parked far off screen. Cursor emulation is then turned off, which also saves the
        // mouse controller for a later re-enable.
        if (WiiInput.mouseController == 0 && mRemote[0].deviceType == WiiDevType.CLASSIC)
        {
            Vector2 v = new Vector2(-10000.0f, -10000.0f);
            Input.mousePosition = v;
            WiiMouseCursorEmulation(false);
        }

        for (int i = startIndex; i < count; ++i)
        {
			if (mRemote[i].deviceType == WiiDevType.NOCONTROLLER || mRemote[i].deviceType == WiiDevType.NONFUNCTIONINGREMOTE || mRemote[i].deviceType == WiiDevType.NULLCONTROLLER)
				continue;
			
			if (mRemote[i].deviceType == WiiDevType.UNKNOWN)
                continue;

            if (mRemote[i].error != WiiErrorStatus.WIIERR_OK)
                continue;

            if (mRemote[i].deviceType != (WiiDevType)mInputDevTypeInfo[i].pValue)
            {
                // A stored type of -1 marks a slot that has never been seen. Only slot 0 starts
                // that way. A first detection then records the type and shows the scheme item, but
                // it does not pause the game or show the change message.
                bool startMessage = (mInputDevTypeInfo[i].pValue == -1);
                Debug.LogError("Its was " + (WiiDevType)mInputDevTypeInfo[i].pValue + " : "+ mRemote[i].deviceType);  
                // The new type is stored before the message, so the same change is not reported
                // again on later frames.
                mInputDevTypeInfo[i].pValue = (int)mRemote[i].deviceType;
                // REMOTE is the fallback style. It stays when the new type is none of classic,
                // nunchuk or remote.
                mInputStylesInfo[i].mInputStyle = InputStyle.REMOTE;
                Debug.LogError("Its " + (WiiDevType)mInputDevTypeInfo[i].pValue + " : " + mRemote[i].deviceType);  
                if (mRemote[i].deviceType == WiiDevType.CLASSIC)
                {
                    mInputStylesInfo[i].mInputStyle = InputStyle.CLASSIC;
                    UiGenericDB.pInstance.ShowControlSchemeItem(2);
                }
                else if (mRemote[i].deviceType == WiiDevType.NUNCHUK)
                {
                    mInputStylesInfo[i].mInputStyle = InputStyle.NUNCHUK;
                    UiGenericDB.pInstance.ShowControlSchemeItem(1);
                }
                else if (mRemote[i].deviceType == WiiDevType.REMOTE)
                {
                    mInputStylesInfo[i].mInputStyle = InputStyle.REMOTE;
                    UiGenericDB.pInstance.ShowControlSchemeItem(0);
                }
                /* show a message only if there are active controllers */
                if (!startMessage)
                {
                    UiPauseMenu.pInstance.PauseGame(i,true, UiGenericDB.pInstance);
                    UiGenericDB.pInstance.enabled = true;
                    UiGenericDB.pControllerNum = i;
                    UiGenericDB.pInstance.SetButtonVisibility(false, false, false, false, false);
                    UiGenericDB.pInstance.ShowControlSchemeUpdate("Your control scheme has changed.", mRemote[i].deviceType);
                }
                // Stop at the first changed controller, so that each call raises at most one
                // scheme-change message.
                break;
            }
        }
    }

    /// SIDE EFFECT: updates mRemote
    /// Checks to see if a change in input type has been made and shows a message on screen if needed
    public static void CheckForSchemeUpdate()
    {
        // A communication error blocks input for 25 frames after the current frame. Any other
        // manager error clears the wait at once. While the manager reports an error, no scheme
        // check is done.
        if (WiiManager.pIsError)
        {
            if (WiiManager.pWiiMessage == WiiMessageType.WIIMES_ERR_COM)
			{
                mIsError = true;
                mWaitTime = Time.frameCount + 25;
			}
            else
			{
                mIsError = false;
                mWaitTime = 0;
			}
            return;
        }

        // While the wait lasts, scheme checks are skipped. Once the frame count passes mWaitTime,
        // the flag clears, but the check still waits for the next call.
        if (mIsError)
	    {
            if(Time.frameCount > mWaitTime)
			{
                mWaitTime = 0;
                mIsError = false;
			}
            return;
        }
        
		//check if the loading canvas is being displayed
		if(WiiLoadingScreen.pActive)
			return;
		
        // While the generic dialog is open for one controller, only that controller is checked.
        if (UiGenericDB.pInstance.enabled && UiGenericDB.pControllerNum != -1)
        {    
            CheckControlSchemeUpdate(UiGenericDB.pControllerNum, UiGenericDB.pControllerNum + 1);
            return;
        }
		
		//check if its just trigger from the main menu
        if (!WiiManager.pIsInGame && UiPauseMenu.pGameManagerInstance != null) return;

        // Only the first mNbControllers slots are checked here, although all four are polled.
        CheckControlSchemeUpdate(0, (int)mNbControllers);
    }

    /***********************************************************************************************
     * name:		GetWiiRemoteInput
     * description: Update the latest Wii Remote Input. Updates the current button states, accelration
     *              values etc, of the Wii Remote being used.
     *              *MUST* be called AFTER the wii manager calls DoneUpdate().
     * param:		None
     * return:		None
     ***********************************************************************************************/
    public static void GetWiiRemoteInput()
    {
		//number of controllers atleast for the starting screen
		for (int i = 0; i < mDefaultRemoteSupported; ++i)
			mRemote[i] = WiiInput.GetControllerState((uint)i);
        
		
		// This runs after polling so it compares the freshly read device types.
		WiiInputControl.CheckForSchemeUpdate();
    }
    
    /// NO SIDE EFFECTS
    public static WiiRemote GetWiiRemoteValues(int nbcontroller)
    {
        // This allows any of the four slots, unlike GetWiiRemoteDataFormat, which allows only the
        // active count.
        UtDebug.Assert(nbcontroller < mDefaultRemoteSupported, " Index is not correct : " + nbcontroller + " num of controller : " + mNbControllers);
		// On an exclusive level, every index returns the state of the mouse controller, so one
		// remote drives all players.
		if(IsExclusiveLevel())
		{
			return (mRemote[WiiInput.mouseController < 0 ? mMouseController : WiiInput.mouseController]);
		}
		else
		{
			return (mRemote[nbcontroller]);
		}
    }
    
    public static WiiDataFormat GetWiiRemoteDataFormat(int nbcontroller)
    {
        UtDebug.Assert(nbcontroller < mNbControllers, " Index is not correct : " + nbcontroller + " num of controller : " + mNbControllers);
        return (mRemote[nbcontroller].dataFormat);
    }
    
    public static void SetWiiMouseButtons(WiiButton butleft, WiiButton butright)
    {
        WiiInput.SetMouseButtonMapping(0, butleft);
        WiiInput.SetMouseButtonMapping(1, butright);
    }

    /***********************************************************************************************
     * name:		StopWiiContollersFunctions
     * description: Used to stop Rumble and stop any playing sounds
     * param:		None
     * return:		None
     ***********************************************************************************************/
    public static void StopWiiContollersFunctions()
    {
        for (int i = 0; i < mNbControllers; i++)
        {
            WiiInput.StopRumbleMotorPlayback(i);
            WiiInput.StopRemoteAudio(i);
        }
    }

    /***********************************************************************************************
     * name:		GetWiiContollersStatus
     * description: Used to get the status of the controllers battery, sound and connection
     * param:		None
     * return:		status code of the last finding, 0 if there is nothing to report
     ***********************************************************************************************/
   
    public static uint GetWiiContollersStatus()
    {
        // This is 0 only when no controller in range has anything to report. Each finding replaces
        // the previous one, so the last finding is the one reported.
        uint msg = 0;
        for (uint i = 0; i < mNbControllers; ++i)
        {
            // Pad info is refreshed only when it is ready. Otherwise the value cached from an
            // earlier call stays in mPadInfo, but it is not read here.
            if (WiiInput.IsPadInfoReady(i))
            {
               mPadInfo[i] = WiiInput.GetPadInfo(i);
               if (mPadInfo[i].asyncResult == WiiErrorStatus.WIIERR_OK)
               {
                   if (mPadInfo[i].lowBattery)
                   {
                       // The controller index goes in the high byte and the status code in the low
                       // byte. For example, a low battery on controller 2 gives 2 * 256 + 1 = 513.
                       // Codes are 1 low battery, 2 sound buffer near empty, 3 not ready, 4
                       // deleted and 5 unable to control.
                       msg = (i * 256) + 1;
                   }
                   if (mPadInfo[i].soundBufferNearEmpty)
                   {
                       msg = (i * 256) + 2;
                   }
               }
            }
            if (mRemote[i].error != WiiErrorStatus.WIIERR_OK)
            {
                if (mRemote[i].error == WiiErrorStatus.WIIERR_NOT_READY)
                {
                    msg = (i * 256) + 3;
                }
                if (mRemote[i].error == WiiErrorStatus.WIIERR_OBJECT_DELETED)
                {
                    msg = (i * 256) + 4;
                }
                if (mRemote[i].error == WiiErrorStatus.WIIERR_OBJECT_UNABLE_TO_CONTROL)
                {
                    msg = (i * 256) + 5;
                }
            }
        }
        return msg;
    }

    /***********************************************************************************************
     * name:		CheckPadInfo
     * description: Used to get the status of an individual's controller battery and sound
     * param:		remote index and boolean to indicate if the device is a balance board
     * return:		the messages to show for the controller
     ***********************************************************************************************/
    public static WiiMessage CheckPadInfo(uint inIdx)
    {
        return CheckPadInfo(inIdx, false);
    }

    public static WiiMessage CheckPadInfo(uint inIdx, bool inBalanceBoard)
    {
        WiiMessage msg = WiiMessage.NO_ERROR;
        mPadInfo[inIdx] = WiiInput.GetPadInfo(inIdx);
        if (mPadInfo[inIdx].asyncResult == WiiErrorStatus.WIIERR_OK)
        {
            // In the editor, only an empty battery level counts as low. On hardware, the pad's
            // low-battery flag is used.
            if (Application.isEditor)
            {
                if (mPadInfo[inIdx].batteryLevel == 0)
                {
                    if (!inBalanceBoard)
                        msg |= WiiMessage.CONT_09;
                    else
                        msg |= WiiMessage.WBCM_02;
                }

            }
            else
            {
                if (mPadInfo[inIdx].lowBattery)
                {
                    if (!inBalanceBoard)
                        msg |= WiiMessage.CONT_09;
                    else
                        msg |= WiiMessage.WBCM_02;
                }
                else if (inBalanceBoard)
                {
                    // A balance-board level at or below the configured limit must persist for more
                    // than mLowBatteryLiferSpan seconds (4) before WBCM_02 is raised. This filters
                    // out brief dips. The timer is one static shared by all controllers.
                    if (mPadInfo[inIdx].batteryLevel <= WiiManager.pInstance._BalanceBoardLowBattery)
                    {
                        if (!mLowBatteryCheckStarted)
                        {
                            mLowBatteryCheckStarted = true;
                            mLowBatteryTimeStart = Time.time;
                        }
                        else
                        {
                            if (Time.time > (mLowBatteryTimeStart + mLowBatteryLiferSpan))
                                msg |= WiiMessage.WBCM_02;
                        }
                    }
                    else
                        mLowBatteryCheckStarted = false;
                }

                if (mPadInfo[inIdx].soundBufferNearEmpty)
                {
                    msg |= WiiMessage.CONT_05;
                }
            }
        }
        return msg;
    }

    public static WiiMessage GetWiiContollerStatus(uint inIdx)
    {
        WiiMessage msg = WiiMessage.NO_ERROR;

        // On an exclusive level, other controllers report no error, and the mouse controller's
        // status is read instead.
        bool isExclusive = IsExclusiveLevel();

        if (isExclusive && WiiInput.mouseController != inIdx)
            return msg;
        else if (isExclusive)
            inIdx = (uint)WiiInput.mouseController;
        
        if (mRemote[inIdx].error != WiiErrorStatus.WIIERR_OK)
        {
             // A deleted object and a loss of control both map to CONT_05.
             if (mRemote[inIdx].error == WiiErrorStatus.WIIERR_NOT_READY)
             {
                 msg |= WiiMessage.CONT_10;
             }
             if (mRemote[inIdx].error == WiiErrorStatus.WIIERR_OBJECT_DELETED)
             {
                 msg |= WiiMessage.CONT_05;
             }
             if (mRemote[inIdx].error == WiiErrorStatus.WIIERR_OBJECT_UNABLE_TO_CONTROL)
             {
                 msg |= WiiMessage.CONT_05;
             }
        }
        
        WiiDevType bd = WiiDevType.UNKNOWN;
        // The error flag is cleared on each call and set again only if the board is still missing.
        mInputStylesInfo[inIdx].mError = false;

        // A controller is in balance-board mode when its style contains all the bits of either
        // balance-board style, not just when it equals one of them.
        bool inputBalanceBoardMode = (((mInputStylesInfo[inIdx].mInputStyle & InputStyle.NUNCHUK_WITH_BALANCE_BOARD) == InputStyle.NUNCHUK_WITH_BALANCE_BOARD)  || ((mInputStylesInfo[inIdx].mInputStyle & InputStyle.REMOTE_WITH_BALANCE_BOARD) == InputStyle.REMOTE_WITH_BALANCE_BOARD));
        if (inputBalanceBoardMode)
        {
            bd = WiiDevType.UNKNOWN;
            // Port 3 is probed for the balance board. Anything other than WIIBOARD there is
            // reported as CONT_02 and restarts the low-battery timer.
            WiiInput.Probe(3, ref bd);
            if (bd != WiiDevType.WIIBOARD)
            {
                mInputStylesInfo[inIdx].mError = true;
                msg |= WiiMessage.CONT_02;
                mLowBatteryCheckStarted = false;
            }

        }

        return msg;
    }
    
    public static void AddInputStyle(int inIdx, InputStyle inInput)
    {
        mInputStylesInfo[inIdx].mInputStyle = inInput;
    }

    public static bool GetInputError(int inControllerNum)
    {
        return mInputStylesInfo[inControllerNum].mError;
    }

    public static bool IsBalanceBoadBatteryLow()
    {
        // This uses the same 4-second window as CheckPadInfo, but it reports only while racing.
        if(WiiManager.pIsRacing && mLowBatteryCheckStarted && Time.time > (mLowBatteryTimeStart + mLowBatteryLiferSpan))
            return true;
        return false;
    }

	public static InputStyle GetInputStyle(int inControllerNum)
    {
        return mInputStylesInfo[inControllerNum].mInputStyle;
    }
    public static void ClearInputStyle()
    {
        // Every controller returns to the default style with its error flag cleared.
        Array.Clear(mInputStylesInfo, 0, mInputStylesInfo.Length);
    }

	public static void AddExclusiveLevel(string inName)
	{
		// Duplicate level names are ignored, so each name is held once.
		bool wasNotDuplicate = true;
		for (int i = 0; i < mControllerSpecificLevel.Count; ++i)
		{
			if (mControllerSpecificLevel[i] == inName)
				wasNotDuplicate = false;
		}
		
		if (wasNotDuplicate)
			mControllerSpecificLevel.Add(inName);
	}
	
    public static bool IsExclusiveLevel()
    {
        bool result = false;
        
        for (int i = 0; i < mControllerSpecificLevel.Count; ++i)
		{
			// Levels are matched by exact scene name against the loaded level.
			if (Application.loadedLevelName == mControllerSpecificLevel[i])
            {
                result = true;
                break;
            }
		}
        return result;
    }

    /// Checks the Device Types of the Remotes and caches them
    public static void SetDeviceTypes()
    {
        for (uint i = 0; i < mNbControllers; ++i)
        {
			WiiRemote lDevRemote = WiiInput.GetControllerState(i);
			
			if(lDevRemote.deviceType != WiiDevType.NOCONTROLLER)
			{
				// A non-working or null controller is cached as a plain remote. A missing
				// controller leaves the cached type as it was.
				if(lDevRemote.deviceType == WiiDevType.NONFUNCTIONINGREMOTE || lDevRemote.deviceType == WiiDevType.NULLCONTROLLER)
				{
					mInputDevTypeInfo[i].pValue = (int)WiiDevType.REMOTE;
					
				}
				else 
				{
					mInputDevTypeInfo[i].pValue = (int)lDevRemote.deviceType;
					
				}
			}
            Debug.LogError("Setting to " + lDevRemote.deviceType );
        }
    }

    public static void PlayWiiMoteAudio(AudioClip clip, int controllerNum)
    {
        // A clip is not started while the remote is still playing audio, so sounds never cut each
        // other off.
        if (controllerNum < mRemote.Length && clip != null && !WiiInput.IsRemoteAudioPlaying(controllerNum))
        {
            WiiInput.PlayRemoteAudio(controllerNum, clip, 10);
        }
    }

    public static void PlayWiiMoteRumble(int controllerNum)
    {
        byte[] RUMBLE = { 1, 1 };
        // Classic controllers are skipped. Any current pattern is stopped first, so each call
        // restarts the rumble from the beginning.
        if (controllerNum < mRemote.Length && pRemote[controllerNum].deviceType != WiiDevType.CLASSIC)
        {
            WiiInput.StopRumbleMotorPlayback(controllerNum);
            WiiInput.PlayRumbleMotor(controllerNum, RUMBLE, 16);
        }
    }

    public static void StopWiiMoteAudioAndRumble()
    {
        for (int i = 0; i < pNbControllers; ++i)
        {
            WiiInput.ControlMotor(i, false);
            WiiInput.StopRumbleMotorPlayback(i);
            WiiInput.StopRemoteAudio(i);
        }

    }

	public static void ShowCorrectItem(int controllerIndex, UiItem remoteItem, UiItem classicItem)
    {
        if (remoteItem == null || classicItem == null) return;
        // Anything other than a classic controller shows the remote item.
        if (mRemote[controllerIndex].deviceType == WiiDevType.CLASSIC)
        {
            classicItem.SetVisibility(true);
            remoteItem.SetVisibility(false);
        }
        else
        {
            classicItem.SetVisibility(false);
            remoteItem.SetVisibility(true);
        }
    }

	public static void WiiMouseCursorEmulation(bool inEnable)
	{
      // Disabling stores the current mouse controller and sets it to -1. Enabling restores the
      // value stored by the last disable.
      if(inEnable == false)
          mMouseController = WiiInput.mouseController;

      WiiInput.mouseController = (inEnable == false) ? -1 : mMouseController;
	 }

	 
}
