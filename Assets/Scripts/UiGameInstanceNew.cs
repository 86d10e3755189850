/*
 * Draws a racing HUD with Unity's immediate-mode GUI from an inspector-filled array of
 * UiItemSimple entries, each with a 4:3 rect, a 16:9 rect, text and textures. Start picks the
 * layout from the screen ratio and shifts text rects by their offsets. It then resolves named
 * items into cached references and indices. After that, OnGUI draws every visible item each frame
 * through a matrix that scales an 800x600 virtual canvas to the screen. The public setters and
 * show/hide methods only change item fields such as text, texture index, visibility, rects and
 * animation state, which the next OnGUI pass renders. The boost bar is drawn separately, inside a
 * clipped GUI group whose position SetBoost moves. Methods that use the cached references or
 * indices need Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Items are looked up by name, for example "Position", "Lap", "Timer" and "SingleSplash1", and
/// some are also addressed by fixed position in _Items, so the inspector order matters.
/// </summary>
public class UiGameInstanceNew : MonoBehaviour
{
    public UiItemSimple[] _Items;                   // list of UI items
    /// <summary>
    /// The original 4:3 and 16:9 rects of the splash items from mTomatoStartIndex to
    /// mTomatoStopIndex are captured in Start, so ShowTomatoSplash can restore them before it adds
    /// random jitter.
    /// </summary>
    private Rect[] mStandardRect;
    private Rect[] mWideRect;
    /// <summary>
    /// This is the inclusive index range of the splash items in _Items. Start sets the stop to
    /// start plus 8, so the range covers nine consecutive entries beginning at "SingleSplash1".
    /// </summary>
    private int mTomatoStartIndex;
    private int mTomatoStopIndex;
    private int mK9MissileIconIndex;
    private int mEliminiatedTextID;
    /// <summary>
    /// These item indices are resolved in Start through FindItemIndex, which gives -1 when the
    /// looked-up item is not in the array.
    /// </summary>
    private int mChallengeFailedID = -1;
    private int mFinishedID;
    private int mFlagID = -1;
    private int mHurryUpID;
    public GUISkin _SkinWhite;                      // skin used for the white text
    public GUISkin _SkinRed;                        // skin used for the red text
    public GUISkin _SkinWhiteTime;                  // skin for the time

    /// <summary>
    /// It decides which of each item's two rects is drawn and moved.
    /// </summary>
    private bool mIsStandard = true;                // true for 4:3, false for 16:9
    /// <summary>
    /// This matrix scales the 800x600 virtual canvas to the real screen and is assigned to
    /// GUI.matrix in OnGUI.
    /// </summary>
    private Matrix4x4 mMatrix;
    private float mResolutionX = 800f;              // X resolution
    private float mResolutionY = 600f;              // Y resolution

    // These items are used as quick references

    public int pTxtLapCompletedIdx
    {
        get { return mTxtLapCompletedIdx; }
    }

    /// <summary>
    /// The value stays -1 until Start finds "TxtLapCompleted". OnGUI draws the item at this index
    /// with _SkinRed.
    /// </summary>
    private int mTxtLapCompletedIdx = -1;           // index of txt lap completed
    private UiItemSimple mCurrentPowerupItem = null;
    private UiItemSimple mNextPowerupItem = null;
    private UiItemSimple mPos = null;
    private UiItemSimple mLap = null;
    private UiItemSimple mTimer = null;
    private UiItemSimple mCoin = null;
    private UiItemSimple mMedals = null;
    private UiItemSimple mBkgTime = null;
    private UiItemSimple mLapCompletedTxt = null;
    private UiItemSimple mPlayerEliminatedTxt = null;
    private UiItemSimple mPowerupScorll = null;
    private UiItemSimple mPowerUpWindow = null;
    public int pPlayerEliminatedIndex
    {
        get { return mPlayerEliminatedIndex; }
    }
    /// <summary>
    /// Despite the trailing note, this holds the array index that FindItemIndex returns for the
    /// eliminated-text item, or -1.
    /// </summary>
    private int mPlayerEliminatedIndex = -1;			// number (1st, 2nd, etc.) of the item
    private UiItemSimple mBoostFill = null;
    private UiItemSimple mBoostEmpty = null;
    private UiItemSimple mBoostMask = null;
    /// <summary>
    /// GetReferences sets up the boost bar geometry. mGroupRect is the clip group, placed one fill
    /// height below the fill's original rect, and mGroupY is its resting y. mBoostHeight is the
    /// fill height, and mBoostFillY is the fill's starting y inside the group, which is minus its
    /// height.
    /// </summary>
    private float mGroupY;
    private float mBoostHeight;
    private float mBoostFillY;
    private Rect mGroupRect;
    private GUIStyle mBoostFillStyle;
    /// <summary>
    /// OnGUI assigns this to GUI.depth. In Unity, a lower depth draws on top of other OnGUI
    /// scripts.
    /// </summary>
    public int _Priority;



    public int pHurryUpID
    {
        get{ return mHurryUpID;}
    }

    /// <summary>
    /// Returns true only for a non-negative index within the array whose slot is not null.
    /// </summary>
    private bool IsValidItem(int itemIndex)
    {
        if (itemIndex < 0)
            return false;

        if ((_Items.Length > itemIndex) && (_Items[itemIndex] != null))
            return true;

        return false;
    }

    /// <summary>
    /// Play a slot animation then shuts down.
    /// </summary>
    public void PlayPowerup(PowerupType currentPowerup, PowerupType nextPowerup)
    {
        // The next-slot icon is hidden first and shown again only when a next powerup exists, so
        // NONE leaves it hidden.
        mNextPowerupItem._IsVisible = false;

        if (nextPowerup != PowerupType.NONE)
        {
            mNextPowerupItem._Textures[0] = UiPowerup.pInstance.GetPowerupNextIcon(nextPowerup);
            mNextPowerupItem._IsVisible = true;
        }

        PlayPowerup(currentPowerup);
    }

    private void PlayPowerup(PowerupType type)
    {

        if ((mCurrentPowerupItem == null) || (mNextPowerupItem == null))
        {
            UtDebug.LogWarning("XXXXXXXXXXXXXXXXXXX Something missing: " + type);
            return;
        }

        // NONE hides the window and stops the current icon's animation. Execution still continues
        // to the lookup below, which returns early when no data exists for the type.
        if (type == PowerupType.NONE)
        {
            if (mPowerUpWindow != null)
            {
                mPowerUpWindow._IsVisible = false;
            }
            mCurrentPowerupItem._IsVisible = false;
            mCurrentPowerupItem._Anim2D.Stop();
            // powerup is done, hide window
        }

        PowerupTextureInfo powerupMapping = UiPowerup.pInstance.GetPowerupData(type);
        if (powerupMapping == null)
            return;

        if (mPowerUpWindow != null)
        {
            // The window is shown for any real powerup and hidden for NONE.
            mPowerUpWindow._IsVisible = (type != PowerupType.NONE);
        }
        mCurrentPowerupItem._IsVisible = true;
        // The two icons are written into the animation's frames 0 and 1 before Play starts it.
        mCurrentPowerupItem._Anim2D._Textures[0] = powerupMapping._Icon1;
        mCurrentPowerupItem._Anim2D._Textures[1] = powerupMapping._Icon2;
        mCurrentPowerupItem._Anim2D.Play();
    }

    /// <summary>
    /// Stop flickering.
    /// </summary>
    public void Stop(int itemIndex)
    {
        if (IsValidItem(itemIndex))
        {
            _Items[itemIndex]._IsVisible = false;
            _Items[itemIndex]._Anim2D.Stop();
        }
    }

    /// <summary>
    /// Start flickering.
    /// </summary>
    public void Flicker(int itemIndex, float frequency, float duration)
    {
        if (IsValidItem(itemIndex))
        {
            _Items[itemIndex]._IsVisible = true;
            // The duration is stored as the animation's total length before Flicker is started.
            _Items[itemIndex]._Anim2D._TotalLength = duration;
            _Items[itemIndex]._Anim2D.Flicker(frequency);
        }
    }

    public bool IsFlickering(int itemIndex)
    {
        // Returns false for an invalid index instead of indexing the array.
        return IsValidItem(itemIndex) && _Items[itemIndex]._Anim2D.IsFlickering();
    }

    /// <summary>
    /// Play a fade.
    /// </summary>
    public void Fade(int itemIndex, FadeEffect effect, float duration)
    {
        // This overload passes a wait of zero; the wait is used only on the fade-out path.
        Fade(itemIndex, effect, duration, 0f);
    }

    /// <summary>
    /// Play a fade.
    /// </summary>
    public void Fade(int itemIndex, FadeEffect effect, float duration, float waitDuration)
    {
        if (IsValidItem(itemIndex))
        {
            _Items[itemIndex]._IsVisible = true;
            _Items[itemIndex]._Anim2D._TotalLength = duration;
            // Any effect other than FADE_IN takes the fade-out branch with the given wait.
            if (effect == FadeEffect.FADE_IN)
                _Items[itemIndex]._Anim2D.FadeIn();
            else
                _Items[itemIndex]._Anim2D.FadeOut(waitDuration);
        }
    }

    /// <summary>
    /// Find a UI item.
    /// </summary>
    public UiItemSimple FindItem(string name)
    {
        // A linear search by _Name that returns the first match, or null when nothing matches.
        foreach (UiItemSimple itItem in _Items)
        {
            if (itItem._Name == name)
                return itItem;
        }
        return null;
    }



    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // The ratio is width over height. 1024x768 gives 1.333, which counts as standard, and
        // 1920x1080 gives 1.778, which counts as wide.
        float ratio = (float)Screen.width / (float)Screen.height;

        mIsStandard = ratio < 1.34f ? true : false;

        Rect sourceRect = new Rect();
        float adjustY = mIsStandard ? 0 : 2.0f; // adjust text position vertically for 16:9 (due to small font)

        for (int i = 0; i < _Items.Length; i++)
        {
            if (mIsStandard)
            {
                sourceRect = _Items[i]._StandardRect;
            }
            else
            {
                sourceRect = _Items[i]._WideRect;
            }
            // An item whose text rect has zero width and height takes the layout rect for the
            // chosen aspect and then shifts by its text offsets; otherwise its own text rect is
            // shifted. For example, a layout x of 100 with offset 5 gives a text x of 105, and on
            // wide screens y gets its offset plus 2. Because the offsets are added in place,
            // running this loop again would shift the text twice.
            if ((_Items[i]._TextRect.width == 0) && (_Items[i]._TextRect.height == 0))
            {
                _Items[i]._TextRect = sourceRect;
                _Items[i]._TextRect.x = sourceRect.x + (_Items[i]._TextOffsetX);
                _Items[i]._TextRect.y = sourceRect.y + (_Items[i]._TextOffsetY + adjustY);
            }
            else
            {
                _Items[i]._TextRect.x += (_Items[i]._TextOffsetX);
                _Items[i]._TextRect.y += (_Items[i]._TextOffsetY + adjustY);
            }
        }

        // Scales virtual coordinates to the screen; with a virtual width of 800 on a 1600-wide
        // screen, x scale is 2.
        mMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / mResolutionX, Screen.height / mResolutionY, 1.0f));

        GetReferences();

        // The splash items must sit in nine consecutive slots starting at "SingleSplash1", because
        // the copy loop below reads _Items at each of those indices.
        mTomatoStartIndex = FindItemIndex(FindItem("SingleSplash1"));
        mTomatoStopIndex = mTomatoStartIndex + 8;
        mK9MissileIconIndex = FindItemIndex(FindItem("K9MissileIcon"));
        mEliminiatedTextID = FindItemIndex(FindItem("BkgEliminated"));
        mChallengeFailedID = FindItemIndex(FindItem("BkgChallengeFailed"));
        mFinishedID = FindItemIndex(FindItem("BkgFinished"));
        mFlagID = FindItemIndex(FindItem("BkgFlag"));

        mLapCompletedTxt = FindItem("TxtLapCompleted");
        if (mLapCompletedTxt == null)
        {
            Debug.LogError("Could not find : TxtText");
        }
        mTxtLapCompletedIdx = FindItemIndex(mLapCompletedTxt);
        mCurrentPowerupItem = FindItem("CurrentPowerUp");
        mNextPowerupItem = FindItem("NextPowerUp");

        mPowerupScorll = FindItem("PowerUpScroll");

        mPlayerEliminatedTxt = FindItem("TxtPlayerEliminated");
        mBkgTime = FindItem("BkgTime");
        mHurryUpID = FindItemIndex(FindItem("BkgHurryUp"));

        mPowerUpWindow = FindItem("AniPowerUpWindow");
        mPlayerEliminatedIndex = FindItemIndex(mPlayerEliminatedTxt);

        // Both arrays get stop minus start plus one entries, which is 9, and are allocated only
        // once.
        if (mStandardRect == null)
        {
            mStandardRect = new Rect[mTomatoStopIndex - mTomatoStartIndex + 1];
        }

        if (mWideRect == null)
        {
            mWideRect = new Rect[mTomatoStopIndex - mTomatoStartIndex + 1];
        }

        for (int i = mTomatoStartIndex; i <= mTomatoStopIndex; i++)
        {
            mStandardRect[i - mTomatoStartIndex] = _Items[i]._StandardRect;
            mWideRect[i - mTomatoStartIndex] = _Items[i]._WideRect;
        }

        // Starts the coin counter at "X 00".
        SetCoins("00");

        // Only these two modes centre the timer background at the top of the screen.
        if (GameManager.pGameMode == GameModes.COLLECTION_RACE || GameManager.pGameMode == GameModes.TIMEATTACK)
        {
            // find the label bkg object and align it
            TimerPosition();

        }

    }


    private void TimerPosition()
    {
        // Example: a background width of 200 gives x = 400 - 100 = 300 and y = 10. The timer text
        // starts at that x, 2 units lower.
        int offsetY = 10;
        if (mIsStandard)
        {
            // Uses the virtual width because drawing goes through the scaled matrix, so the centre
            // is in virtual units.
            mBkgTime._StandardRect.x =  mResolutionX * 0.5f - mBkgTime._StandardRect.width * 0.5f;
            mBkgTime._StandardRect.y = offsetY;

            mTimer._TextRect.x = mBkgTime._StandardRect.x;
            mTimer._TextRect.y = offsetY + 2;
        }
        else
        {
            mBkgTime._WideRect.x = mResolutionX * 0.5f - mBkgTime._WideRect.width * 0.5f;
            mBkgTime._WideRect.y = offsetY;

            mTimer._TextRect.x = mBkgTime._WideRect.x;
            mTimer._TextRect.y = offsetY + 2;
        }
        Debug.LogError("mIsStandard : " + mIsStandard);
        Debug.LogError("_WideRect :" + mBkgTime._WideRect);
        Debug.LogError("_StandardRect :" + mBkgTime._StandardRect);

    }


    /// <summary>
    /// Get References for UI objects
    /// </summary>
    private void GetReferences()
    {
        float ratio = (float)Screen.width / (float)Screen.height;

        // The aspect is recomputed so that callers other than Start, such as SetVisibility and
        // HideAll, get the current layout choice.
        mIsStandard = ratio < 1.34f ? true : false;

        // find some references
        if (mPos == null)
        {
            mPos = FindItem("Position");
            if (mPos == null)
            {
                Debug.LogError("Could not find : Position");
            }

            mLap = FindItem("Lap");
            if (mLap == null)
            {
                Debug.LogError("Could not find : Lap");
            }
            mTimer = FindItem("Timer");
            if (mTimer == null)
            {
                Debug.LogError("Could not find : Timer");
            }
            mCoin = FindItem("Coin");
            if (mCoin == null)
            {
                Debug.LogError("Could not find : Coin");
            }

            mMedals = FindItem("BkgMedals");
            if (mMedals == null)
            {
                Debug.LogError("Could not find : Medals");
            }

            mBoostMask = FindItem("AniBoosterMask");

            mBoostEmpty = FindItem("AniBoosterEmpty");

            mBoostFill = FindItem("AniBoosterFull");
            mBoostFill._IsVisible = true;
            if (mBoostFill != null)
            {
                if (mIsStandard == true)
                {
                    // Example with a fill rect at y 400 and height 100: the group y becomes 500
                    // and the fill y becomes -100 inside the group. The fill then sits entirely
                    // above the clip group, so nothing shows until SetBoost raises the group.
                    mGroupRect = mBoostFill._StandardRect;
                    mGroupRect.y += mGroupRect.height;
                    mGroupY = mGroupRect.y;
                    mBoostFill._StandardRect.x = 0f;
                    mBoostFill._StandardRect.y = -mBoostFill._StandardRect.height;
                    mBoostHeight = mBoostFill._StandardRect.height;
                    mBoostFillY = mBoostFill._StandardRect.y;
                }
                else
                {
                    Debug.LogError("Comgn here  " + name + " : " + mBoostFill._WideRect.ToString());
                    mGroupRect = mBoostFill._WideRect;
                    mGroupRect.y += mGroupRect.height;
                    mGroupY = mGroupRect.y;
                    mBoostFill._WideRect.x = 0f;
                    mBoostFill._WideRect.y = -mBoostFill._WideRect.height;
                    mBoostHeight = mBoostFill._WideRect.height;
                    mBoostFillY = mBoostFill._WideRect.y;
                }
                // The fill style is created here from the fill item's texture.
                mBoostFillStyle = new GUIStyle();
                // Both the normal and active backgrounds use the fill's first texture, so GUI.Box
                // paints that texture over the box rect.
                mBoostFillStyle.normal.background = (Texture2D)mBoostFill._Textures[0];
                mBoostFillStyle.active.background = (Texture2D)mBoostFill._Textures[0];
            }
        }
    }

    /// <summary>
    /// Copy From
    /// </summary>
    public void CopyFrom(UiGameInstanceNew fromUi)
    {
        // The array is new, but its entries are the same UiItemSimple objects as the source's, so
        // a change to an item shows in both HUDs. Of the skins, only _SkinWhite is copied.
        _Items = new UiItemSimple[fromUi._Items.Length];

        for (int i = 0; i < _Items.Length; ++i)
        {
            _Items[i] = fromUi._Items[i];
        }

        _SkinWhite = fromUi._SkinWhite;

    }

    /// <summary>
    /// Before the "0" past array "{-----0}" make the array "{-----___0}"
    /// </summary>
    public void InsertNewItem(int afterIdx)
    {
        // Example: with length 5 and afterIdx 2, the array grows to 6, old entries 3 and 4 move to
        // 4 and 5, and slot 3 becomes null. An afterIdx of -1 inserts at the front.
        System.Array.Resize<UiItemSimple>(ref _Items, _Items.Length + 1);

        int lastMinus = _Items.Length - 1;

        for (int i = lastMinus; i > afterIdx + 1; --i)
        {
            _Items[i] = _Items[i - 1];
        }

        _Items[afterIdx + 1] = null;
    }

    /// <summary>
    /// Copy From
    /// </summary>
    public void CopyFrom(UiGameInstanceNew fromUi, int dstIdx, int srcIdx)
    {
        // Copies one reference when both indices are below their array lengths; otherwise it does
        // nothing.
        if (_Items.Length > dstIdx
            && fromUi._Items.Length > srcIdx)
        {
            _Items[dstIdx] = fromUi._Items[srcIdx];
        }
    }


    void DrawBoostFill()
    {
        // The fill is drawn only while the empty-bar item is visible. BeginGroup clips to
        // mGroupRect and makes the fill rect relative to it, which is how SetBoost reveals only
        // part of the fill.
        if (mBoostEmpty._IsVisible == true)
        {
            GUI.BeginGroup(mGroupRect);
            Rect tmpRect = mIsStandard ? mBoostFill._StandardRect : mBoostFill._WideRect;

            GUI.Box(tmpRect, "", mBoostFillStyle);
            GUI.EndGroup();

        }
    }

    /// <summary>
    /// Draw the HUD.
    /// </summary>
    void OnGUI()
    {
        int num = _Items.Length;
        GUISkin tempSkin = GUI.skin;

        GUI.skin = _SkinWhite;

        // In the editor, the matrix is rebuilt every frame so that resizing the Game view rescales
        // the HUD.
        if (Application.isEditor)
        {
            mMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / mResolutionX, Screen.height / mResolutionY, 1.0f));
        }

        GUI.matrix = mMatrix;

        // Without a mask item, the fill is drawn first, underneath every item. With a mask, it is
        // drawn straight after the mask inside the loop below.
        if (mBoostMask == null)
        {
            DrawBoostFill();
        }

        // loop through all ui items
        GUI.depth = _Priority;
        GUI.skin = _SkinWhite;

        for (int i = 0; i < num; i++)
        {

            // The skin is chosen per item: red for the lap-completed text and white for everything
            // else.
            if (i == mTxtLapCompletedIdx)
            {
                GUI.skin = _SkinRed;
            }
            else
            {
                GUI.skin = _SkinWhite;
            }

            if (_Items[i] != null
                && _Items[i]._IsVisible == true)
            {

                // The fill is drawn only through DrawBoostFill's clip group, never as a plain
                // item.
                if (_Items[i] == mBoostFill)
                {
                    continue;
                }

                Texture texture = null;

                if (_Items[i]._IsAnim2D == false)
                {
                    // A texture index past the array end draws no texture, but the label is still
                    // drawn.
                    if (_Items[i].mTexIndex < _Items[i]._Textures.Length)
                    {
                        texture = _Items[i]._Textures[_Items[i].mTexIndex];
                    }

                    if (texture != null)
                    {
                        GUI.DrawTexture(mIsStandard ? _Items[i]._StandardRect : _Items[i]._WideRect, texture);
                    }

                    GUI.Label(_Items[i]._TextRect, _Items[i]._Text, "label");
                }
                else
                {
                    UiItemSimpleAnim2D anim = _Items[i]._Anim2D;

                    // The texture source depends on the animation state. A fade uses the item's
                    // own texture at mTexIndex, a playing animation uses its current frame, and an
                    // idle one falls back to the item's texture.
                    if (anim.mFade == true)
                    {
                        if (_Items[i].mTexIndex < _Items[i]._Textures.Length)
                        {
                            texture = _Items[i]._Textures[_Items[i].mTexIndex];
                        }
                    }
                    else if (anim.mIsAnimPlay == true)
                    {
                        if (anim.mAnimIndex >= 0 && anim._Textures.Length > anim.mAnimIndex)
                        {
                            texture = anim._Textures[anim.mAnimIndex];
                        }
                    }
                    else if (_Items[i].mTexIndex < _Items[i]._Textures.Length)
                    {
                        texture = _Items[i]._Textures[_Items[i].mTexIndex];
                    }
                    Color tempColor = GUI.color;
                    // The texture is picked before UpdateFrame advances the animation, while
                    // mIsDraw is read after it.
                    anim.UpdateFrame();

                    if (anim.mIsDraw)
                    {
                        if (texture != null)
                        {
                            GUI.DrawTexture(mIsStandard ? _Items[i]._StandardRect : _Items[i]._WideRect, texture);
                        }
                        GUI.Label(_Items[i]._TextRect, _Items[i]._Text, "label");

                        if (anim.mFade == true)
                        {
                            // For fading items only, this restores the GUI.color that was captured
                            // before UpdateFrame.
                            GUI.color = tempColor;
                        }
                    }
                }
                if (_Items[i] == mBoostMask)
                {
                    DrawBoostFill();
                }
            }
        }

        // Restores the skin that was active before this OnGUI pass.
        GUI.skin = tempSkin;
    }

    /// <summary>
    /// Shows the hide Object of HUD
    /// </summary>
    public void SetVisibility(bool lap, bool position, bool time, bool coin, bool boost)
    {
        // Makes sure the references are filled before any visibility is changed.
        GetReferences();

         if (mLap != null)
         {
             mLap._IsVisible = lap;
             // The lap and time backgrounds are looked up by name on each call and follow the
             // visibility of their text.
             UiItemSimple lapBkg = FindItem("BkgLap");
             lapBkg._IsVisible = lap;
         }

         if (mPos != null)
         {
             mPos._IsVisible = position;
         }

         if (mTimer != null)
         {
             mTimer._IsVisible = time;
             UiItemSimple timeBkg = FindItem("BkgTime");
             timeBkg._IsVisible = time;
         }

         if (mCoin != null)
         {
             mCoin._IsVisible = coin;
             if (mCoin._IsVisible)
             {
                 // When the coin counter is shown, its icon switches to the texture that matches
                 // the level's collectible name.
                 CurrentCollectible(GameManager.pLevelManager.pCollectingObjectsName);
             }
         }

        
        // Time attack shows the flag item and hides the lap text and its background, overriding
        // the lap argument.
        if (GameManager.pGameMode == GameModes.TIMEATTACK)
        {
            _Items[mFlagID]._IsVisible = true;
            mLap._IsVisible = false;
            UiItemSimple lapBkg = FindItem("BkgLap");
            lapBkg._IsVisible = false;
        }

         if (mMedals != null)
         {
             // Medals show only in time attack and collection race, whatever the arguments say.
             mMedals._IsVisible = (GameManager.pGameMode == GameModes.TIMEATTACK ||
                GameManager.pGameMode == GameModes.COLLECTION_RACE);

         }

         if (mBoostEmpty != null)
         {
             mBoostEmpty._IsVisible = boost;
             // The mask follows the empty bar, so in OnGUI the fill is still drawn right after the
             // mask.
             if (mBoostMask != null)
                 mBoostMask._IsVisible = boost;
         }
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    public void SetText(string text, bool visibility)
    {
        if (mLapCompletedTxt != null)
        {
            mLapCompletedTxt._Text = text;
            mLapCompletedTxt._IsVisible = visibility;
        }
    }

    /// <summary>
    /// Sets the text player eliminated.
    /// </summary>
    public void SetTextPlayerEliminated(string text, bool visibility)
    {
        if (mPlayerEliminatedTxt != null)
        {
            mPlayerEliminatedTxt._Text = text;
            mPlayerEliminatedTxt._IsVisible = visibility;
        }
    }

    public void SetTime(string time)
    {
        if (mTimer != null)
        {
            mTimer._Text = time;
        }
    }

    public void SetLap(string lap)
    {
        if (mLap != null)
        {
            // Example: "2/3" is shown as "LAP 2/3".
            mLap._Text = "LAP " + lap;// in-game text
        }
    }

    public void SetPosition(int pos)
    {
        if (mPos != null)
        {
            // Race position is 1-based and the texture index is 0-based. Position 1 selects
            // texture 0, and values below 1 clamp to 0. There is no upper clamp; OnGUI draws no
            // texture when the index is out of range.
            mPos.mTexIndex = pos - 1;
            if (mPos.mTexIndex < 0)
            {
                mPos.mTexIndex = 0;
            }
        }
    }

    public void SetCoins(string coins)
    {
        if (mCoin != null)
        {
            mCoin._Text = "X " + coins;// in-game text
        }
    }

    /// <summary>
    /// This overload sets the item's text instead of its texture index.
    /// </summary>
    public void SetPosition(string pos)
    {
        if (mPos != null)
        {
            mPos._Text = pos;
        }
    }

    public void HideAll()
    {
        GetReferences();

        if (mLap != null)
        {
            mLap._IsVisible = false;
            UiItemSimple lapBkg = FindItem("BkgLap");
            lapBkg._IsVisible = false;
        }

        if (mPos != null)
        {
            mPos._IsVisible = false;
        }

        if (mTimer != null)
        {
            mTimer._IsVisible = false;
            UiItemSimple timeBkg = FindItem("BkgTime");
            timeBkg._IsVisible = false;
        }

        if (mCoin != null)
        {
            mCoin._IsVisible = false;
        }

        // Stops all coroutines started on this component.
        StopAllCoroutines();

        // Hides all nine splash items, then more items by fixed array position (10, and 9 through
        // 22). This relies on the inspector order of _Items.
        for (int i = mTomatoStartIndex; i <= mTomatoStopIndex; i++)
        {
            _Items[i]._IsVisible = false;
        }

        _Items[10]._IsVisible = false;

        mBoostFill._IsVisible = false;
        mBoostEmpty._IsVisible = false;
        if (mBoostMask != null)
            mBoostMask._IsVisible = false;
        // A boost of 0 out of 10 moves the group back to its resting y, so the bar is empty when
        // it is shown again.
        SetBoost(0.0f, 10.0f);

        _Items[mK9MissileIconIndex]._IsVisible = false;

        if (mNextPowerupItem != null)
        {
            mNextPowerupItem._IsVisible = false;
        }
        if (mCurrentPowerupItem != null)
        {
            mCurrentPowerupItem._IsVisible = false;
        }

        if (mPowerupScorll != null)
        {
            mPowerupScorll._IsVisible = false;
        }
        for (int idx = 9; idx <= 22; ++idx)
        {
            _Items[idx]._IsVisible = false;
        }

        ShowK9MissileIcon(false);
        ShowRandomPowerupAnim(false, false);

        if (mLapCompletedTxt != null)
        {
            mLapCompletedTxt._IsVisible = false;
            mLapCompletedTxt._Anim2D.StopFlicker();
        }

        if (mMedals != null)
        {
            mMedals._IsVisible = false;
        }

        if (mFlagID >= 0)
        {
            _Items[mFlagID]._IsVisible = false;
        }

        // Stops the hurry-up item's flicker; StopFlicker does nothing for an index of -1.
        StopFlicker(mHurryUpID);
    }

    public void ShowTomatoSplash(Camera camera, float fadeoutStartDelay)
    {
        float cameraYOffset = camera.rect.y;

        // A viewport at y 0 draws the splash at virtual y 300, which is half of 600. Any other
        // viewport y draws it at the top, y 0. GUI y grows downward, so a viewport at the bottom
        // of the screen gets the lower half.
        if (cameraYOffset == 0f)
        {
            cameraYOffset = 0.5f;
        }
        else
        {
            cameraYOffset = 0f;
        }

        // The middle splash item is start plus 8/2, the fifth of the nine.
        int mainIndex = mTomatoStartIndex + (mTomatoStopIndex - mTomatoStartIndex) / 2;
        List<int> randomSequence = RandomSequence.Range(mTomatoStartIndex, mTomatoStopIndex + 1);
        int count = 0;

        // Up to four items other than the middle one are restored from the cached rects, jittered
        // by up to 25 units on each axis, and faded out. The loop ends when a fifth such item
        // comes up. Every item visited before that point is made visible.
        foreach (int itemIdx in randomSequence)
        {
            if (itemIdx != mainIndex)
            {
                if (count >= 4)
                {
                    break;
                }
                ++count;

                _Items[itemIdx]._StandardRect = mStandardRect[itemIdx - mTomatoStartIndex];
                _Items[itemIdx]._WideRect = mWideRect[itemIdx - mTomatoStartIndex];

                float randomLowRange= -25;
                float randomHighRange = 25;
                 
                _Items[itemIdx]._StandardRect.x += Random.Range(randomLowRange, randomHighRange);
                _Items[itemIdx]._StandardRect.y += Random.Range(randomLowRange, randomHighRange);

                _Items[itemIdx]._WideRect.x += Random.Range(randomLowRange, randomHighRange);
                _Items[itemIdx]._WideRect.y += Random.Range(randomLowRange, randomHighRange);

                // Integer Random.Range excludes its upper bound, so the duration is 2 to 4 and the
                // wait is 3 to 5.
                Fade(itemIdx, FadeEffect.FADE_OUT, Random.Range(2, 5), Random.Range(3, 6));
            }

            _Items[itemIdx]._IsVisible = true;
        }

        int size = 300;
        // Centres the 300-unit splash in the camera's viewport. For example, xMin 0.5 and width
        // 0.5 give 400 + 200 - 150 = 450.
        _Items[mainIndex]._StandardRect.x = 800f * camera.rect.xMin + 800f * camera.rect.width / 2f - size / 2;
        _Items[mainIndex]._StandardRect.y = 600f * cameraYOffset;

        _Items[mainIndex]._WideRect.x = 800f * camera.rect.xMin + 800f * camera.rect.width / 2f - size / 2;
        _Items[mainIndex]._WideRect.y = 600f * cameraYOffset;

        _Items[mainIndex]._StandardRect.width = size;
        _Items[mainIndex]._StandardRect.height = size;

        _Items[mainIndex]._WideRect.width = size;
        _Items[mainIndex]._WideRect.height = size;

        // The fade duration is 1 or 2, and the fade starts after the caller's delay.
        Fade(mainIndex, FadeEffect.FADE_OUT, Random.Range(1, 3), fadeoutStartDelay);
        _Items[mainIndex]._IsVisible = true;
    }

    public void ShowK9MissileIcon(bool visible)
    {
        _Items[mK9MissileIconIndex]._IsVisible = visible;
    }

    public void ShowK9MissileIconPos(float x, float y)
    {
        // Anchors the icon's bottom centre at (x, y). For example, an icon 64 wide and 32 high
        // placed at (400, 300) gets x 368 and y 268.
        _Items[mK9MissileIconIndex]._StandardRect.x = x - _Items[mK9MissileIconIndex]._StandardRect.width / 2f;
        _Items[mK9MissileIconIndex]._StandardRect.y = y - _Items[mK9MissileIconIndex]._StandardRect.height;

        _Items[mK9MissileIconIndex]._WideRect.x = x - _Items[mK9MissileIconIndex]._WideRect.width / 2f;
        _Items[mK9MissileIconIndex]._WideRect.y = y - _Items[mK9MissileIconIndex]._WideRect.height;
    }

    /// <summary>
    /// set the boost size
    /// </summary>
    /// <param name="boost">Boost.</param>

    public void SetBoost(float boost, float maxBoost)
    {
        if (mBoostFill != null)
        {
            // Example with height 100: a boost of 5 out of 10 gives 50. The group moves from 500
            // to 450 and the fill from -100 to -50, so the group clips the screen to 450–500 and
            // shows the lower half of the fill texture. A boost of 10 shows all of it, and 0 shows
            // none.
            float tempHeight = (boost * mBoostHeight) / maxBoost;
            float GroupY = mGroupY - tempHeight;

            // A boost above maxBoost leaves the bar unchanged.
            if (tempHeight > mBoostHeight)
            {
                return;
            }

            mGroupRect.y = GroupY;

            tempHeight = (boost * mBoostHeight) / maxBoost;
            float tempY = mBoostFillY + tempHeight;

            if (mIsStandard == true)
            {
                mBoostFill._StandardRect.x = 0f;
                mBoostFill._StandardRect.y = tempY;
            }
            else
            {
                mBoostFill._WideRect.x = 0f;
                mBoostFill._WideRect.y = tempY;
            }
        }
    }

    /// <summary>
    /// Shows the random powerup animation.
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void ShowRandomPowerupAnim(bool enable, bool inNextPowerup)
    {
        if (mPowerupScorll == null)
        {
            return;
        }

        // The scroll animation is placed over the current slot, or over the next slot when
        // inNextPowerup is set.
        mPowerupScorll._WideRect = mCurrentPowerupItem._WideRect;
        mPowerupScorll._StandardRect = mCurrentPowerupItem._StandardRect;

        if (inNextPowerup)
        {
            mPowerupScorll._WideRect = mNextPowerupItem._WideRect;
            mPowerupScorll._StandardRect = mNextPowerupItem._StandardRect;
        }
        if (mPowerUpWindow != null)
        {
            mPowerUpWindow._IsVisible = enable;
        }

        mPowerupScorll._IsVisible = enable;
        // Animation mode follows enable, and Play is called even when disabling.
        mPowerupScorll._IsAnim2D = enable;
        mPowerupScorll._Anim2D.Play();
    }

    public bool IsRandomPowerupVisible()
    {
        return (mPowerupScorll != null) && (mPowerupScorll._IsVisible);
    }

    /// <summary>
    /// Shows the eliminated message.
    /// </summary>
    public void ShowEliminatedMessage(bool enable)
    {
        if (_Items.Length > mEliminiatedTextID)
        {
            _Items[mEliminiatedTextID]._IsVisible = enable;
        }
    }

    /// <summary>
    /// Find item index.
    /// </summary>
    public int FindItemIndex(UiItemSimple inItem)
    {
        // Array.IndexOf returns -1 when the item is absent. For a null argument it returns the
        // index of the first null slot, or -1 if there is none.
        return System.Array.IndexOf(_Items, inItem);
    }


    public void ShowChallengeFailedMessage(bool enable)
    {
        if (_Items.Length > mChallengeFailedID)
        {
            _Items[mChallengeFailedID]._IsVisible = enable;
        }
    }

    public void ShowFinishedMessage(bool enable)
    {
        if (_Items.Length > mFinishedID)
        {
            _Items[mFinishedID]._IsVisible = enable;
        }
    }

    private void CurrentCollectible(string collectibleName)
    {
        if (mCoin != null)
        {
            // Picks the first texture whose name contains the collectible name. With no match,
            // mTexIndex keeps its previous value and an error is logged.
            for (int idx = 0; idx < mCoin._Textures.Length; ++idx)
            {
                if (mCoin._Textures[idx] != null
                    && collectibleName != null
                    && mCoin._Textures[idx].name.Contains(collectibleName))
                {
                    mCoin.mTexIndex = idx;
                    return;
                }
            }
            Debug.LogError(collectibleName + " does not match any of the texture names. Using Default index");
        }
    }


    public void SetCheckPost(string post)
    {
        // Checks both bounds and null before writing the flag's text.
        if (mFlagID >= 0 && mFlagID < _Items.Length && _Items[mFlagID] != null)
        {
            _Items[mFlagID]._Text = post;
        }
    }

    public void UpdateMedal(Medal medal, int count)
    {
        // Counts of zero or less and NONE medals leave the display unchanged; the medal enum value
        // is used directly as the texture index.
        if (count > 0 && medal != Medal.NONE && mMedals != null)
        {
            mMedals.mTexIndex = (int)medal;
            mMedals._Text = count + " for ";
        }
    }

    public void StopFlicker(int id)
    {
        // With the bounds check, an id of -1 from a failed lookup does nothing.
        if (id >= 0 && id < _Items.Length)
        {
            _Items[id]._Anim2D.StopFlicker();
        }
    }

    void OnEable()
    {
        // Centres the timer background again through TimerPosition.
        TimerPosition();
    }

}
