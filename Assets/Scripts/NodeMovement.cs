/*
 * Moves an object along PathManager's node paths while its State is FORWARD or BACKWARD; IDLE does
 * nothing. Path 0 is treated as a loop, while a side path (any other id) returns to path 0 at the
 * resume node going forward or at the start node going backward. Each frame DoMovement steps
 * toward the current node and uses a dot-product test to decide when to advance. MoveToNextNode
 * then picks the next node, writes it back to the target car and plans a timed rotation.
 * SetMovementParam copies the path state from a PhysCar.
 */
using UnityEngine;

public class NodeMovement : MonoBehaviour
{
    public enum State
    {
        IDLE,
        FORWARD,
        BACKWARD,
    }

    protected PhysCar mTargetPhysCar;
    protected Transform mTargetTransform;

    Vector3 mDestination = Vector3.zero;
    Vector3 mDirection = Vector3.zero;

    float mSpeedFactor;
    float mTimeRequired;
    float mTimeSinceRotStarted;

    protected float mMovementSpeed = 5;
    protected float mRotationSpeed = 5;
    /// <summary>
    /// Height above each node that the object aims for.
    /// </summary>
    protected float mHeightOffset = 5;

    protected int mCurrentWaypointIdx;
    protected int mResumeNode;
    protected int mStartNode;
    protected int mCurrentPathID;

    Quaternion mStartRotation = Quaternion.identity;
    Quaternion mEndRotation = Quaternion.identity;

    public State mState = State.IDLE;

    public int pCurrentPathID
    {
        get { return mCurrentPathID; }
        set { mCurrentPathID = value; }
    }

    public int pResumeNode
    {
        get { return mResumeNode; }
        set { mResumeNode = value; }
    }

    public int pStartNode
    {
        get { return mStartNode; }
        set { mStartNode = value; }
    }

    public int NextWaypointIdx()
    {
        int idx = mCurrentWaypointIdx + 1;
        // Wraps only when idx equals the node count exactly. With 10 nodes and a current index of
        // 9, path 0 gives 0 and a side path gives mResumeNode.
        if (idx == PathManager.GetNodeCount(mCurrentPathID))
        {
            if (pCurrentPathID == 0)
            {
                idx = 0;
            }
            else
            {
                idx = mResumeNode;
            }                
        }

        return idx;
    }

    public int PrevWaypointIdx()
    {
        int idx = mCurrentWaypointIdx - 1;
        // On a side path index 0 is treated as the wrap point, so node 0 itself is never returned there.
        if ((idx == 0 && pCurrentPathID != 0) || idx < 0)
        {
            // For example, with 10 nodes on path 0 and a current index of 0, the result is 9.
            if (pCurrentPathID == 0)
            {
                idx = PathManager.GetNodeCount(mCurrentPathID) - 1;
            }
            else
            {
                idx = mStartNode;
            }
        }

        return idx;
    }

    protected void DoMovement()
    {
        Vector3 position = transform.position;
        Vector3 destination = GetWayPointAt(mCurrentWaypointIdx) + Vector3.up * mHeightOffset;
        Vector3 dir = destination - position;

        dir.Normalize();
        position += dir * mMovementSpeed * Time.deltaTime;

        transform.position = position;
        // The slerp at the end of the method overwrites this lerp, so each frame's final rotation
        // comes from the planned turn.
        transform.rotation = Quaternion.Lerp(transform.rotation, PathManager.GetNodeRot(pCurrentPathID, mCurrentWaypointIdx), mRotationSpeed * Time.deltaTime);

        int nextNodeID = (mState == State.FORWARD) ? NextWaypointIdx() : PrevWaypointIdx();

        Vector3 vehicleToNodeDir = position - destination;
        // Heights are zeroed so the height offset plays no part in the passing test, which
        // compares positions on the horizontal plane only.
        vehicleToNodeDir.y = 0.0f;
        Vector3 nextnodeToNodeDir = GetWayPointAt(nextNodeID) - destination;
        nextnodeToNodeDir.y = 0.0f;

        // we want a +ve dot product and as we get near , length of nextnodeToNodeDir will get shorter and 
        // dot product will get near zero.
        if (Vector3.Dot(vehicleToNodeDir, nextnodeToNodeDir) >= 0)
        {
            // Also advances when the dot product is exactly zero, that is, when the object lies on
            // the plane through the node that is perpendicular to the next leg.
            MoveToNextNode();
        }

        mTimeSinceRotStarted += Time.deltaTime;
        mSpeedFactor = mTimeSinceRotStarted / mTimeRequired;
        transform.rotation = Quaternion.Slerp(mStartRotation, mEndRotation, mSpeedFactor);
    }

    public virtual void Update()
    {
        if (mState != State.IDLE)
        {
            DoMovement();
        }
    }

    public Vector3 GetWayPointAt(int index)
    {
        return PathManager.GetNodePosition(pCurrentPathID, index);
    }

    public virtual void SetMovementParam(PhysCar inCar)
    {
        enabled = true;
        mCurrentPathID = inCar.pCurrentPathID;
        mCurrentWaypointIdx = inCar.pCurrentWaypointIdx;
        mResumeNode = inCar.pResumeNode;
        mStartNode = inCar.pStartNode;

        // This overload copies only the path state and places the object 3 units ahead of the car
        // and 1 unit up, facing the car's direction. It sets neither the state nor the target car,
        // and MoveToNextNode reads the target car.
        transform.position = inCar.transform.position + inCar.transform.forward * 3.0f + Vector3.up * 1.0f;
        transform.forward = inCar.transform.forward;
    }

    public virtual void SetMovementParam(PhysCar inCar, State state)
    {
        enabled = true;
        mState = state;
        // MoveToNextNode needs the target car: it writes the index back to it and reads node
        // positions and rotations through it.
        mTargetPhysCar = inCar;
        mTargetTransform = inCar.transform;
        mCurrentPathID = inCar.pCurrentPathID;
        mCurrentWaypointIdx = inCar.pCurrentWaypointIdx;
        mResumeNode = inCar.pResumeNode;
        mStartNode = inCar.pStartNode;
    }

    void MoveToNextNode()
    {
        if (mState == State.FORWARD)
        {
            mCurrentWaypointIdx++;

            if (pCurrentPathID == 0 && mCurrentWaypointIdx == PathManager.GetNodeCount(pCurrentPathID))
            {
                mCurrentWaypointIdx = 0;
            }
            else if (pCurrentPathID != 0 && mCurrentWaypointIdx >= PathManager.GetNodeCount(pCurrentPathID) - 1)
            {
                mCurrentWaypointIdx = mResumeNode;
                pCurrentPathID = 0;
            }
        }
        else
        {
            mCurrentWaypointIdx--;

            if (pCurrentPathID == 0 && mCurrentWaypointIdx < 0)
            {
                mCurrentWaypointIdx = PathManager.GetNodeCount(pCurrentPathID) - 1;
            }
            else if (pCurrentPathID != 0 && mCurrentWaypointIdx == 0)
            {
                // Going backward on a side path, reaching index 0 jumps to mStartNode on path 0.
                mCurrentWaypointIdx = mStartNode;
                pCurrentPathID = 0;
            }
        }

        mTargetPhysCar.pCurrentWaypointIdx = mCurrentWaypointIdx;
        mDestination = mTargetPhysCar.GetWayPointAt(mCurrentWaypointIdx);
        mDestination.y += mHeightOffset;

        mDirection = mDestination - transform.position;
        mDirection.Normalize();

        // Rotation time matches travel time. For example, 20 units at the default speed of 5 gives
        // a 4 s turn.
        mTimeRequired = Vector3.Distance(transform.position, mDestination) / mMovementSpeed;
        mStartRotation = transform.rotation;
        mEndRotation = mTargetPhysCar.GetWayPointRotation(mCurrentWaypointIdx);
        mTimeSinceRotStarted = 0;
        mSpeedFactor = 0;
    }
}
