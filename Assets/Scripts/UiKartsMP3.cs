/*
 * Drives one player's panel on the multiplayer kart-select screen, the panel bound to controller
 * index 2. Each frame, Update first drops out on error, input-delay, wait or missing-device
 * states. It then turns editor keys or remote buttons into left, right, ready and cancel actions,
 * with left and right forwarded to the shared UiKartsMP instance. Last, it reads this player's
 * selected kart index back from UiKartsMP and resizes four stat bars using UiMainMenu's KartInfo
 * table. The bar objects must be found by GetReferences before any bar is shown or resized.
 */
using UnityEngine;

/// <summary>
/// Handles the UI for the KartSelect Screen
/// </summary>
public class UiKartsMP3 : UiInterface
{
	/// <summary>
	/// Set by ButtonA and cleared by ButtonB or on enable; while true, left and right presses from
	/// remotes and the arrow items no longer change the kart.
	/// </summary>
	public bool mKartReady = false;
	private UiItem mKartReadyText;
	
	private GameObject mBkgObj;
	private Transform mAccelerationBarObj;//acceleration
	private Transform mWeightBarObj;//weight
	private Transform mControlBarObj;//Control
	private Transform mSpeedBarObj;//Speed
	
	/// <summary>
	/// Taken from the acceleration bar only, so all four bars share this one full-width scale.
	/// </summary>
	private Vector3 mInitialScale = Vector3.zero;
	/// <summary>
	/// World x of the acceleration bar's right edge at setup; every bar is shifted back to this x
	/// after rescaling.
	/// </summary>
	private float mInitialMaxX;
	
	private int mCurrentKart;
	
	/// <summary>
	/// Index into WiiInputControl.pRemote and the UiKartsMP per-player arrays, and the player
	/// passed to ButtonLeft and ButtonRight. A value saved in the Unity inspector replaces this
	/// initializer.
	/// </summary>
	public int _ControllerNumber = 2;
		
	public UiKartsMP3(){}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	void GetReferences () {
		// Guarded on the acceleration bar, so the scene lookups run once; both named objects must
		// exist, or the .transform access fails.
		if (mAccelerationBarObj == null) {
			mBkgObj = GameObject.Find("KartSelectionBkgMP3");
			Transform kartSelectionBarsObj = GameObject.Find("PfKartSelectionFillerBarsMP3").transform;
			
			mAccelerationBarObj = kartSelectionBarsObj.Find("PfAccelerationBarFiller");
			mSpeedBarObj = kartSelectionBarsObj.Find("PfSpeedBarFiller");
			mControlBarObj = kartSelectionBarsObj.Find("PfControlBarFiller");
			mWeightBarObj = kartSelectionBarsObj.Find("PfWeightBarFiller");
			
			mInitialScale = mAccelerationBarObj.localScale;
			mInitialMaxX = mAccelerationBarObj.renderer.bounds.max.x;
		}
	}
	
	public override void Start()
	{
		// Run parent start code
		base.Start();
		
		GetReferences();
		
		// The default player controller
		pActiveController = 2;
		
		// pActiveController is hard-coded here apart from _ControllerNumber, so changing one does
		// not change the other.
		mMultiMouse = false;
	}

	void OnDisable () {
		DisableFillerBars();
	}

	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so mItems must already be filled, and
	/// the bars are fetched inside SetFillerBarsRenderState.
	/// </summary>
	void OnEnable ()
	{
		mItems[0].SetVisibility( false );
		mItems[1].SetVisibility( false );
		
		if(mKartReadyText == null)
		{
			mKartReadyText = FindItem("AniReady");
		}
			
		// Every enable clears the ready state, so a player returning to this screen has to confirm
		// again.
		SetButtonsState();
		
		mKartReadyText.SetVisibility(false);
		
		EnableFillerBars();
	}
	
	void  EnableFillerBars()
	{
		SetFillerBarsRenderState(true);
	}
	
	void  DisableFillerBars()
	{
		SetFillerBarsRenderState(false);
	}
	
	void  SetFillerBarsRenderState (bool flag)
	{
		// Covers OnEnable running before Start has called GetReferences.
		if (mAccelerationBarObj == null) {
			GetReferences();
		}
		mBkgObj.renderer.enabled = flag;
		mAccelerationBarObj.renderer.enabled = flag;
		mSpeedBarObj.renderer.enabled = flag;
		mControlBarObj.renderer.enabled = flag;
		mWeightBarObj.renderer.enabled = flag;
	}
	
	public override void Update()
	{
		// Update teh controller input
		CheckControllerError();
		
		// If we are error, then don't do anything
		if(mIsError)		return;

		// Do not accept button presses.
		if(DelayInput.HasTimeElapsed() == false)
		   return;
		
		// If a button is click and was not handled then it cannot be handled now.
		if(mClickProcessedFrame == Time.frameCount)
			return;
		
		if(WiiInputControl.pIsWaitError == true )
			return;
		
		if(UiGenericDB.pInstance.enabled || mIsError)		return;
		
		int myPlayerIndex = _ControllerNumber;
		
		//keyboard hack
		if(!Application.isEditor)
		{
			// Outside the editor, an absent or still-initialising remote ends the frame before the
			// bars are refreshed.
			if( WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.NoDevice ||
		  		WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.UnInitialize ||
		   		WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.WaitForInitialization )
		        return;
		}
		
		// base.Update runs only if this stays true, so a frame in which this method acted on a
		// press skips the base handling.
		bool isUpdateInput = true;
		
		if(Application.isEditor)
		{
			if (Input.GetKeyDown (KeyCode.H))
			{
				isUpdateInput = false;
				LeftButton();
			}
			else if (Input.GetKeyDown (KeyCode.J))
			{
				isUpdateInput = false;
				RightButton();
			}
		}
		
		// Remote buttons are read only while the pointer is over no item.
		if(GetMouseOverItem() == null)
		{
			switch( WiiInputControl.pRemote[myPlayerIndex].deviceType )
			{
			case WiiDevType.Classic:
				
				WiiClassic classic = WiiInputControl.pRemote[myPlayerIndex].classic;
				
				if(classic.GetButtonDown(WiiButton.ClassicLeft))
				{
					// While ready, the press is ignored and isUpdateInput stays true, so
					// base.Update still runs this frame.
					if(!mKartReady)
					{
						LeftButton();
						isUpdateInput = false;
					}
				}
				else if(classic.GetButtonDown(WiiButton.ClassicRight))
				{
					if(!mKartReady)
					{
						isUpdateInput = false;
						RightButton();
					}
				}
				else if(classic.GetButtonDown(WiiButton.ClassicA))
				{
					 isUpdateInput = false;
					ButtonA();
				}
				else if(classic.GetButtonDown(WiiButton.ClassicB))
				{
					isUpdateInput = false;
					ButtonB();
				} 
				break;
				
			// Any device type other than Classic, including uninitialised ones in the editor, is
			// read as a WiiMote.
			case WiiDevType.WiiMote:
			default:
				
				if(WiiInputControl.pRemote[myPlayerIndex].GetButtonDown(WiiButton.Button_Left))
				{
					if(!mKartReady)
					{
						LeftButton();
						isUpdateInput = false;
					}
				}
				else if(WiiInputControl.pRemote[myPlayerIndex].GetButtonDown(WiiButton.Button_Right))
				{
					if(!mKartReady)
					{
						isUpdateInput = false;
						RightButton();
					}
				}
				else if(WiiInputControl.pRemote[myPlayerIndex].GetButtonDown(WiiButton.Button_A))
				{
					isUpdateInput = false;
					ButtonA();
				}
				else if(WiiInputControl.pRemote[myPlayerIndex].GetButtonDown(WiiButton.Button_B))
				{
					isUpdateInput = false;
					ButtonB();
				}
				break;
			}
		}
		
		if(isUpdateInput)
		{
			base.Update();
		}
		
		// The bars follow the index UiKartsMP stores for this player, not a local count of
		// presses.
		mCurrentKart = UiKartsMP.mInstance.pSelectedKartIdx[_ControllerNumber] ;
		
		AdjustKartParamBars();
	}
	
	void AdjustKartParamBars()
	{
		Vector3 tScale;
		KartInfo mKartInfo = UiMainMenu.pInstance.pKartInfo;
		
		// An index past the end is clamped to the last kart. No kart yet (-1) leaves the bars as
		// they are.
		int tmp = mCurrentKart;
		// An empty _KartData makes tmp -1, so the check below returns.
		int max = mKartInfo._KartData.Length;
		if(tmp >= max)
			tmp = max - 1;
		
		if(tmp < 0 || tmp >= mKartInfo._KartData.Length)
			return;
		
		//Accleration
		tScale = mInitialScale;
		// Stats act as percentages of full width: with an initial x scale of 2 and _Acceleration
		// 75, x becomes 2 * 75 * 0.01 = 1.5.
		tScale.x *= mKartInfo._KartData[tmp]._Acceleration * 0.01f;
		ScaleAndLeftAlignBar( mAccelerationBarObj, tScale );
		
		//Speed
		tScale = mInitialScale;
		tScale.x *= mKartInfo._KartData[tmp]._Speed *0.01f;
		ScaleAndLeftAlignBar( mSpeedBarObj, tScale );
		
		//Weight
		tScale = mInitialScale;
		tScale.x *= mKartInfo._KartData[tmp]._Weight * 0.01f;
		ScaleAndLeftAlignBar( mWeightBarObj, tScale );
		
		//Control
		tScale = mInitialScale;
		tScale.x *= mKartInfo._KartData[tmp]._Handling * 0.01f;
		ScaleAndLeftAlignBar( mControlBarObj, tScale );
	}
	
	/// <summary>
	/// Changing localScale moves the renderer's right edge; the shift puts it back. If mInitialMaxX
	/// is 5 and the new max.x is 4.2, mdif is 0.8 and the bar moves 0.8 right. Because bounds are
	/// re-read after scaling, a repeat call with the same scale gives mdif 0.
	/// </summary>
	void ScaleAndLeftAlignBar(Transform t, Vector3 scale)
	{
		t.localScale = scale;
	
		float mdif = mInitialMaxX - t.renderer.bounds.max.x;
		t.position += Vector3.right * mdif;
	}
	
	public override void ProcessClicked( UiItem item )
	{
		// Allow base clicking event code.
		if(mIsError)		return;
		if(UiGenericDB.pInstance.enabled || mIsError)		return;
		
		base.ProcessClicked( item );
		
		// Only the two P3 arrow names act here, and only while not ready; any other item gets just
		// the base handling.
		string mItemName = item.GetName();
		
		if(mItemName == "BtnP3Left")
		{
			if(!mKartReady)
			{
				UiKartsMP.mInstance.ButtonLeft( _ControllerNumber );	
			}
		} 
		else if(mItemName == "BtnP3Right")
		{
			if(!mKartReady)
			{
				UiKartsMP.mInstance.ButtonRight( _ControllerNumber );	
			}
		}
	}
		
	public void LeftButton()
	{
		UiKartsMP.mInstance.ButtonLeft( _ControllerNumber );	
	}
	
	public void RightButton()
	{
		UiKartsMP.mInstance.ButtonRight( _ControllerNumber );	
	}
	
	void ButtonA()
	{	
		// Confirming is refused while this controller's character is locked; a player who is
		// already ready sees no change.
		if( UiKartsMP.mInstance.mCharaterLocked[_ControllerNumber])
			return;
		
		if(mKartReady)
			return;
		
		mKartReady = true;
		
		mKartReadyText.SetVisibility(true);
		
		//Disable the buttons
		
		mItems[ 0 ].SetDisabled( true ) ;
		mItems[ 1 ].SetDisabled( true ) ;
	}
	
	public void ButtonB()
	{
		// Prevent the from going back.
		if(UiKartsMP.mInstance.mAllPlayersReady)
			return;
		
		// Refused only once UiKartsMP reports all players ready; otherwise B also works when not
		// ready, reapplying the same unready state.
		mKartReady = false;
		
		mKartReadyText.SetVisibility(false);
		
		//Enable the buttons
		
		mItems[ 0 ].SetDisabled( false ) ;
		mItems[ 1 ].SetDisabled( false ) ;
	}
	
	void SetButtonsState()
	{
		// Same reset as ButtonB but unconditional; mKartReadyText has to be found before this
		// runs.
		mKartReady = false;

		mKartReadyText.SetVisibility(false);
		
		//Enable the buttons
		
		mItems[ 0 ].SetDisabled( false ) ;
		mItems[ 1 ].SetDisabled( false ) ;
	}
}
