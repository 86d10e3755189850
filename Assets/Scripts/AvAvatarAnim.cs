/*
 * Drives this object's Animation component from an AvAvatarAnimation settings object. Animate
 * applies an optional part-name filter and then plays or cross-fades the named clip. It applies
 * whichever of wrap mode, speed, start offset and layer are enabled by mask, and then starts a
 * coroutine for the first matching event entry. That coroutine waits until playback passes each
 * entry's time and sends the event to a target object by message. UpdateAnimationSettings
 * reapplies the same settings to a clip without restarting it or its events.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimData
{
    /// <summary>
    /// Clip time in seconds to wait for. Entries are handled in array order, so an entry whose time
    /// is already behind the clip fires at once.
    /// </summary>
    public float _Time;
    public string _DataString;
    public int _ID;
}

[System.Serializable]
public class AvAvatarAnimEvent
{
    /// <summary>
    /// Clip name compared with the name given to Animate; an entry with a null _Target never
    /// starts.
    /// </summary>
    public string _Animation;

    public AnimData[] _Times;

    /// <summary>
    /// Method name passed to SendMessage on _Target, which receives this event object as its
    /// argument.
    /// </summary>
    public string _Function;

    public GameObject _Target;
    public GameObject _Parent;

    /// <summary>
    /// Set to the entry being sent just before each SendMessage, so the receiver can read which
    /// time fired.
    /// </summary>
    [System.NonSerialized]
    public AnimData mData;
}

public class AvAvatarAnim : MonoBehaviour
{
    public AvAvatarAnimEvent[] _Events;

    void Start()
    {
    }

    public void StopAnimation()
    {
        animation.Stop();
    }

    public void StopAnimation(string inName)
    {
        animation.Stop(inName);
    }

    public void Animate(AvAvatarAnimation inSettings)
    {
        // if this is an int specific animation, check that this object should play it
        if ((inSettings.IsEnabled(AvAvatarAnimationMask.INT_SPECIFIC_ANIMATION_MASK))
            && (inSettings.mPartList != null))
        {
            // With the mask on and a list given, the clip plays only if this object's name is in
            // the list; a null list skips the filter.
            bool foundMatch = false;
            foreach (string part in inSettings.mPartList)
            {
                if (part == base.name)
                {
                    foundMatch = true;
                    break;
                }
            }

            if (!foundMatch)
            {
                return;
            }
        }

        // if this animation is invalid, do nothing
        if (animation[inSettings.mName] == null)
        {
            return;
        }

        // set the animation
        if ((inSettings.mFadeLength > 0.0f)
            && inSettings.IsEnabled(AvAvatarAnimationMask.FADE_ANIMATION_MASK))
        {
            // Cross-fades only when the fade mask is on and the length is positive; otherwise Play
            // starts the clip at once.
            animation.CrossFade(inSettings.mName, inSettings.mFadeLength);
        }
        else
        {
            animation.Play(inSettings.mName);
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.WRAP_MODE_ANIMATION_MASK))
        {
            animation[inSettings.mName].wrapMode = inSettings.mWrapMode;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.SPEED_ANIMATION_MASK))
        {
            if ((inSettings.mSpeed == float.NegativeInfinity) ||
                (inSettings.mSpeed == float.PositiveInfinity) ||
                     (Mathf.Abs(inSettings.mSpeed) < float.Epsilon))
            {
                // Infinite or near-zero speeds become 0, and the value is written back into the
                // caller's settings object.
                inSettings.mSpeed = 0;
            }

            animation[inSettings.mName].speed = inSettings.mSpeed;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.OFFSET_ANIMATION_MASK))
        {
            // The offset is a fraction of the clip length: offset 0.5 on a 2-second clip sets time
            // to 1.0.
            float animLength = animation[inSettings.mName].length;

            // check that the animation length is valid!
            if ((animLength == float.NegativeInfinity) ||
                (animLength == float.PositiveInfinity) ||
                     (Mathf.Abs(animLength) < float.Epsilon))
            {
                // Only logs; the same length is still used below.
                Debug.LogError("ERROR: Animation " + inSettings.mName + " on " + gameObject.name + " has an invalid length!!");
            }

            // check if the animatoin is reversed
            if ((animation[inSettings.mName].speed < 0.0f) && (inSettings.mOffset == 0.0f))
            {
                // A reversed clip with zero offset starts from its end. For example, speed -1 on a
                // 3-second clip sets time to 3.
                animation[inSettings.mName].time = animLength;
            }
            else
            {
                animation[inSettings.mName].time = inSettings.mOffset * animLength;
            }
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.LAYER_ANIMATION_MASK))
        {
            animation[inSettings.mName].layer = inSettings.mLayer;
        }

        // Runs last, so the coroutine sees the clip already playing with its final time and speed.
        StartAnimationEventProcessing(inSettings.mName);
    }

    public void UpdateAnimationSettings(AvAvatarAnimation inSettings)
    {
        // if this is an int specific animation, check that this object should play it
        if ((inSettings.IsEnabled(AvAvatarAnimationMask.INT_SPECIFIC_ANIMATION_MASK))
            && (inSettings.mPartList != null))
        {
            bool foundMatch = false;
            foreach (string part in inSettings.mPartList)
            {
                if (part == base.name)
                {
                    foundMatch = true;
                    break;
                }
            }

            if (!foundMatch)
            {
                return;
            }
        }

        // if this animation is invalid, do nothing
        if (animation[inSettings.mName] == null)
        {
            return;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.WRAP_MODE_ANIMATION_MASK))
        {
            animation[inSettings.mName].wrapMode = inSettings.mWrapMode;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.SPEED_ANIMATION_MASK))
        {
            if ((inSettings.mSpeed == float.NegativeInfinity) ||
                (inSettings.mSpeed == float.PositiveInfinity) ||
                     (Mathf.Abs(inSettings.mSpeed) < float.Epsilon))
            {
                inSettings.mSpeed = 0;
            }

            animation[inSettings.mName].speed = inSettings.mSpeed;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.OFFSET_ANIMATION_MASK))
        {
            // Unlike Animate, this has no length check and no reversed-clip case, so offset 0 puts
            // a reversed clip at time 0.
            animation[inSettings.mName].time = inSettings.mOffset * animation[inSettings.mName].length;
        }

        if (inSettings.IsEnabled(AvAvatarAnimationMask.LAYER_ANIMATION_MASK))
        {
            animation[inSettings.mName].layer = inSettings.mLayer;
        }
    }

    void StopAnimatingEventProcessing()
    {
        // Stopping by name only affects coroutines started by name, as
        // StartAnimationEventProcessing does.
        StopCoroutine("ProcessAnimationEvents");
    }

    void StartAnimationEventProcessing(string inAnimName)
    {
        // Scans in array order and starts at most one coroutine, for the first entry whose target
        // is set and whose name matches.
        foreach (AvAvatarAnimEvent animEvent in _Events)
        {
            if ((animEvent._Target != null) && animEvent._Animation == inAnimName)
            {
                // Ends any sequence still running, so events pending from an earlier clip are
                // dropped.
                StopCoroutine("ProcessAnimationEvents");
                StartCoroutine("ProcessAnimationEvents", animEvent);
                break;
            }
        }

    }

    public IEnumerator ProcessAnimationEvents(AvAvatarAnimEvent inEvent)
    {
        AnimData[] times = inEvent._Times;
        int count = times.Length;
        int i = 0;
        while (i < count)
        {
            AnimData time = times[i];
            // Waits a frame at a time. If the clip stops playing first, the loop exits and this
            // entry and each later one fire without waiting.
            while ((time._Time > animation[inEvent._Animation].time)
                && animation.IsPlaying(inEvent._Animation))
            {
                yield return 0;
            }

            // Checked per entry because the target can be destroyed during the wait.
            if (inEvent._Target != null)
            {
                inEvent.mData = time;
                // The same event object is sent each time; only mData changes between sends.
                inEvent._Target.SendMessage(inEvent._Function, inEvent);
            }

            i++;
        }
    }

    void StopProcessAnimationEvents()
    {
        StopCoroutine("ProcessAnimationEvents");
    }
}
