/*
 * Screen that lists the player's unlocked secret codes. OnEnable plays the intro voice-over and
 * builds a newline-separated list of each code whose profile flag is set, in _PlayerUnlockData
 * order. Back stops the voice-over pool and returns to the main menu. The cursor is hidden on
 * enable and again every frame.
 */
using UnityEngine;

public class UiUnlockCodes : UiTabButton
{
    public AudioClip _IntroVO = null;
    private UiItem mCodesTxt = null;

    public override void Awake()
    {
        base.Awake();
        mCodesTxt = FindItem("TxtCodes");
    }

    public override void ProcessClicked(UiItem item)
    {
        if (item.GetName() == "BtnBack")
        {
            SnChannel.StopPool("VO_Pool");
            this.enabled = false;
            UiMainMenu.pInstance.enabled = true;
            UiMainMenu.pInstance.Show(true);
        }
    }
    
    public override void Update()
    {
        base.Update();

        if (WiiCursorManager.pShowCursor == true)
            WiiCursorManager.pShowCursor = false;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        //VO
        PlayVO();

        int codecount = 0;
        string codes = "";
        int i = 0; 

        //We have to use a for loop for ordering

        for (i = 0; i < UnlockCodes.pInstance._PlayerUnlockData.Length; i++)
        {
            // Flags and code entries share the index i, so pUnlockedSecretCodes must have at least
            // as many entries as _PlayerUnlockData.
            if (PlayerData.pProfileData.pUnlockedSecretCodes[i])
            {
                codes = codes + UnlockCodes.pInstance._PlayerUnlockData[i]._Code + "\n";
                codecount++;
            }
        }



        // With no codes unlocked, a fixed message replaces the empty list.
        if (codecount > 0)
            mCodesTxt.SetText(codes);
        else
            mCodesTxt.SetText("Nothing Unlocked Yet.");


        WiiCursorManager.pShowCursor = false;
    }

    void PlayVO()
    {
        if (_IntroVO != null)
            SnChannel.Play(_IntroVO, "VO_Pool", true, gameObject);
    }

}
