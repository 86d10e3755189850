/*
 * Tracks and draws one pointer cursor per Wii controller slot, with the slot count set by the
 * length of the cursor texture array. Each frame, Update turns every pointing remote's position
 * into screen pixels and stores it in a per-slot array. OnGUI then draws a 55-pixel texture at
 * each stored position, using the disabled texture for remotes that are not in focus. Focus and
 * the visibility flags are static and shared through properties. pCursorPos reads the instance
 * stored by Awake.
 */
using UnityEngine;

public class WiiCursorManager : MonoBehaviour
{
    public Texture[] _MultiplayerCursorTextures;
    public Texture[] _MultiplayerCursorDisabledTextures;
    private Vector2[] mCursorPos;
    private Vector2 mSensitivity;
    private static WiiCursorManager mInstance;
    private static int mControllerInFocus;
    private static bool mShowFirstOnly;
    private static bool mShowCursor = true;

    public static bool pShowFirstOnly
    {
        set
        {
            mShowFirstOnly = value;
        }
    }

    public static int pControllerInFocus
    {
        get
        {
            return mControllerInFocus;
        }
        set
        {
            mControllerInFocus = value;
        }
    }

    public static bool pShowCursor
    {
        get
        {
            return mShowCursor;
        }
        set
        {
            mShowCursor = value;
        }
    }

    public static Vector2[] pCursorPos
    {
        get
        {
            return mInstance.mCursorPos;
        }
    }

    private void Awake()
    {
        mInstance = this;
        // One slot per cursor texture; Update loops over this same count.
        mCursorPos = new Vector2[_MultiplayerCursorTextures.Length];
        mSensitivity = Vector2.one;
    }

    private void Update()
    {
        if (!mShowCursor)
            return;
        for (uint controller = 0U; (long)controller < (long)_MultiplayerCursorTextures.Length; ++controller)
        {
            WiiRemote controllerState = WiiInput.GetControllerState(controller);
            if (controllerState.deviceType == WiiDevType.classic)
            {
                // Classic controllers do not point, so their slot is parked far off-screen.
                mCursorPos[(int)controller].x = float.MaxValue;
                mCursorPos[(int)controller].y = float.MaxValue;
            }
            else if (controllerState.error != WiiErrorStatus.WIIERR_NOT_READY)
            {
                // The 768/1024 factor narrows the horizontal range: with position.x 1, sensitivity
                // 1 and width 1024, (0.5·0.75+0.5)·1024 gives 896; position.x 0 gives the centre.
                mCursorPos[(int)controller].x = (0.5f * controllerState.position.x * mSensitivity.x * 768f / 1024f + 0.5f) * Screen.width;
                // With height 768, position.y -1 gives 0 (top) and position.y 1 gives 768
                // (bottom).
                mCursorPos[(int)controller].y = Screen.height - (-0.5f * controllerState.position.y * mSensitivity.y + 0.5f) * Screen.height;
            }
        }
    }

    private void OnGUI()
    {
        // Cursors stay hidden during a race unless it is paused.
        if (WiiManager.pIsRacing && !WiiManager.pIsGamePaused)
            return;
        if (!mShowCursor)
            return;
        if (WiiLoadingScreen.pActive || UiGenericDB.pDisableCursor)
            return;

        GUI.depth = -1;
        for (uint i = 0U; i < WiiInputControl.pNbControllers; ++i)
        {
            WiiRemote wiiRemote = WiiInput.GetControllerState(i);
            if (wiiRemote.error == WiiErrorStatus.WIIERR_NOT_READY)
                continue;
            if (wiiRemote.deviceType == WiiDevType.classic)
                continue;

            Vector2 lCursorPos = mCursorPos[(int)i];
            // While paused, only the focused controller's cursor is drawn.
            if (UiPauseMenu.pIsGamePaused && (long)i != (long)mControllerInFocus)
                continue;
            if (mShowFirstOnly && (int)i != 0)
                continue;
            // A focus of -1 means no focus, so every cursor uses its normal texture.
            if (mControllerInFocus != -1)
            {
                if ((long)i == (long)mControllerInFocus)
                {
                    Rect r = new Rect(lCursorPos.x, lCursorPos.y, 55f, 55f);
                    GUI.DrawTexture(r, _MultiplayerCursorTextures[(int)i]);
                }
                else
                {
                    Rect r = new Rect(lCursorPos.x, lCursorPos.y, 55f, 55f);
                    GUI.DrawTexture(r, _MultiplayerCursorDisabledTextures[(int)i]);
                }
            }
            else
            {
                Rect r = new Rect(lCursorPos.x, lCursorPos.y, 55f, 55f);
                GUI.DrawTexture(r, _MultiplayerCursorTextures[(int)i]);
            }
        }
    }

    public static void SetPlayerInControl(int playerNum)
    {
        // A value of -1 skips the classic check and clears focus. A classic controller cannot take
        // control, so the call is ignored.
        if (playerNum != -1 && WiiInputControl.pRemote[playerNum].deviceType == WiiDevType.classic)
            return;

        WiiInput.mouseController = playerNum;
        mControllerInFocus = playerNum;
    }
}
