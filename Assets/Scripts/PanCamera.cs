/*
 * Flies a camera through segments of PathManager path 0, each given as a start and stop node with
 * its own height and speed. StartPanning finds the UiTransition and SmoothFollow objects, stops
 * the game, snaps both cameras to the first segment's start node and aims at the next node. Update
 * moves the camera in a straight line, advances the waypoint once the current node is passed, and
 * slerps toward that node's rotation. MoveToNextNode sets up each leg and switches segments at
 * their stop node. StopPanning runs after the last segment or when A is pressed, and starts the
 * transition effect.
 */
using UnityEngine;
using System;

/*
 *  This script is used to pan a camera over the specified set
 *  of paths
*/

public class PanCamera : MonoBehaviour
{
    /// <summary>
    /// Node indices refer to path 0; _Height is added to each target node's y, and _Speed is in
    /// units per second.
    /// </summary>
    [Serializable]
    public class PanPath
    {
        public int _StartNode;

        public int _StopNode;

        public float _Height = 5.0f;

        public float _Speed = 10.0f;
    }


    public PanPath[] _PanPaths = null;

    public Texture2D _PressAToSkip = null;

    public Rect _Position;

    /// <summary>
    /// Index in path 0 of the node the camera is heading toward.
    /// </summary>
    private int mCurWayPointIndex;

    private int mCurrentPanPathID = 0;

    private float mSpeedFactor = 1.0f;

    /// <summary>
    /// Seconds needed to reach mDestination, so the rotation finishes on arrival: 20 units at speed
    /// 10 gives 2 seconds, and after 1 second the slerp is halfway.
    /// </summary>
    private float mTimeRequired = 1.0f;

    private float mTimeSinceRotStarted = 0.0f;

    private Quaternion mStartRotation = Quaternion.identity;

    private Quaternion mEndRotation = Quaternion.identity;

    private UiTransition mTransitionScreen = null;

    private SmoothFollow mSmoothFollowCam = null;

    // the point our camera will move towards
    private Vector3 mDestination = Vector3.zero;

    // direction we should be looking
    private Vector3 mDirection = Vector3.zero;

	public UiTransition pTransitionScreen
	{
		get
		{
			return mTransitionScreen;
		}
	}

    // Use this for initialization
    void Start()
    {
        GetReferences();
    }

    void GetReferences()
    {
        // cache the UiTransition reference
        if( mTransitionScreen == null )
        {
            mTransitionScreen = 
            FindObjectOfType(typeof(UiTransition)) as UiTransition;
            if( mTransitionScreen != null )
            {
                mTransitionScreen.enabled = false;
            }
            else
            {
                Debug.LogError("Could not find UiTransition under PanCamera prefab");    
            }
        }

        // Anchors the skip prompt at the bottom right with a 10-pixel margin: a screen width of
        // 1280 and a prompt width of 200 give x = 1070.
        _Position.x = Screen.width - _Position.width - 10;
        _Position.y = Screen.height - _Position.height - 10;

        if( mSmoothFollowCam == null )
        {
            mSmoothFollowCam = 
                FindObjectOfType(typeof(SmoothFollow)) as SmoothFollow;
            if( mSmoothFollowCam == null )
            {
                Debug.LogError(
                    "Could not find SmoothFollow component under PfPanCamera prefab.");
            }
            else
            {
                mSmoothFollowCam.enabled = false;
            }
        }
    }

    public void StartPanning()
    {
        gameObject.active = true; 
        enabled = true;

        // References are fetched again here because StartPanning can run before Start has.
        GetReferences();

        mSmoothFollowCam.StartFollowing();

        if( mTransitionScreen != null )
        {
            mTransitionScreen.enabled = false;
        }

        if( _PanPaths != null && _PanPaths.Length > 0)
        {
            if(SoundManager.pInstance != null)
            {
                SoundManager.pInstance.PlayGameplaySoundLooped( SoundType.FLY_THROUGH, 1u );
            }
            if(GameManager.pInstance)
            {
                GameManager.pLevelManager.StopGame();
            }
            // always start with the first path
            mCurrentPanPathID = 0;
            mCurWayPointIndex = _PanPaths[mCurrentPanPathID]._StartNode;
            transform.position  = PathManager.GetNodePosition( 0, mCurWayPointIndex );
            transform.rotation  = PathManager.GetNodeRot( 0, mCurWayPointIndex );
            mSmoothFollowCam.transform.position = transform.position;
            mSmoothFollowCam.transform.rotation = transform.rotation;
            // The start node is only the spawn point; the first leg aims at the node after it.
            ++mCurWayPointIndex;
            MoveToNextNode();
        }
        else
        {
            Debug.LogWarning("Path for pannig not defined.");
            StopPanning();
        }
    }
	
	public void StopPanning()
	{
        SnChannel.StopPool("Pool2");
		
        enabled = false;
        if( mTransitionScreen != null )
        {
            mTransitionScreen.StartEffect();
        }
	}

    // Update is called once per frame
    private void Update()
    {
        if(WiiManager.pInstance != null)
        {
            if(WiiManager.pIsGamePaused || WiiManager.pOnHomeMenu)
                return;
        }
        // Holds all motion for 0.4 seconds after the home menu time.
        if (WiiManager.pInstance != null && WiiManager.pInstance.pHomeMenuTime + 0.4f > Time.time)
        {
            return;
        }

        if(WiiDrive.state == WiiDrive.State.Disconnect)
            return;

        // Delta time is capped at 0.05, so a slow frame moves at most 0.5 units at speed 10.
        transform.position += mDirection * _PanPaths[mCurrentPanPathID]._Speed * Mathf.Min(Time.deltaTime, 0.05f);

        int NextNodeIdx = mCurWayPointIndex + 1;

        // Wraps to node 0 after the last node of the path.
        if (NextNodeIdx == PathManager.GetNodeCount(0))
            NextNodeIdx = 0;

        Vector3 ToNextNode = transform.position -
                                PathManager.GetNodePosition(0, mCurWayPointIndex);
        Vector3 NodeDir = PathManager.GetNodePosition(0, NextNodeIdx) -
                                PathManager.GetNodePosition(0, mCurWayPointIndex);
        // A positive dot product means the camera has moved past the current node along the
        // direction to the next one, so the next leg begins.
        if (Vector3.Dot(ToNextNode, NodeDir) > 0.0f)
        {
            ++mCurWayPointIndex;
            MoveToNextNode();
        }

        ////////// ROTATION CONTROLS ///////////////
        mTimeSinceRotStarted += Time.deltaTime;
        mSpeedFactor = mTimeSinceRotStarted / mTimeRequired;
        // Slerp clamps the factor to 1, so once mTimeRequired has passed the rotation holds at
        // mEndRotation.
        transform.rotation = Quaternion.Slerp( mStartRotation, mEndRotation, mSpeedFactor );

        // check means screen transitions are over
        if (DelayInput.HasTimeElapsed() && WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.Two, KeyCode.A))
        {
            StopPanning();
        }
    }

    void MoveToNextNode()
    {
        // Reaching the stop node moves to the next segment; returning after StopPanning keeps
        // _PanPaths from being indexed past its end.
        if( mCurWayPointIndex >= _PanPaths[mCurrentPanPathID]._StopNode )
        {
            ++mCurrentPanPathID;
            if( mCurrentPanPathID >= _PanPaths.Length ) {
                StopPanning();
                return;
            }
            mCurWayPointIndex = _PanPaths[mCurrentPanPathID]._StartNode;
            transform.position  = PathManager.GetNodePosition( 0, mCurWayPointIndex );
            transform.rotation  = PathManager.GetNodeRot( 0, mCurWayPointIndex );
            mSmoothFollowCam.transform.position = transform.position;
            mSmoothFollowCam.transform.rotation = transform.rotation;
            ++mCurWayPointIndex;
        }

        mDestination = PathManager.GetNodePosition( 0, mCurWayPointIndex );
        mDestination.y += _PanPaths[mCurrentPanPathID]._Height; // raise camera above ground
	
        mDirection = mDestination - transform.position;
        // Normalised so that multiplying by _Speed in Update gives units per second.
        mDirection.Normalize();

        // to time rotation
        mTimeRequired = Vector3.Distance( transform.position, 
                                          mDestination ) / 
                                          _PanPaths[mCurrentPanPathID]._Speed;
        mStartRotation = transform.rotation;
        mEndRotation = PathManager.GetNodeRot( 0, mCurWayPointIndex );
        mTimeSinceRotStarted = 0.0f;
        mSpeedFactor = 0.0f;
    }

    void OnGUI()
    {
        if(_PressAToSkip != null)
            GUI.DrawTexture(_Position, _PressAToSkip);
    }
}
