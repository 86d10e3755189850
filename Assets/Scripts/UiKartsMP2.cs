using UnityEngine;

public class UiKartsMP2 : UiInterface 
{
	/// <summary>
	/// Also indexes pRemote, mCharaterLocked and pSelectedKartIdx, so it must be a valid player
	/// slot.
	/// </summary>
	public int _ControllerNumber = 1;		//1 = secound player
	
	public bool mKartReady;  							//Indicated whether this player has decided on his kart
	private UiItem mKartReadyText;		//Kart ready text plane

	//vars for changing bars
	private GameObject mBkgObj;
	private Transform mAccelerationBarObj;
	private Transform mWeightBarObj;
	private Transform mControlBarObj;
	private Transform mSpeedBarObj;
	private Vector3 mInitialScale = Vector3.zero;
	private float mInitialMaxX;
	private int mCurrentKart;

	/// <summary>
	/// Awake component
	/// </summary>
	public override void Awake()
	{
		base.Awake();
	}
		
	private void GetReferences()
	{
		if(mAccelerationBarObj == null)
		{
			mBkgObj = GameObject.Find("KartSelectionBkgMP2");
			Transform FillerParent = GameObject.Find("PfKartSelectionFillerBarsMP2").transform;
			mAccelerationBarObj = FillerParent.Find("PfAccelerationBarFiller");
			mSpeedBarObj = FillerParent.Find("PfSpeedBarFiller");
			mControlBarObj = FillerParent.Find("PfControlBarFiller");
			mWeightBarObj = FillerParent.Find("PfWeightBarFiller");
			
			mInitialScale = mAccelerationBarObj.localScale;
			
			mInitialMaxX = mAccelerationBarObj.renderer.bounds.max.x;
		}
	}
	
	/// <summary>
	/// Start component
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		GetReferences();
		
		// Hard-wired to controller 1 whatever _ControllerNumber is set to.
		pActiveController = 1;
		mMultiMouse = false;
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	public void OnDisable()
	{
		DisableFillerBars();
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public void OnEnable()
	{
		// OnEnable can run before Start, so this relies on mItems being filled by Awake.
		mItems[0].SetVisibility(false);
		mItems[1].SetVisibility(false);
						
		//Get kart ready text plane
		if(mKartReadyText == null)
			mKartReadyText = FindItem("AniReady");
			
		// Every time the panel is enabled the player starts not ready, so readiness never carries
		// over between visits.
		SetButtonsState();
		
		mKartReadyText.SetVisibility(false);
		
		EnableFillerBars();
	}
	
	private void EnableFillerBars()
	{
		SetFillerBarsRenderState(true);
	}
	
	private void DisableFillerBars()
	{
		SetFillerBarsRenderState(false);
	}
	
	private void SetFillerBarsRenderState(bool flag)
	{
		if(mAccelerationBarObj == null)
		{
			GetReferences();
		}
		
		mBkgObj.renderer.enabled = flag;
		mAccelerationBarObj.renderer.enabled = flag;
		mSpeedBarObj.renderer.enabled = flag;
		mControlBarObj.renderer.enabled = flag;
		mWeightBarObj.renderer.enabled = flag;
	}

	/// <summary>
	/// Update component
	/// </summary>
	public override void Update()
	{
		base.CheckControllerError();
		if(mIsError)
			return;
		
		// Skips input during the global input delay and on the frame a click was handled, so one
		// press is never handled twice.
		if(!DelayInput.HasTimeElapsed() || (mClickProcessedFrame == Time.frameCount))
			return;

		if(WiiInputControl.pIsWaitError)
			return;

		if(UiGenericDB.pInstance.enabled || mIsError)
			return;

		int lWiiInput = _ControllerNumber;
		//If device is not supported do Nothing!!!
		if(!Application.isEditor)
		{
			// On hardware a remote of an unusable type makes this panel ignore all input,
			// including the stat bar refresh below.
			if(WiiInputControl.pRemote[lWiiInput].deviceType == WiiDevType.NotSupported ||
				WiiInputControl.pRemote[lWiiInput].deviceType == WiiDevType.Extension ||
				WiiInputControl.pRemote[lWiiInput].deviceType == WiiDevType.None)
			{
				return;
			}
		}

		//false if input was handled here
		bool lCallUpdate = true;
		//================================
		//PC Control
		//================================
		if(Application.isEditor)
		{
			// In the editor these keys change kart even when the player is already ready, unlike
			// the controller paths.
			if(Input.GetKeyDown(KeyCode.O))
			{
				lCallUpdate = false;
				LeftButton();	//Button left
			}
			else if(Input.GetKeyDown(KeyCode.P))
			{
				lCallUpdate = false;
				RightButton();	//Button right
			}
		}
		//================================
		
		//=== No input from me!! uknown device!
		if(GetMouseOverItem() == null)
		{
			if(WiiInputControl.pRemote[lWiiInput].deviceType == WiiDevType.Classic)
			{
				WiiClassic lObj = WiiInputControl.pRemote[lWiiInput].classic;
				//If Left Button is pressed : Process kart change
				if(lObj.GetButtonDown(WiiButton.ClassicLeft))
				{
					if(!mKartReady)
					{
						LeftButton();	//Button left
						lCallUpdate = false;
					}
				}
				//If Right Button is pressed : Process kart change
				else if(lObj.GetButtonDown(WiiButton.ClassicRight))
				{
					if(!mKartReady)
					{
						lCallUpdate = false;
						RightButton();	//Button right
					}
				}
				//If A button is pressed : PlayerOne is Ready
				else if(lObj.GetButtonDown(WiiButton.ClassicA))
				{
					lCallUpdate = false;
					ButtonA();
				}
				//if (B) buttonb: goback;
				else if(lObj.GetButtonDown(WiiButton.ClassicB))
				{
					lCallUpdate = false;
					// Player 2's B only cancels their own ready; it never leaves the screen.
					ButtonB();
				}
			}
			else if(WiiInputControl.pRemote[lWiiInput].deviceType == WiiDevType.Wand)
			{
				//If Left Button is pressed : Process kart change
				if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Up))
				{
					if(!mKartReady)
					{
						LeftButton();	//Button left
						lCallUpdate = false;
					}
				}
				//If Right Button is pressed : Process kart change
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Down))
				{
					if(!mKartReady)
					{
						lCallUpdate = false;
						RightButton();	//Button right
					}
				}
				//If A button is pressed : PlayerOne is Ready
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Two))
				{
					lCallUpdate = false;
					ButtonA();
				}
				//if (B) buttonb: goback;
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.One))
				{
					lCallUpdate = false;
					ButtonB();
				}
			}
			else
			{
				//If Left Button is pressed : Process kart change
				if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Up))
				{
					if(!mKartReady)
					{
						LeftButton();	//Button left
						lCallUpdate = false;
					}
				}
				//If Right Button is pressed : Process kart change
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Down))
				{
					if(!mKartReady)
					{
						lCallUpdate = false;
						RightButton();	//Button right
					}
				}
				//If A button is pressed : PlayerOne is Ready
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(WiiButton.Two))
				{
					lCallUpdate = false;
					ButtonA();
				}
				//if (B) buttonb: goback;
				else if(WiiInputControl.pRemote[lWiiInput].GetButtonDown(
					WiiButton.One))
				{
					lCallUpdate = false;
					ButtonB();
				}
			}
		}
		
		if(lCallUpdate)
			base.Update();
		
		// Before a kart is chosen this reads -1, which AdjustKartParamBars ignores.
		mCurrentKart = UiKartsMP.mInstance.pSelectedKartIdx[_ControllerNumber]; 
		AdjustKartParamBars();
	}
	
	/// <summary>
	/// Button Left image/function: to rotate the kart left
	/// </summary>
	public void LeftButton()
	{
		UiKartsMP.mInstance.ButtonLeft(_ControllerNumber);	
	}
	
	/// <summary>
	/// Button Right Image/function : to rotate the kart right
	/// </summary>
	public void RightButton()
	{
		UiKartsMP.mInstance.ButtonRight(_ControllerNumber);	
	}
	
	private void AdjustKartParamBars()
	{
		KartInfo lKartInfo = UiMainMenu.pInstance.pKartInfo;
		
		int kartIndex = mCurrentKart;
		int count = lKartInfo._KartData.Length;
		// Indexes past the end of the kart data are clamped to the last entry, so extra karts show
		// the last kart's stats.
		if (kartIndex >= count) {
			kartIndex = count-1;
		}
		
		// No kart (-1 once Back has cleared the choices) leaves the bars as they are.
		if (kartIndex < 0 || kartIndex >= lKartInfo._KartData.Length) {
			return;
		}
		
		//===
		Vector3 lTempScale;
		lTempScale = mInitialScale;
		// Stat values are percentages of the full bar, for example a speed of 40 gives 0.4 of the
		// starting X scale.
		lTempScale.x *= (lKartInfo._KartData[kartIndex]._Acceleration * 0.01f);
		ScaleAndLeftAlignBar(mAccelerationBarObj, lTempScale);
		
		//===
		lTempScale = mInitialScale;
		lTempScale.x *= (lKartInfo._KartData[kartIndex]._Speed * 0.01f);
		ScaleAndLeftAlignBar(mSpeedBarObj, lTempScale);
		
		//===
		lTempScale = mInitialScale;
		lTempScale.x *= (lKartInfo._KartData[kartIndex]._Weight * 0.01f);
		ScaleAndLeftAlignBar(mWeightBarObj, lTempScale);
		
		//===
		lTempScale = mInitialScale;
		lTempScale.x *= (lKartInfo._KartData[kartIndex]._Handling * 0.01f);
		ScaleAndLeftAlignBar(mControlBarObj, lTempScale);
	}
	
	private void ScaleAndLeftAlignBar(Transform t, Vector3 scale)
	{
		t.localScale = scale;
		//Align to initial max X
		float lOffset = mInitialMaxX - t.renderer.bounds.max.x;
		t.position += Vector3.right * lOffset;
	}
	
	/// <summary>
	/// Process Clicked for non-wiimote type input
	/// (i.e. mouse input)
	/// </summary>
	public override void ProcessClicked(UiItem item)
	{
		if(mIsError)
			return;
						
		if(UiGenericDB.pInstance.enabled || mIsError)
			return;
			
		base.ProcessClicked(item);
		
		string itemName = item.GetName();
		
		if(itemName == "BtnP2Left")		//Left image button pressed
		{
			if(!mKartReady)
			{
				UiKartsMP.mInstance.ButtonLeft(_ControllerNumber);	
			}
		}
		else if(itemName == "BtnP2Right")//Right image button pressed
		{
			if(!mKartReady)
			{
				UiKartsMP.mInstance.ButtonRight(_ControllerNumber);	
			}
		}
	}
	
	/// <summary>
	/// Button A function : to check if this player is ready
	/// </summary>
	void ButtonA()
	{
		//Character is locked
		if(UiKartsMP.mInstance.mCharaterLocked[_ControllerNumber])
			return;
		
		//already ready
		if(mKartReady)
		{
			return;
		}
		
		//flag as ready
		mKartReady = true;
		mKartReadyText.SetVisibility(true);		//Show ready text
		mItems[0].SetDisabled(true);	//Disable Items
		mItems[1].SetDisabled(true);	//Disable Items
	}
	
	/// <summary>
	/// Button B function : to check if player needs to reset his ready option
	/// And select kart again
	/// </summary>
	public void ButtonB()
	{
		// Once all are ready the move to the next screen is under way, so un-readying is blocked;
		// before that it runs even when not ready, which just resets the UI again.
		if(UiKartsMP.mInstance.mAllPlayersReady)
			return;
			
		mKartReady = false;
		mKartReadyText.SetVisibility(false);	
		mItems[0].SetDisabled(false);	//Enable Items
		mItems[1].SetDisabled(false);	//Enable Items
	}
	/// <summary>
	/// Sets the buttons state.
	/// </summary>
	void SetButtonsState()
	{
		mKartReady = false;
		mKartReadyText.SetVisibility(false);	
		mItems[0].SetDisabled(false);	//Enable Items
		mItems[1].SetDisabled(false);	//Enable Items
	}
}
