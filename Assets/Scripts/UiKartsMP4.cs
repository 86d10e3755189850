/*
 * Drives the kart-select panel bound to controller index 3, matching the other per-player panels.
 * In the editor, K and L act as left and right. Update filters out error, wait, delay and
 * missing-device states, then maps key or remote presses to left, right, ready and cancel. Left
 * and right go to the shared UiKartsMP, and this player's selected index is read back each frame
 * to resize four stat bars from UiMainMenu's KartInfo. The bars are found lazily by GetReferences,
 * which must succeed before the bars are shown or resized.
 */
using UnityEngine;

/// <summary>
/// Handles the UI for the KartSelect Screen
/// </summary>
public class UiKartsMP4 : UiInterface
{
	/// <summary>
	/// True after ButtonA confirms; it blocks left and right changes from remotes and arrow items
	/// until ButtonB or the next enable clears it.
	/// </summary>
	public bool mKartReady = false;
	private UiItem mKartReadyText;
	
	private GameObject mBkgObj;
	private Transform mAccelerationBarObj;//acceleration
	private Transform mWeightBarObj;//weight
	private Transform mControlBarObj;//Control
	private Transform mSpeedBarObj;//Speed
	
	/// <summary>
	/// Copied from the acceleration bar, so every stat bar is sized against this one full-width
	/// scale.
	/// </summary>
	private Vector3 mInitialScale = Vector3.zero;
	/// <summary>
	/// The acceleration bar's right-edge world x at setup; every resized bar is moved so its right
	/// edge lands back here.
	/// </summary>
	private float mInitialMaxX;
	
	private int mCurrentKart;
	
	/// <summary>
	/// Used for pRemote, pSelectedKartIdx and mCharaterLocked lookups, and passed to ButtonLeft and
	/// ButtonRight; an inspector value overrides this 3.
	/// </summary>
	public int _ControllerNumber = 3;
		
	public UiKartsMP4(){}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	void GetReferences () {
		// Runs the scene searches only once, while the acceleration bar is unset; a missing named
		// object makes the .transform access fail.
		if (mAccelerationBarObj == null) {
			mBkgObj = GameObject.Find("KartSelectionBkgMP4");
			Transform kartSelectionBarsObj = GameObject.Find("PfKartSelectionFillerBarsMP4").transform;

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
		pActiveController = 3;
		
		// pActiveController is set here independently of _ControllerNumber.
		mMultiMouse = false;
	}

	void OnDisable () {
		DisableFillerBars();
	}

	/// <summary>
	/// On first activation Unity runs OnEnable before Start, so mItems must be ready by now, and
	/// bar lookup happens in SetFillerBarsRenderState.
	/// </summary>
	void OnEnable ()
	{
		mItems[0].SetVisibility( false );
		mItems[1].SetVisibility( false );
		
		if(mKartReadyText == null)
		{
			mKartReadyText = FindItem("AniReady");
		}
			
		// Each time the panel opens, this player is made unready again.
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
		// Needed when OnEnable fires before Start has fetched the bars.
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
		
		// Here the wait-error check comes before the input-delay check; each one simply ends the
		// frame.
		if(WiiInputControl.pIsWaitError == true )
			return;

		// Do not accept button presses.
		if(DelayInput.HasTimeElapsed() == false)
		   return;
		
		// If a button is click and was not handled then it cannot be handled now.
		if(mClickProcessedFrame == Time.frameCount)
			return;

		
		if(UiGenericDB.pInstance.enabled || mIsError)		return;
		
		int myPlayerIndex = _ControllerNumber;
		
		//keyboard hack
		if(!Application.isEditor)
		{
			// Outside the editor, a missing or initialising remote returns before
			// AdjustKartParamBars, so the bars keep their last size.
			if( WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.NoDevice ||
		  		WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.UnInitialize ||
		   		WiiInputControl.pRemote[myPlayerIndex].deviceType == WiiDevType.WaitForInitialization )
		        return;
		}
		
		// Cleared whenever this method handles a press, which keeps base.Update from also running
		// that frame.
		bool isUpdateInput = true;
		
		if(Application.isEditor)
		{
			if (Input.GetKeyDown (KeyCode.K))
			{
				isUpdateInput = false;
				LeftButton();
			}
			else if (Input.GetKeyDown (KeyCode.L))
			{
				isUpdateInput = false;
				RightButton();
			}
		}
		
		// Remote buttons are ignored while the pointer is over an item.
		if(GetMouseOverItem() == null)
		{
			switch( WiiInputControl.pRemote[myPlayerIndex].deviceType )
			{
			case WiiDevType.Classic:
				
				WiiClassic classic = WiiInputControl.pRemote[myPlayerIndex].classic;
				
				if(classic.GetButtonDown(WiiButton.ClassicLeft))
				{
					// A ready player's press is dropped, and base.Update still runs because
					// isUpdateInput stays true.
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
				
			// Every device type that is not Classic uses the WiiMote button set.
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
		
		// Refreshed every frame from UiKartsMP, so the bars show whatever index it currently holds
		// for this player.
		mCurrentKart = UiKartsMP.mInstance.pSelectedKartIdx[_ControllerNumber] ;
		
		AdjustKartParamBars();
	}
	
	void AdjustKartParamBars()
	{
		Vector3 tScale;
		KartInfo mKartInfo = UiMainMenu.pInstance.pKartInfo;
		
		// The index is clamped to the last kart. No kart yet (-1) leaves the bars as they are.
		int tmp = mCurrentKart;
		// With no karts, tmp ends at -1 and the method returns below.
		int max = mKartInfo._KartData.Length;
		if(tmp >= max)
			tmp = max - 1;
		
		if(tmp < 0 || tmp >= mKartInfo._KartData.Length)
			return;
		
		//Accleration
		tScale = mInitialScale;
		// For a stat of 40 and an initial x scale of 1, x becomes 1 * 40 * 0.01 = 0.4; a stat of
		// 100 keeps full width.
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
	/// After a rescale, the bar is moved by the gap between mInitialMaxX and its new right edge, so
	/// all bars end flush at that x. For example, an edge moving from 5 to 4.5 gives a 0.5 shift
	/// right.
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
		
		// Only BtnP4Left and BtnP4Right act, and only while not ready.
		string mItemName = item.GetName();
		
		if(mItemName == "BtnP4Left")
		{
			if(!mKartReady)
			{
				UiKartsMP.mInstance.ButtonLeft( _ControllerNumber );	
			}
		} 
		else if(mItemName == "BtnP4Right")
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
		// A locked character blocks confirming, and confirming twice changes nothing.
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
		
		// Blocked only once all players are ready; pressing B while not ready reapplies the
		// unready state.
		mKartReady = false;
		
		mKartReadyText.SetVisibility(false);
		
		//Enable the buttons
		
		mItems[ 0 ].SetDisabled( false ) ;
		mItems[ 1 ].SetDisabled( false ) ;
	}
	
	void SetButtonsState()
	{
		// Called from OnEnable after mKartReadyText is looked up, which this relies on.
		mKartReady = false;

		mKartReadyText.SetVisibility(false);
		
		//Enable the buttons
		
		mItems[ 0 ].SetDisabled( false ) ;
		mItems[ 1 ].SetDisabled( false ) ;
	}
}
