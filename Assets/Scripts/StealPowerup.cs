/*
 * Shows a stolen powerup as a token. It hovers in front of the victim's kart for _HoldDuration
 * seconds, then flies toward the receiver at _Speed units per frame until it is within 2 units. It
 * hovers at the receiver for another _HoldDuration, then adds the powerup to the receiver's
 * manager and deactivates. Activate sets both cars and starts the timer, and Update drives the
 * states using the one mElapsedTime, which is reset at each timed transition. The receiver's
 * pPowerupBeingStolen flag is cleared on delivery.
 */
using UnityEngine;

public class StealPowerup : MonoBehaviour
{
    #region Private members
    private enum State { AT_FROM, MOVING, AT_TO, NONE };
    private State mState = State.NONE;
    private PhysCar mFrom;
    private PhysCar mTo;
    private PowerupType mPowerupToGive;

    public float _HoldDuration = 3;
    public float _Speed = 1;
    public float _Height = 2.5f;
    /// <summary>
    /// This is the offset along the kart's forward axis; 0 places the token directly above the
    /// kart.
    /// </summary>
    public float _Distance = 0;

    private float mElapsedTime;

    #endregion

    #region Public functions
    public void Activate(PhysCar stealingFrom, PhysCar givingTo, PowerupType powerupToGive)
    {
        this.enabled = true;
        this.gameObject.SetActiveRecursively(this.enabled);
        mFrom = stealingFrom;
        mTo = givingTo;
        mPowerupToGive = powerupToGive;
        mElapsedTime = 0.0f;
        mState = State.AT_FROM;
    }
    #endregion

    #region Game loop functions
    void Update()
    {
        // The timer also runs while MOVING, where it is never checked; it is reset on arrival.
        mElapsedTime += Time.deltaTime;

        if (mState == State.AT_FROM)
        {
            if (mElapsedTime >= _HoldDuration)
            {
                mElapsedTime = 0;
                mState = State.MOVING;             // start moving towards givingTo object
            }
            else    // place it in front of cart it was taken from
            {
                Vector3 pos = mFrom.transform.position + mFrom.transform.forward * _Distance;
                pos.y += _Height;
                transform.position = pos;
            }
        }
        else if (mState == State.MOVING)
        {
            float dis = Vector3.Distance(transform.position, mTo.transform.position);
            if (dis < 2.0f)
            {
                mElapsedTime = 0;
                mState = State.AT_TO;
            }
            else
            {
                Vector3 dir = (mTo.transform.position - transform.position).normalized;
                // The step is not scaled by deltaTime, so at 60 frames per second a _Speed of 1
                // covers about 60 units per second.
                transform.position += dir * _Speed;
            }
        }
        else if (mState == State.AT_TO)
        {
            if (mElapsedTime >= _HoldDuration)
            {
                // The UI then shows whatever the manager reports as current after the add.
                mTo.pPowerupManager.AddPowerupOfType(mPowerupToGive);
                if(mTo.pUiGameInstance != null)
                {
                    mTo.pUiGameInstance.PlayPowerup(mTo.pPowerupManager.pCurrentPowerupType);
                }
                mTo.pPowerupBeingStolen = false;
                DeActivate();
            }
            else
            {
                Vector3 pos = mTo.transform.position + mTo.transform.forward * _Distance;
                pos.y += _Height;
                transform.position = pos;
            }
        }
    }

    public void DeActivate()
    {
        this.enabled = false;
        this.gameObject.SetActiveRecursively(this.enabled);
        mState = State.NONE;
    }
    #endregion
}
