/*
 * Runs the startup splash screen. Each frame it shows the remote or classic-controller prompt
 * according to the first controller's type and pulses the prompts' scale. An A press loads
 * GameMenu. The intro voice and talk animation start after one second without an error.
 */
using UnityEngine;

public class UiStartup : UiInterface
{
    UiItem mRemoteAButton;
    UiItem mClassicAButton;
    UiItem mAnimPressA;

    bool mIsScaleIn = false;
    bool mIsVoPlaying = false;
    float mDelayTime = 0.0f;

    public AudioClip _FrankieIntroVO;
    public GameObject _PetFrankie;

    public override void Awake()
    {
        base.Awake();

        WiiDebugStats.pEnabled = true;

        // When reset is enabled, the component disables itself so Update never runs, and the main
        // camera is turned off.
        if (RsResourceManager.IsResetEnabled())
        {
            enabled = false;
            Camera.mainCamera.enabled = false;
        }
    }

    public override void Start()
    {
        base.Start();

        WiiInputControl.SetDeviceTypes();

        mRemoteAButton = FindItem("ARemote");
        mClassicAButton = FindItem("AClassic");
        // Requires a "Splash" item with an "AniPressA" child.
        mAnimPressA = FindItem("Splash").FindChildItem("AniPressA");
    }

    public override void Update()
    {
        base.Update();

        // The frame check against the inherited mClickProcessedFrame keeps a press from being
        // handled in a frame whose click was already processed.
        if (DelayInput.HasTimeElapsed() && (Time.frameCount != mClickProcessedFrame) && WiiInputControl.WiiCheckForButtonDown(0, WiiButton.ClassicA, WiiButton.A, KeyCode.A))
        {
            // have at least 40 frames gone by (1 sec) so we can consume the input
            if (Time.frameCount > 40)
            {
                // The menu loads only while pControllerNum is -1. In the editor the Wii message
                // check is skipped.
                if ((UiGenericDB.pControllerNum == -1))
                {
                    if (Application.isEditor)
                    {
                        Camera.mainCamera.enabled = false;
                        RsResourceManager.LoadLevel("GameMenu");
                    }
                    else if ((WiiManager.pWiiMessage == WiiMessageType.eNone))
                    {
                        Camera.mainCamera.enabled = false;
                        RsResourceManager.LoadLevel("GameMenu");
                    }
                }
            } 
        }

        // Only controller slot 0 decides which prompt is shown.
        if (WiiInputControl.mInputDevTypeInfo[0].pValue == (uint)WiiControllerTypes.WII_REMOTE_WITH_EXT)
        {
            // Visibility is changed only when it differs, so SetVisibility is not called every
            // frame.
            if (mRemoteAButton.IsVisible())
            {
                mRemoteAButton.SetVisibility(false);
            }

            if (!mClassicAButton.IsVisible())
            {
                mClassicAButton.SetVisibility(true);
            }
        }
        else
        {
            if (!mRemoteAButton.IsVisible())
            {
                mRemoteAButton.SetVisibility(true);
            }

            if (mClassicAButton.IsVisible())
            {
                mClassicAButton.SetVisibility(false);
            }
        }

        AnimatePressA();

        if (!mIsVoPlaying)
        {
            //if theres an error do not play VO
            if (!WiiManager.pIsError)
            {
                // An error resets the delay, so the voice needs one unbroken second without an
                // error, and mIsVoPlaying keeps it from playing again.
                mDelayTime += Time.deltaTime;

                if (mDelayTime > 1.0f)
                {
                    PlayVO();

                    mIsVoPlaying = true;
                }
            }
            else
            {
                mDelayTime = 0.0f;
            }
        }
    }

    void AnimatePressA()
    {
        // A new scale starts only while pScaleTimer is 0. mIsScaleIn flips each time, so the
        // prompts swing between scale 1 and 1.2 over 0.7 seconds per step.
        if (mAnimPressA.pScaleTimer == 0.0f)
        {
            Vector3 startScale = Vector3.one;
            Vector3 endScale = startScale * 1.2f;

            if (!mIsScaleIn)
            {
                mIsScaleIn = true;

                mAnimPressA.ScaleTo(startScale, endScale, 0.7f);
                mRemoteAButton.ScaleTo(startScale, endScale, 0.7f);
                mClassicAButton.ScaleTo(startScale, endScale, 0.7f);
            }
            else
            {
                mIsScaleIn = false;

                mAnimPressA.ScaleTo(endScale, startScale, 0.7f);
                mRemoteAButton.ScaleTo(endScale, startScale, 0.7f);
                mClassicAButton.ScaleTo(endScale, startScale, 0.7f);
            }
        }
    }

    public override void ProcessClicked(UiItem item)
    {
        base.ProcessClicked(item);
    }

    void OnSnEnd(SnEvent snEvent)
    {
        // Puts the pet back on its Idle clip, the counterpart to the Talk clip started in PlayVO.
        if (_PetFrankie != null)
        {
            _PetFrankie.animation.Play("Idle");
        }
    }

    void PlayVO()
    {
        if (_FrankieIntroVO != null)
        {
            // Each clip is null-checked on its own, so the pet can still talk without a voice
            // clip.
            SnChannel.Play(_FrankieIntroVO, "VO_Pool", true, gameObject);
        }

        if (_PetFrankie != null)
        {
            _PetFrankie.animation.Play("Talk");
        }
    }
}
