using System;
using UnityEngine;

public class UiEffect
{
    float mDuration = 2.0f;
    float mElapsedTime;

    UiItem mTarget = null;
    EffectStyle mEffectStyle = EffectStyle.END;
    bool mActive = false;
    public float _FadeTime;
    public float _HoldTime;
    Color mColor = Color.white;

    //Whether this effect is active (will be updated in the Update)
    public bool pActive
    {
        get { return mActive; }
    }

    public EffectStyle pEffectStyle
    {
        get { return mEffectStyle; }
    }

    /// <summary>
    /// The item the effect is played on
    /// </summary>
    public UiItem pTarget
    {
        get { return mTarget; }
    }


    /// <summary>
    /// Create a specific effect on a target
    /// </summary>
    /// <param name="effectStyle">Effect Type</param>
    /// <param name="target">Target to start the effect</param>
    public UiEffect(EffectStyle effectStyle, UiItem target)
    {
        mEffectStyle = effectStyle;
        mTarget = target;
    }
    public UiEffect(EffectStyle effectStyle, UiItem target, float duration)
    {
        mEffectStyle = effectStyle;
        mTarget = target;
        mDuration = duration;
    }

    public void Update()
    {
        if (mTarget == null || mEffectStyle == EffectStyle.END || !mActive) return;

        mElapsedTime += Time.deltaTime;
        if (mEffectStyle == EffectStyle.FADE_OUT)
        {
            FadeOut();
        }
        else if (mEffectStyle == EffectStyle.FADE_IN)
        {
            FadeIn();
        }
        else if ( mEffectStyle == EffectStyle.FLICKER )
        {
            Flicker();
        }
    }

    public void Start()
    {
        if (mEffectStyle == EffectStyle.FADE_OUT ||
            mEffectStyle == EffectStyle.FADE_IN)
        {
            // For the fades, duration is the fade time after the hold, taken when the effect
            // starts, so _FadeTime must be set before Start.
            mDuration = _FadeTime;
        }
        mActive = true;
        if (mTarget != null)
        {
            mTarget.SetVisibility(true);
        }
    }

    public void FadeIn()
    {
        mColor.a = 0;
        if (mElapsedTime >= _HoldTime)
        {
            // Alpha rises from 0 once the hold ends and reaches 1 after mDuration (the fade time)
            // more seconds. For example, hold 1 and fade 1 reach full alpha at 2 s.
            mColor.a = (mElapsedTime - _HoldTime) / mDuration;
            if (mColor.a >= 1)
            {
                mActive = false;
            }
        }
        mTarget.SetBlendColor(mColor);

    }
    public void FadeOut()
    {
        mColor.a = 1;
        if (mElapsedTime >= _HoldTime)
        {
            mColor.a = 1.0f - ((mElapsedTime - _HoldTime) / mDuration);

            if (mColor.a <= 0)
            {
                mActive = false;
            }
        }
        mTarget.SetBlendColor(mColor);
    }
    /// <summary>
    /// mDuration counts down as the total lifetime; every _HoldTime seconds visibility is toggled,
    /// and at the end the target is left hidden.
    /// </summary>
    public void Flicker()
    {
        mDuration -= Time.deltaTime;
        if (mDuration <= 0)
        {
            mActive = false;
            mTarget.SetVisibility(false);
        }
        else if (mElapsedTime >= _HoldTime)
        {
            mElapsedTime = 0;
            mTarget.SetVisibility(!mTarget.IsVisible());
        }
    }
    public void Stop()
    {
    }
}
