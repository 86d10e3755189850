/*
 * Watches the attached animation and, once it has been seen playing and then stopped, disables the
 * object's children once through GameUtilities.
 */
using UnityEngine;

public class ObAnimateAndDisappear : MonoBehaviour
{
    bool mIsAnimPlaying = false;

    void Update()
    {
        if (animation.isPlaying && !mIsAnimPlaying)
        {
            if (!mIsAnimPlaying)
            {
                mIsAnimPlaying = true;
            }
        }

        if (!animation.isPlaying && mIsAnimPlaying)
        {
           mIsAnimPlaying = false;
           GameUtilities.EnableChildrenRecursively(gameObject, false);
        }
    }
}
