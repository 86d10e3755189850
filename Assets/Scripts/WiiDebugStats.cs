/*
 * Shows development statistics in an on-screen box and measures frame rate. Update reads the first
 * Wii remote (and key 1 in the editor) to cycle _DisplayMode. In debug builds it also writes
 * memory and FPS lines to the log on A+Home, and it samples FPS every two seconds outside loading
 * screens. OnGUI then draws the panel chosen by _DisplayMode, using the FPS fields Update keeps
 * and WiiPerf memory queries made on each call. The transition handlers store the last values
 * passed to them for the memory panel, and the static pEnabled flag gates Update and OnGUI for
 * every instance.
 */
using System.Text;
using System;
using System.Linq;
using UnityEngine;

//
// This script is used to display debug stats on both the PC and the Wii during development
//
public class WiiDebugStats : MonoBehaviour
{
	private struct TypeInfo
	{
		public String mTypeName;
		public int mTypeCount;
	}
	
	// Public members
	public enum DisplayMode
	{
		 NONE,
		 OBJECTS,
		 MEMORY,
		 PLAYERINFO,
		 DEBUGLOG,
		 FPS,
		 GCINFO,
		 PHYS_INFO,
		 COUNT
	};
	/// <summary>
	/// Subtracted from the MEM2 total whenever the total is larger than it, before free MEM2 is
	/// worked out.
	/// </summary>
	private const uint MEM64 = 0x4000000;
	/// <summary>
	/// Free-memory thresholds in kilobytes that pick the memory panel's text colour: above GOOD is
	/// white, above WARNING is yellow, otherwise magenta.
	/// </summary>
	private const uint MEM1_GOOD = 2048;
	private const uint MEM1_WARNING = 1024;
  private const uint MEM2_GOOD = 5120;
  private const uint MEM2_WARNING = 2048;
	public GUISkin _Skin;
	
	public DisplayMode _DisplayMode = DisplayMode.NONE; 
	
	public bool _EnableObjectDump = false;
	
	public int _BuildVer;
	// Private members
	public Vector2 _Position;
	/// <summary>
	/// Set once in Start from _Position and the screen size at that moment, so later resolution
	/// changes do not resize the panel.
	/// </summary>
	Rect mLayoutArea;
	/// <summary>
	/// Static, so turning it off through pEnabled stops Update and OnGUI on every instance.
	/// </summary>
	static bool mEnabled = true;
	TypeInfo[] mTypeInfo;
	StringBuilder mStringBuilder = new StringBuilder();
	public static bool pEnabled
	{
		set { mEnabled = value; }
		get { return mEnabled; }
	}
	/// <summary>
	/// Kilobyte values from the transition handlers; -1 means no value has arrived yet, which the
	/// memory panel shows as NOT SET.
	/// </summary>
	int mMem1LastTrans = -1;
	int mMem2LastTrans = -1;
	int mObjectGain = -1;
	UiDebugLog mDebugLog = null;
	public UiDebugLog pDebugLog
	{
		get
		{
			if(mDebugLog == null)
			{
				// Looked up by type name on this GameObject the first time it is needed, then
				// cached; Update sets its _Visible when the mode changes.
				mDebugLog = GetComponent("UiDebugLog") as UiDebugLog;
			}
			return mDebugLog;
		}
	}
	float mUpdateInterval = 2.0f;
	float mLastInterval;
	int mFrames = 0;
	float mFps;
	/// <summary>
	/// Starts high so that the first FPS sample always becomes the lowest.
	/// </summary>
	float mLowestFps = 1000.0f;
	float mAverageFps = 0.0f;
	float mLastTransLowestFps = 0.0f;
	/// <summary>
	/// Static request flag, so ResetFpsCount on any instance is consumed by the next enabled Update
	/// that runs.
	/// </summary>
	static bool mResetFPS = false;
	void Start()
	{
		mLastInterval = Time.realtimeSinceStartup;
		mFrames = 0;
		mLayoutArea = new Rect(_Position.x, _Position.y, Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Orders objects by runtime type name, then by object name when the types match; a null object
	/// compares as an empty string, so nulls sort first.
	/// </summary>
	public static int ObjectComparison(UnityEngine.Object inObj1, UnityEngine.Object inObj2)
	{
		string lStr1 = inObj1 == null ? "" : inObj1.GetType().ToString();
		string lStr2 = inObj2 == null ? "" : inObj2.GetType().ToString();
		int lComp = String.Compare(lStr1, lStr2);
		if(lComp == 0)
		{
			lStr1 = inObj1 == null ? "" : inObj1.name;
			lStr2 = inObj2 == null ? "" : inObj2.name;
			lComp = String.Compare(lStr1, lStr2);
		}
		return lComp;
	}

	void OnMem1TransUpdate(object inLargestFreeBlock)
	{
		if(!Application.isEditor)
		{
			// The argument must be a boxed int of bytes, because unboxing throws otherwise; it is
			// stored in kilobytes, e.g. 3145728 becomes 3072.
			mMem1LastTrans = (int)inLargestFreeBlock/1024;
		}
	}
	
	void OnMem2TransUpdate(object inLargestFreeBlock)
	{
		if(!Application.isEditor)
		{
			mMem2LastTrans = (int)inLargestFreeBlock/1024;
		}
	}

	void OnObjectGainUpdate(object inGain)
	{
		mObjectGain = (int)inGain;
	}
	
	public void ResetFpsCount()
	{
		// Only raises the flag; Update then moves the current lowest into mLastTransLowestFps and
		// restarts the lowest at 1000.
		mResetFPS = true;
	}
	
	void PrintMemoryFPSInfo()
	{
		Debug.Log("DEBUG START ================================================================================== ");
		
		// All values are in kilobytes.
		uint lUsedM1 = WiiPerf.Memory1Allocated()/1024;
        uint lFreeM1 = WiiPerf.Memory1Total()/1024 - lUsedM1;
        uint lUsedM2 = WiiPerf.Memory2Allocated()/1024;
        uint lTotalM2 = WiiPerf.Memory2Total();
        // Example: a MEM2 total of 100663296 bytes exceeds MEM64 and becomes 33554432, so free
        // MEM2 is 32768 KB minus the used kilobytes.
        if (lTotalM2 > MEM64)
        {
            lTotalM2 -= MEM64;
        }
        int lFreeM2 = (int)(lTotalM2/1024 - lUsedM2);
		
		Debug.Log("LOCATION | " + RsResourceManager.pCurrentLevel + " | PREV LOCATION | " + RsResourceManager.pLastLevel + " |");
		Debug.Log("M1 USED | " + lUsedM1 + " | M1 FREE | " + lFreeM1 + " | M2 USED | " + lUsedM2 + " | M2 FREE | " + lFreeM2 + " |");
		Debug.Log("CUR FPS | " + mFps + " | Avg FPS | " + mAverageFps + " | LOW FPS | " + mLowestFps + " |");
		
		Debug.Log("DEBUG END ==================================================================================== ");
	}
	
	void Update()
	{
		if(mEnabled)
		{	
			WiiRemote lRemoteState = WiiInput.GetControllerState(0);
				
			if(Debug.isDebugBuild)
			{
				// Holding A and pressing Home writes one block to the log; GetButtonDown makes it
				// fire once per press rather than every frame.
				if(lRemoteState.GetButton(WiiButton.A) && lRemoteState.GetButtonDown(WiiButton.Home))
				{
					PrintMemoryFPSInfo();
				}
			}
			
			
			if( (Application.isEditor && Input.GetKeyDown(KeyCode.Alpha1)) ||
          (lRemoteState.GetButton(WiiButton.One) && lRemoteState.GetButtonDown(WiiButton.Home)))
			{
				// Steps to the next mode. Entering DEBUGLOG shows the debug log and any other mode
				// hides it; reaching COUNT wraps to NONE, so a press from PHYS_INFO returns to
				// NONE.
				_DisplayMode = _DisplayMode + 1;
				if(_DisplayMode == DisplayMode.DEBUGLOG)
				{
					pDebugLog._Visible = true;
				}
				else
				{
				pDebugLog._Visible = false;
				if(_DisplayMode >= DisplayMode.COUNT)
				{
					_DisplayMode = DisplayMode.NONE;
				}
			}
			}
			
			if(_DisplayMode == DisplayMode.OBJECTS && _EnableObjectDump)
			{
				if(Input.GetButtonUp("DumpObjectStats"))
				{
				}
			}
			if(mResetFPS)
			{
				mLastTransLowestFps = mLowestFps;
				mLowestFps = 1000.0f;
				mResetFPS = false;
			}
			// Frames are counted only outside loading screens; while one is active the window
			// restarts, so loading time never lowers the FPS figures.
			if(!WiiLoadingScreen.pActive)
			{
				mFrames++;
				
				float lTimeNow = Time.realtimeSinceStartup;
				if(lTimeNow > mLastInterval + mUpdateInterval) 
				{
					// Example: 118 frames over 2.05 seconds gives about 57.6 FPS.
					mFps = mFrames/(lTimeNow-mLastInterval);
					mFrames = 0;
					mLastInterval = lTimeNow;
					if(mFps < mLowestFps)
					{
						mLowestFps = mFps;
					}
					if(mAverageFps == 0.0f)
					{
						mAverageFps = mFps;
					}
					else
					{
						// Averages the new sample with the previous average, so each new sample
						// weighs half and older ones fade: an average of 60 followed by a sample
						// of 40 gives 50.
						mAverageFps = (mFps + mAverageFps)/2.0f;
					}
        }
			}
			else
			{
				mLastInterval = Time.realtimeSinceStartup;
				mFrames = 0;
			}
		}
    }
	
	void OnGUI ()
	{
		if(mEnabled)
		{
			switch( _DisplayMode )
			{
			case DisplayMode.OBJECTS: {
					break;
				}
			case DisplayMode.MEMORY: {
					
					// Recomputed on every GUI call with the same arithmetic as PrintMemoryFPSInfo.
					uint lUsedM1 = WiiPerf.Memory1Allocated()/1024;
					uint lFreeM1 = WiiPerf.Memory1Total()/1024 - lUsedM1;
					uint lUsedM2 = WiiPerf.Memory2Allocated()/1024;
					uint lTotalM2 = WiiPerf.Memory2Total();
					if (lTotalM2 > MEM64)
					{
						lTotalM2 -= MEM64;
					}
					int lFreeM2 = (int)(lTotalM2/1024 - lUsedM2);
			
					GUILayout.BeginArea(mLayoutArea);
					GUI.skin = _Skin;
					
					Color lStore = Color.white;
					// The box colour is changed in place on the shared skin, so the original is
					// saved in lStore and restored after EndArea.
					if(_Skin != null)
					{
						lStore = _Skin.box.normal.textColor;
						if( lFreeM1 > MEM1_GOOD ){
							_Skin.box.normal.textColor = Color.white;
						}
						else if (lFreeM1 > MEM1_WARNING){
							_Skin.box.normal.textColor = Color.yellow;
						}
						else{
							_Skin.box.normal.textColor = Color.magenta;
						}
					}
				
					// Setting Length to 0 reuses one builder for every box instead of allocating a
					// new one.
					mStringBuilder.Length = 0;
					mStringBuilder.Append("MEM1 USED: ");
					mStringBuilder.Append(lUsedM1);	
					mStringBuilder.Append("\nMEM1 FREE: ");
					mStringBuilder.Append(lFreeM1);
					mStringBuilder.Append("\nMEM1 FREE LAST TRANS: ");
					mStringBuilder.Append(mMem1LastTrans != -1 ? mMem1LastTrans.ToString() : "NOT SET");
					GUILayout.Box(mStringBuilder.ToString());
					
					if(_Skin != null)
					{
						if(lFreeM2 > MEM2_GOOD){
							_Skin.box.normal.textColor = Color.white;
						}
						else if (lFreeM2 > MEM2_WARNING){
							_Skin.box.normal.textColor = Color.yellow;
						}
						else{
							_Skin.box.normal.textColor = Color.magenta;
						}
					}
					mStringBuilder.Length = 0;
					mStringBuilder.Append("MEM2 USED: ");
					mStringBuilder.Append(lUsedM2);	
					mStringBuilder.Append("\nMEM2 FREE: ");
					mStringBuilder.Append(lFreeM2);
					mStringBuilder.Append("\nMEM2 FREE LAST TRANS: ");
					mStringBuilder.Append(mMem2LastTrans != -1 ? mMem2LastTrans.ToString() : "NOT SET");
					mStringBuilder.Append("\nNET OBJECT GAIN: ");
					mStringBuilder.Append(mObjectGain);
					GUILayout.Box(mStringBuilder.ToString());
					
					
					if(_Skin != null)
					{
						_Skin.box.normal.textColor = Color.white;
					}
					mStringBuilder.Length = 0;
					mStringBuilder.Append("FPS = " + mFps.ToString("f2"));
					mStringBuilder.Append("\nLowest FPS = " + mLowestFps.ToString("f2"));
					mStringBuilder.Append("\nLast Trans FPS = " + mLastTransLowestFps.ToString("f2"));
					mStringBuilder.Append("\nAverage FPS = " + mAverageFps.ToString("f2"));
					GUILayout.Box(mStringBuilder.ToString());
					
					
					GUILayout.EndArea();
					
					if(_Skin != null)
					{
						_Skin.box.normal.textColor = lStore;
					}
					break;
				}
			case DisplayMode.PLAYERINFO: {
					mStringBuilder.Length = 0;
					
					// Player positions are listed only while a LevelManager instance exists;
					// otherwise an empty box is drawn.
					if(LevelManager.pInstance != null)
					{
						int lIndex = 1;
						foreach(PhysCar lCar in LevelManager.pPlayers)
						{
							mStringBuilder.Append("Player " + lIndex + " : " + lCar.transform.position + "\n");	
							lIndex++;
						}
					}
					
					GUILayout.BeginArea(mLayoutArea);
					GUILayout.Box(mStringBuilder.ToString());
					GUILayout.EndArea();
					break;
				}
			case DisplayMode.FPS: {
					mStringBuilder.Length = 0;
					mStringBuilder.Append(
              "Build Version = " + _BuildVer +
              "\n FPS = " + mFps.ToString("f2") +
						  "\n Lowest FPS = " + mLowestFps.ToString("f2") +
                                " \n Last Trans FPS = " + mLastTransLowestFps.ToString("f2") +
            	          "\n Average FPS = " + mAverageFps.ToString("f2"));
					GUILayout.BeginArea(mLayoutArea);
					GUILayout.Box(mStringBuilder.ToString());
					GUILayout.EndArea();
					break;
				}
			case DisplayMode.GCINFO: {
					mStringBuilder.Length = 0;
					mStringBuilder.Append("GC Heap Size = " + WiiPerf.gcHeapSize.ToString() + "\n Used Heap = " + WiiPerf.gcHeapUsedSize.ToString());
					GUILayout.BeginArea(mLayoutArea);
					GUILayout.Box(mStringBuilder.ToString());
					GUILayout.EndArea();
					break;
				}
			case DisplayMode.PHYS_INFO: {
					
					break;
				}
			}
		}
	}	
}
