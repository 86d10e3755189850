/*
 * Drives the Wii on-screen keyboard. It opens the keyboard at start and calls WiiKeyboard.Show on
 * every GUI pass until the state is CLOSED, storing the entered text on OK. Once closed, a button
 * reopens it with default text, a tooltip, an 8-character limit and captions, and a label shows
 * the last entered name.
 */
using UnityEngine;

public class UiWiiKeyboard : MonoBehaviour
{
    string mEnteredName = "";
    public string pEnteredName
    {
        get { return mEnteredName; }
    }
    // Use this for initialization
    void Start()
    {
        WiiKeyboard.Initialize();
        mEnteredName = "";
        WiiKeyboard.state = WiiKeyboard.State.VISIBLE;
        // The first result is handled the same way as in OnGUI; any other result leaves the state
        // VISIBLE.
        WiiKeyboard.Result result = WiiKeyboard.Show();
        switch (result)
        {
            case WiiKeyboard.Result.CANCEL:
                WiiKeyboard.state = WiiKeyboard.State.CANCELLED;
                break;
            case WiiKeyboard.Result.OK:
                mEnteredName = WiiKeyboard.inputString;
                WiiKeyboard.state = WiiKeyboard.State.CLOSED;
                break;
            default:
                break;
        }
    }

    void Update()
    {
    }

    void OnGUI()
    {
        // Any state other than CLOSED, CANCELLED included, keeps calling Show on the next pass.
        if (WiiKeyboard.state != WiiKeyboard.State.CLOSED)
        {
            WiiKeyboard.Result result = WiiKeyboard.Show();
            switch (result)
            {
                case WiiKeyboard.Result.CANCEL:
                    WiiKeyboard.state = WiiKeyboard.State.CANCELLED;
                    break;
                case WiiKeyboard.Result.OK:
                    mEnteredName = WiiKeyboard.inputString;
                    WiiKeyboard.state = WiiKeyboard.State.CLOSED;
                    break;
                default:
                    break;
            }
        }
        else
        {
            Rect buttonRect = new Rect(0, 0, 200, 25);
            bool buttonDown = GUI.Button(buttonRect,
                                                    "Toggle Keyboard[" +
                                                    WiiKeyboard.state. ToString() + 
                                                    "]");
            // The state is always CLOSED in this branch, so a button press is enough to reopen the
            // keyboard with these settings.
            if (buttonDown && (WiiKeyboard.state == WiiKeyboard.State.CLOSED))
            {
                WiiKeyboard.state = WiiKeyboard.State.VISIBLE;
                WiiKeyboard.inputString = "Default";
                WiiKeyboard.tooltip = "Enter Your Name";
                WiiKeyboard.stringLimit = 8;
                WiiKeyboard.okVisible = true;
                WiiKeyboard.cancelVisible = true;
                WiiKeyboard.SetOKCaption("Confirm");
                WiiKeyboard.SetCancelCaption("Cancel");
            }
            //Show the last entered name
            if (mEnteredName.Length > 0)
            {
                Rect entryRect = new Rect(0, 55, 200, 45);
                GUI.Label(entryRect,
                            "You've entered:" + mEnteredName);
            }
        }
    }
}
