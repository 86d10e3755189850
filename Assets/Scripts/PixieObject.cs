/*
 * Runs the frost-block powerup. A cloud appears above the target kart, drops an ice cube onto it
 * while the kart is braked, and then the cube plays its final animation before the object returns
 * itself to the prefab manager. Activate checks the target and builds a timeline of absolute times
 * measured from mTime. LateUpdate advances mTime and walks the states in order: CLOUD_APPEAR,
 * CLOUD_DROP_ICE_CUBE, ICE_CUBE_STAY, ICE_CUBE_DISAPPEAR. Each state is a separate if, so a state
 * entered in one block is also processed in the same frame. DeActivate restores the cube's parent,
 * clears the car's current powerup and releases the object to the pool.
 */
using UnityEngine;

public class PixieObject : MonoBehaviour 
{
    #region Private members
    private enum PixieStates { CLOUD_APPEAR, CLOUD_DROP_ICE_CUBE, CLOUD_DISAPPEAR, ICE_CUBE_STAY, ICE_CUBE_DISAPPEAR, NONE };
    private Transform mKart;
    private PhysCar mCarComponent;
    private PowerupTransforms mPowerupTransform;
    private float mTime;

    public Transform _CloudTransform;
    public Transform _IceCubeTransform;
    /// <summary>
    /// This value is shared by all instances and is set by whichever instance ran Awake last. Other
    /// code reads it through pSpeedReduceFactor without needing an instance.
    /// </summary>
    private static float mSpeedReduceFactor = 0.0f;
    public float _SpeedReduceFactor = 0.25f;
    public float _YDisplacement = 5.0f;
    public float _CloudAppearDuration = 2.5f;
    public float _CubeDropDuration = 1.0f;
    public float _CubeStayDuration = 2.0f;
    public float _CubeDisappearDuration = 1.0f;
    /// <summary>
    /// The cube's uniform scale goes from this value to _CubeDropEndScale during the drop. Unless
    /// set in the inspector, this starts at 0.
    /// </summary>
    public float _CubeDropStartScale;
    public float _CubeDropEndScale = 1.0f;
    private float mCubeDropStartTime;
    private float mCubeStayStartTime;
    private float mCubeDisappearStartTime;
    private float mCubeDisappearDoneTime;
    private float mCloudDisappearAnimLength;
    /// <summary>
    /// Starting in NONE means LateUpdate releases the object on its first frame if it is enabled
    /// without Activate.
    /// </summary>
    private PixieStates mPixieState = PixieStates.NONE;

    private Transform mTransform;
    /// <summary>
    /// During the drop the cube is reparented to the kart, so its original parent is kept here and
    /// restored on release.
    /// </summary>
    private Transform mStartingIceCubeParent;
    private float mStartingYDiff;
    #endregion

    #region Public properties
    public static float pSpeedReduceFactor { get { return mSpeedReduceFactor; } }
    #endregion

    #region Monobehavior functions
    void Awake()
    {
        mTransform = transform;
        mStartingIceCubeParent = _IceCubeTransform.parent;
        // The clip length is cached so that ICE_CUBE_STAY can hide the cloud once this clip has
        // finished.
        mCloudDisappearAnimLength = animation["Disappear"].length;

        mSpeedReduceFactor = _SpeedReduceFactor;
    }

    void OnEnable()
    {
        // Both children start hidden. Activate turns the cloud back on after activating the
        // object, so that order in Activate matters.
        _CloudTransform.gameObject.SetActiveRecursively(false);
        _IceCubeTransform.gameObject.SetActiveRecursively(false);
    }
    #endregion 

    #region Public functions
    public void Activate(PhysCar pCar, PowerupTransforms powerupTransform)
    {
		gameObject.active = true;
        _CloudTransform.gameObject.SetActiveRecursively(true);
        enabled = true;
        mCarComponent = pCar;
        mPowerupTransform = powerupTransform;
        if (mCarComponent == null)
        {
            DeActivate();
            return;
        }

        // A shield absorbs the frost. The shield is removed and this powerup is released without
        // any effect.
        if (mCarComponent.pCurrentPowerUpOnMe == PowerupType.SHIELD)
        {
            mCarComponent.pPowerupManager.Remove();
            DeActivate();
            return;
        }

        // Nulling the car first stops DeActivate from resetting a powerup that belongs to another
        // effect on that car.
        if (mCarComponent.pCurrentPowerUpOnMe != PowerupType.NONE || mCarComponent.pGameCompleted || mCarComponent.pIsEliminated)
        {
            mCarComponent = null;
            DeActivate();
            return;
        }
        
        mKart = mCarComponent.transform;

        UpdatePositionRelativeToKart();

        animation.Play("Appear");
        animation.wrapMode = WrapMode.ClampForever;
        mTime = 0.0f;

        // With the default durations, the drop starts at 2.5 s, the stay at 3.5 s, the final
        // animation at 5.5 s and release at 6.5 s.
        mCubeDropStartTime = mTime + _CloudAppearDuration;
        mCubeStayStartTime = mCubeDropStartTime + _CubeDropDuration;
        mCubeDisappearStartTime = mCubeStayStartTime + _CubeStayDuration;
        mCubeDisappearDoneTime = mCubeDisappearStartTime + _CubeDisappearDuration;

        mPixieState = PixieStates.CLOUD_APPEAR;

        // play powerup sound
        if (SoundManager.pInstance != null && mCarComponent != null && mCarComponent.pType == Vehicle.Type.USER)
        {
            SoundManager.pInstance.PlayPowerupFeedback(false);
        }

    }

    public void DeActivate()
    {
        if (_IceCubeTransform != null)
        {
            _IceCubeTransform.parent = mStartingIceCubeParent;
            _IceCubeTransform.gameObject.SetActiveRecursively(false);
        }

        if (mCarComponent != null)
            mCarComponent.ResetCurrentPowerup();

        mTime = 0.0f;

        mPixieState = PixieStates.NONE;
        gameObject.SetActiveRecursively(false);
        PrefabManager.pInstance.Done(PowerupType.FROST_BLOCK, mPowerupTransform);
    }
    #endregion

    #region Private functions
    private void UpdatePositionRelativeToKart()
    {
        Vector3 pos = mKart.position;
        // The whole object hovers _YDisplacement units above the kart, which is 5 by default.
        pos.y += _YDisplacement;
        mTransform.position = pos;

        mTransform.rotation = mKart.rotation;
    }
    #endregion

    #region Game loop functions
    public void LateUpdate()
    {
        // LateUpdate keeps running while the component is enabled, so NONE releases the object
        // here.
        if (mPixieState == PixieStates.NONE)
        {
            DeActivate();
            return;
        }

        // A null kart means Activate returned early, so the timeline does not advance.
        if (mKart == null)
            return;

        mTime += Time.deltaTime;

        UpdatePositionRelativeToKart();

        if (mPixieState == PixieStates.CLOUD_APPEAR && mTime > mCubeDropStartTime)
        {
            mPixieState = PixieStates.CLOUD_DROP_ICE_CUBE;
            _IceCubeTransform.gameObject.SetActiveRecursively(true);

            // Parenting to the kart makes the cube follow it; the drop then animates
            // localPosition.
            _IceCubeTransform.parent = mKart;
            _IceCubeTransform.position = _CloudTransform.position;

            // The vertical gap from the kart to the cloud is recorded, and the drop interpolates
            // this offset down to 0.
            mStartingYDiff = _CloudTransform.position.y - mKart.position.y;
            
			animation.wrapMode = WrapMode.Loop;
			animation.Play("Idle");

            _IceCubeTransform.animation.wrapMode = WrapMode.Loop;
            _IceCubeTransform.animation.Play("Idle");

            // play powerup sound
            if (SoundManager.pInstance != null && mCarComponent.pType == Vehicle.Type.USER)
            {
                SoundManager.pInstance.PlayPowerupSound(PowerupType.FROST_BLOCK, mCarComponent.pPlayerId, 0, false);
            }
        }

        if (mPixieState == PixieStates.CLOUD_DROP_ICE_CUBE)
        {
            // The car's powerup and brake constant are written every frame for as long as the cube
            // is falling.
            mCarComponent.pCurrentPowerUpOnMe = PowerupType.FROST_BLOCK;
            mCarComponent.pBrakeConstant = 20.0f;
            float diff = mTime - mCubeDropStartTime;
            // With the defaults at mTime 3.0, diff is 0.5 and per is 0.5, so the cube is at half
            // scale and half of the starting height. Mathf.Lerp clamps per, so the frame that
            // overshoots 1 stays at the end values.
            float per = diff / _CubeDropDuration;
            _IceCubeTransform.localScale = Vector3.one * Mathf.Lerp(_CubeDropStartScale, _CubeDropEndScale, per);

            float mult = Mathf.Lerp(mStartingYDiff, 0, per);
            _IceCubeTransform.localPosition = Vector3.up * mult;

            if (mTime > mCubeStayStartTime)
            {
                mPixieState = PixieStates.ICE_CUBE_STAY;
                // The cloud begins to vanish when the cube lands.
                animation.wrapMode = WrapMode.ClampForever;
                animation.Play("Disappear");
            }
        }

        if (mPixieState == PixieStates.ICE_CUBE_STAY)
        {
            // turn off cloud at the right time
            if ((mTime - mCubeStayStartTime) > mCloudDisappearAnimLength)
                _CloudTransform.gameObject.SetActiveRecursively(false);

            if (mTime > mCubeDisappearStartTime)
            {
                mPixieState = PixieStates.ICE_CUBE_DISAPPEAR;
                _IceCubeTransform.animation.wrapMode = WrapMode.ClampForever;
                _IceCubeTransform.animation.Play("Play");

                // 2nd powerup sound
                if (SoundManager.pInstance != null && mCarComponent.pType == Vehicle.Type.USER)
                {
                    SoundManager.pInstance.PlayPowerupSound(PowerupType.FROST_BLOCK, mCarComponent.pPlayerId, 1, false);
                }
            }
        }

        if (mPixieState == PixieStates.ICE_CUBE_DISAPPEAR)
        {
            // The final animation gets _CubeDisappearDuration seconds before release.
            if (mTime > mCubeDisappearDoneTime)
            {
                _IceCubeTransform.parent = mStartingIceCubeParent;
                DeActivate();
            }
        }
    }
    #endregion
}
