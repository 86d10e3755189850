/*
 * Builds one centred text line per record of the tnCredits table and scrolls the panel upward
 * until it leaves the screen, then tells the parent UiCredits to end. Initialize links to the
 * parent and parses the text asset into tables. Each OnEnable lays the lines out again and
 * restarts the timer. LateUpdate moves the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// This class reads the credit information from the table 
// and creates text UI items, then scroll them

public class UiCreditsScroll : UiInterface
{
    public TextAsset _CreditsDataTextAsset = null;
    public GUISkin _PlainTextSkin = null;
    public GUISkin _BoldTextSkin = null;
    public GUISkin _BoldUnderlineTextSkin = null;

    UiCredits mMainUI = null;

    private Dictionary<String, UtTable> mMasterTables = null;
    private UtTable mCreditsTable = null;
    bool mScroll = false;
    float mTime = 0;
    public float _ScrollRate = 3.0f;
    int mHeight = 600;
    
    public override void Initialize()
    {
        Transform parent = transform.parent;
        mMainUI = (UiCredits)parent.gameObject.GetComponent("UiCredits");
        mMainUI.mScroll = this;
        mMasterTables = new Dictionary<String, UtTable>();
        UtDataIO.TableCollectionResAssign(_CreditsDataTextAsset.bytes, mMasterTables);
    }
    public void OnEnable()
    {
        StartCredits();
    }
    public void StartCredits()
    {
        // Returns without building anything if Initialize has not yet filled the tables.
        if(_CreditsDataTextAsset == null ||
            mMasterTables == null ) 
        {
            return;
        }

        mCreditsTable = mMasterTables["tnCredits"];
        int count = mCreditsTable.GetRecordCount();
        // The panel height is 60 plus 50 per line, so 10 records give 560. LateUpdate ends the
        // scroll once the panel top has passed this far above zero.
        mHeight = 60 + (count * 50);
        SetWidthHeight(800, mHeight, false);

        for (int i = 0; i < count; i++ )
        {
            // Lines are created only for records past the existing items. Enabling again reuses
            // the earlier lines and only resets their positions.
            if (i >= mItems.Count)
            {
                string tmpString = mCreditsTable.GetValue<string>(mCreditsTable.GetFieldIndex("tfString"), i);

                GUISkin skin = _PlainTextSkin;

                // An empty line keeps the plain skin without reading the style columns. Bold and
                // underline both equal to 1 select the bold-underline skin.
                if (tmpString != "")
                {
                    int bold = mCreditsTable.GetValue<int>(mCreditsTable.GetFieldIndex("tfBold"), i);
                    int underline = mCreditsTable.GetValue<int>(mCreditsTable.GetFieldIndex("tfUnderLine"), i);

                    if (bold == 1 && underline == 1)
                    {
                        skin = _BoldUnderlineTextSkin;
                    }
                    else if (bold == 1)
                    {
                        skin = _BoldTextSkin;
                    }else
                        skin = _PlainTextSkin;
                }

                // Lines are 50 apart starting at 10, so the fourth line (i = 3) sits at 160.
                float posY = (10.0f + (float)i * 50);

                UiText txt = new UiText(skin, tmpString, 400.0f, posY, new Rect(0, 0, 700.0f, 35.0f), 5);
                txt.SetCenterReg(true);
                AddItem(txt);
            }
            else // Already created UiText so move them up
            {
                float posY = (10.0f + (float)i * 50);
                UiItem txt = mItems[i];
                txt.SetPosition(400.0f, posY);
            }
        }
        // Set start position of credits UI
        SetPosition(_Pos.x,650.0f);

        mTime = 0;
        mScroll = true;
    }
    public override void Update()
    {
        base.Update();            
    }
    public void LateUpdate()
    {
        // In the editor this runs regardless of mScroll and of pending Wii messages.
        if ( (mScroll && WiiManager.pWiiMessage == WiiMessageType.None) || Application.isEditor)
        {
            mTime += Time.deltaTime;
            // With _ScrollRate 3 the panel rises 30 units per second from 650. For a height of 560
            // it ends after (650 + 560) / 30, about 40 seconds.
            float newPosY = (-10.0f*mTime*_ScrollRate) + 650.0f;

            if (newPosY < (-1*mHeight))
            {
                mScroll = false;
                mMainUI.EndScroll();
            }
            else
            {
                SetPosition(_Pos.x, newPosY);
            }
        }
    }	
}
