/*
 * Draws a draggable, resizable in-game log window over a bounded text buffer. Awake must run first
 * because it creates the buffer, and WriteLine ignores any message that arrives before then.
 * WriteLine drops characters from the front so the text stays near _MaxLogLength. OnGUI draws the
 * window only while _Visible is set. Holding the window's "#" button starts a resize, which Update
 * follows with the mouse until the left button is released.
 */
using System.Text;
using UnityEngine;

public class UiLog : MonoBehaviour
{
    #region Fields (7)

    public int _WindowID = 0;
    public Rect _Rect = new Rect(100,100,100,100);
    public bool _Visible = false;
    public int _MaxLogLength = 5000;
    public int _Depth = 0;
    public GUISkin _Skin;

    private StringBuilder mLogStrings = null;
    private Vector2 mScrollPosition;
    private bool mSizing = false;

    #endregion Fields

    #region Methods (6)

    /// <summary>
    /// Writes an entry to the log
    /// </summary>
    public void WriteLine(string inMessage)
    {
        if(mLogStrings == null)
        {
            return;
        }

        if (mLogStrings.Length > 0)
        {
            // trim off front stuff if too much text in log
            int lengthToBe = mLogStrings.Length + inMessage.Length;
            if (lengthToBe > _MaxLogLength)
            {
                // Removes only the overflow. With a limit of 5000, a 4990-character buffer and a
                // 20-character message, the first 10 characters go.
                mLogStrings.Remove(0, Mathf.Min(mLogStrings.Length, lengthToBe - _MaxLogLength));
            }
        }

        mLogStrings.AppendLine(inMessage);
    }

    /// <summary>
    /// Clears the log
    /// </summary>
    public void Clear()
    {
        if(mLogStrings != null)
        {
            // Empties the text but keeps the buffer's capacity.
            mLogStrings.Length = 0;
        }
    }

    public virtual void Awake()
    {
        mLogStrings = new StringBuilder(_MaxLogLength);
    }

    public virtual void Update()
    {
        if (mSizing)
        {
            int mouseX, mouseY;
            Vector3 mouse = Input.mousePosition;
            mouseX = (int)mouse.x;
            // Mouse coordinates start at the bottom-left, while GUI rects start at the top-left,
            // so y is flipped before sizing.
            mouseY = Screen.height - (int)Input.mousePosition.y;
            // The window's bottom-right corner tracks the mouse while sizing.
            _Rect.width = mouseX - _Rect.x;
            _Rect.height = mouseY - _Rect.y;

            if (Input.GetMouseButtonUp(0))
            {
                mSizing = false;
            }
        }
    }

    public virtual void OnGUI()
    {
        if (_Visible)
        {
            GUI.skin = _Skin;
            GUI.depth = _Depth;
            _Rect = GUI.Window(_WindowID, _Rect, OnWindowGUI, "Log");
        }
    }

    private void OnWindowGUI(int inWindowID)
    {
        int leftMargin = 5;
        int topMargin = 20;

        Rect rect = new Rect(_Rect.width - 20, 0, 20, 16);
        if (GUI.Button(rect, "X"))
        {
            _Visible = false;
        }

        // RepeatButton is true on each frame it is held, so sizing starts while it is pressed.
        rect = new Rect(_Rect.width - 20, (int)_Rect.height - 20, 20, 20);
        if (GUI.RepeatButton(rect, "#"))
        {
            mSizing = true;
        }

        rect = new Rect(leftMargin, topMargin, _Rect.width - 20, _Rect.height - 20);

        GUILayout.BeginArea(rect);
        mScrollPosition = GUILayout.BeginScrollView(mScrollPosition);
        GUILayout.Label(mLogStrings.ToString());
        GUILayout.EndScrollView();
        GUILayout.EndArea();

        // Called last so the buttons above get mouse events before the window claims a drag.
        GUI.DragWindow();
    }

    private void OnWriteLine(object inObject)
    {
        WriteLine(inObject.ToString());
    }
    #endregion Methods
}
