/*
 * Base for menus whose buttons scroll sideways under Wii Remote, Classic Controller or keyboard
 * control. Subclasses fill mButtons in OnEnable and call base.OnEnable, which starts voice-over
 * one frame later. Each Update passes a chain of gates (sliding, controller wait error, input
 * delay, pause-menu controller error, same-frame click, Wii error). It then turns A into a click
 * on the focused button, B into a click on BtnBack, and directions into ScrollToNext. ScrollToNext
 * animates the row, updates mItemIndex, re-sorts mItems and moves the highlight and tooltip
 * voice-over through ItemEnterExit.
 */
using UnityEngine;
using System.Collections;

public class UiScrollButtons : UiInterface
{
    /// <summary>
    /// Filled by subclasses in OnEnable before they call base.OnEnable; mItemIndex is the
    /// zero-based index of the focused button.
    /// </summary>
    protected UiItem[] mButtons;
    /// <summary>
    /// Set when scrolling right-to-left so that Update re-sorts once the move finishes.
    /// </summary>
    protected bool mIsAnimating;
    protected int mItemIndex;
    protected UiItem mNoteClassic;
    protected UiItem mNoteRemote;
    private UiItem mBtnBack;

    public override void Awake()
    {
        base.Awake();
        // Runs after base.Awake and before OnEnable, so the sound settings exist before the first
        // voice-over.
        CreateDefaultSoundInfo();
    }

    public override void Start()
    {
        base.Start();
        // Reset only in Start, so focus keeps its last index when the screen is disabled and
        // re-enabled.
        mItemIndex = 0;
        mBtnBack = FindItem("BtnBack");
    }

    private void CreateDefaultSoundInfo()
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._Pool = "VO_Pool";
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._Volume = 1.0f;
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._Pitch = 1.0f;
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._MaxVolume = 1.0f;
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._FollowListener = true;
            mItems[i].mItemInfo._ToolTip._SnSound._Settings._ReleaseOnStop = true;
        }
    }

    public override void ProcessClicked(UiItem item)
    {
        // Clicks are ignored while the screen slides; after a click, the item loses its highlight.
        if (pSlideTimer != 0)
            return;
        item.ProcessClicked();
        item.SetState(UiItemState.HIGHLIGHT, false);
    }

    public override void Update()
    {
        if (WiiCursorManager.pShowCursor && !UiGenericDB.pInstance.enabled)
        {
            WiiCursorManager.pShowCursor = false;
        }
        base.Update();
        if (IsSliding())
            return;

        if (WiiInputControl.pIsWaitError && WiiInputControl.pNbControllers == 1)
            return;


        if(!DelayInput.HasTimeElapsed())
            return;

        if (UiPauseMenu.pIsControllerError)
        {
            if (this != UiGenericDB.pInstance)
            {
                return;
            }
        }

        // mIsAnimating stays set, so this re-sort repeats each frame until a left-to-right scroll
        // clears it.
        if (mIsAnimating && mButtons[0].pPosTimer == 0)
        {
            mItems.Sort(mItemComparer);
        }

        // Restores the focused button's highlight if a hover exit removed it.
        if (mButtons[mItemIndex].GetState() != UiItemState.HIGHLIGHT)
        {
            ProcessHoverEnter(mButtons[mItemIndex]);
        }

        if (mClickProcessedFrame == Time.frameCount)
            return;

        if (!Application.isEditor)
        {
            if (WiiManager.pIsError)
                return;
        }
        // A clicks the focused button unless the pointer is over the back button; B clicks back
        // and marks the frame's input as used.
        if ((GetMouseOverItem() != mBtnBack) &&
            WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.WiiButtonTwo, WiiButton.WiiButtonA, KeyCode.A) &&
            _Visible && mButtons[mItemIndex].GetState() == UiItemState.HIGHLIGHT)
        {
                ProcessClicked(mButtons[mItemIndex]);
        }
        else if (!UiGenericDB.pInstance.enabled &&
            WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicB, WiiButton.WiiButtonOne, WiiButton.WiiButtonB, KeyCode.B) &&
            _Visible)
        {
            if (!UiGenericDB.pInstance.enabled)
            {
                ProcessClicked(mBtnBack);
                UiInterface.MarkInputProcessed();
            }
        }

        if (!UiGenericDB.pInstance.enabled)
        {
            // Right, down or the stick past 0.75 scrolls right-to-left; left, up or the stick past
            // -0.75 scrolls the other way. Neither works while the first button is scaling, and
            // right wins if both fire.
            bool movedRight = ((WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicRight, WiiButton.WiiButtonRight, KeyCode.E) ||
                WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicDown, WiiButton.WiiButtonDown, KeyCode.S) ||
                WiiInputControl.WiiControlStickMovement(0, 0.75f, true))
                ) && mButtons[0].pScaleTimer == 0;

            bool movedLeft = ((WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicLeft, WiiButton.WiiButtonLeft, KeyCode.Q) ||
                WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicUp, WiiButton.WiiButtonUp, KeyCode.W) ||
                WiiInputControl.WiiControlStickMovement(0, -0.75f, true))
                ) && mButtons[0].pScaleTimer == 0;

            if (movedRight)
            {
                ScrollToNext(ItemMoveDirection.RIGHT_TO_LEFT);
            }
            else if (movedLeft)
            {
                ScrollToNext(ItemMoveDirection.LEFT_TO_RIGHT);
            }
        }
    }

    /// <summary>
    /// Used by inheriting classes to modified scrolling items; overriding
    /// 
    /// </summary>
    /// <param name="inDirection"></param>
    protected virtual void ScrollToNext(ItemMoveDirection inDirection)
    {
        // The old index is kept so that ItemEnterExit can send it a hover exit after
        // AnimateItemsLR moves mItemIndex by reference.
        int lastIndex = mItemIndex;
        mIsAnimating = (inDirection == ItemMoveDirection.RIGHT_TO_LEFT);
        UtUtilities.AnimateItemsLR(inDirection, mButtons, 0.5f, 0.5f, ref mItemIndex);
        // Left-to-right sorts at once; right-to-left leaves the sort to Update via mIsAnimating.
        if (inDirection == ItemMoveDirection.LEFT_TO_RIGHT)
        {
            mItems.Sort(mItemComparer);
        }
        ItemEnterExit(lastIndex);
        if (inDirection == ItemMoveDirection.LEFT_TO_RIGHT)
        {
            UiMainMenu.PlayMenuRotateSound(true);
        }
        else
        {
            UiMainMenu.PlayMenuRotateSound(false);
        }
    }

    public virtual void OnEnable()
    {
        UiItem headerItem = FindItem("BkgHeader");
        if (headerItem != null)
        {
            StartCoroutine(StartBGVO(headerItem));
        }
        else
        {
            StartCoroutine(StartDelayVO());
        }
        WiiCursorManager.pShowCursor = false;
    }

    IEnumerator StartBGVO(UiItem inItem)
    {
        // Waiting one frame lets the subclass and other screens finish enabling before voice-over
        // starts.
        yield return 0;
        StopToolTipVO();
        SnChannel.StopPool("VO_Pool");
        if (WiiManager.pInstance != null && WiiManager.pIsError == false)
        {
            OnToolTipSoundPlay(inItem);
        }

    }

    IEnumerator StartDelayVO()
    {
        yield return 0;
        ItemEnterExit(-1);
    }

    void ItemEnterExit(int idx)
    {
        base.StopToolTipVO();
        ProcessHoverEnter(mButtons[mItemIndex]);
        // An idx of -1 means there is no previous item to exit, as in StartDelayVO.
        if (idx != -1)
        {
            ProcessHoverExit(mButtons[idx]);
        }
        if (WiiManager.pInstance != null && WiiManager.pIsError == false)
        {
            OnToolTipSoundPlay(mButtons[mItemIndex]);
        }
        mToolTipSndTimer = -1;
    }

    /// <summary>
    /// The empty override makes unqualified StopToolTipVO calls, as in StartBGVO, do nothing;
    /// ItemEnterExit and OnDisable call base.StopToolTipVO directly.
    /// </summary>
    public override void StopToolTipVO()
    {
    }

	/// <summary>
    /// Checks the type of the controller.
    /// </summary>
    public void CheckControllerType()
    {
		// Does nothing until a subclass has found both hint items.
		if(mNoteRemote == null || mNoteClassic == null)
		{
			return;
		}
		
        int controllerNo = mActiveControllNum;

        // An index outside the current controller count falls back to controller 0: with
        // pNbControllers at 1, controller 2 reads entry 0.
        if (controllerNo < 0 || controllerNo >= WiiInputControl.pNbControllers)
            controllerNo = 0;

        if (WiiInputControl.mInputDevTypeInfo[controllerNo].pValue == (int)InputDevType.Classic)
        {
            mNoteRemote.SetVisibility(false);
            mNoteClassic.SetVisibility(true);
        }
        else
        {
            mNoteRemote.SetVisibility(true);
            mNoteClassic.SetVisibility(false);
        }
    }


    public virtual void OnDisable()
    {
        base.StopToolTipVO();
        // Every button gets a hover exit so that none stays highlighted when the screen returns.
        foreach (UiItem anItem in mItems)
        {
            if (anItem.GetType() == UiItemType.BUTTON)
            {
                ProcessHoverExit(anItem);
            }
        }
    }


}
