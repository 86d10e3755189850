/*
 * Credits screen: the close button ends the scroll early, and the cursor is kept hidden while the
 * screen is enabled. EndScroll disables both this UI and the UiCreditsScroll component on
 * PfUiCreditsScroll. UiCreditsScroll also calls EndScroll when its text has scrolled off.
 */
using System;
using UnityEngine;


public class UiCredits : UiInterface 
{
    [NonSerialized]
    public UiCreditsScroll mScroll = null;

    // Use this for initialization
    void Start()
    {
        UiItem Close = FindItem("CloseBtn");
        Close.SetInteractive(true);
    }
    public override void ProcessClicked(UiItem item)
    {
        if (item.GetName() == "CloseBtn")
        {
            EndScroll();
        }
        base.ProcessClicked(item);
    }
    public override void Update()
    {
        if(WiiCursorManager.pShowCursor)
        {
            WiiCursorManager.pShowCursor = false;    
        }
        base.Update();
    }
    public virtual void EndScroll()
    {
        enabled = false;

        UiCreditsScroll creditScroll = (UiCreditsScroll)GameObject.Find("PfUiCreditsScroll").GetComponent("UiCreditsScroll");
        creditScroll.enabled = false;
    }
}
