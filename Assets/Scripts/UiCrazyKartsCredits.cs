using UnityEngine;

/// <summary>
/// The credits screen of "Crazy Karts" game.
/// </summary>
public class UiCrazyKartsCredits : UiCredits
{
	#region Private Fields
	/// <summary>
	/// Scrolling credits controlled by this screen.
	/// </summary>
	private UiCreditsScroll mCreditsScroll;

	/// <summary>
	/// Button that closes the credits.
	/// </summary>
	private UiItem mCloseButton;
	#endregion

	#region Public Methods
	/// <summary>
	/// Start scrolling on enable.
	/// </summary>
	private void OnEnable()
	{
        // OnEnable can run before Start, so references are fetched here too; without this the next
        // line would hit a null scroll component.
        GetReferences();
		mCreditsScroll.enabled = true;
	}

	/// <summary>
	/// Do update stuff.
	/// </summary>
	public override void Update()
	{
        base.Update();
		// While the base class reports the screen disabled, no button press may close the credits.
		if (_Disabled)
		{
		    return;
		}

	    // Only allow a player to exit the screen once the movie has finished
        if (UiGenericDB.pInstance.enabled == false && 
            WiiInputControl.WiiCheckForButtonDown(
            0, WiiButton.ClassicMinus | WiiButton.PlusClassic | WiiButton.ClassicB | WiiButton.ClassicUp | WiiButton.ClassicDown | WiiButton.ClassicLeft | WiiButton.ClassicRight,
            WiiButton.Minus | WiiButton.Plus | WiiButton.One | WiiButton.Two | WiiButton.B | WiiButton.Up | WiiButton.Down | WiiButton.Left | WiiButton.Right,
            WiiButton.Minus | WiiButton.Left | WiiButton.Up,
                KeyCode.B) && mCloseButton != null)
        {
            // Closing goes through the normal click path so the close button behaves the same as
            // when it is clicked directly.
            ProcessClicked(mCloseButton);
        }
	}

	/// <summary>
	/// End credits.
	/// </summary>
	public override void EndScroll()
	{
		base.EndScroll();
		// Reaching the end of the scroll returns to the main menu with no input from the player.
		GotoMenu();
	}

	/// <summary>
	/// Go back to the main menu.
	/// </summary>
	public void OnOKButton()
	{
		GotoMenu();
	}
	#endregion

    #region Private Methods
    /// <summary>
    /// Finds relevant references.
    /// </summary>
    private void GetReferences()
    {
        // Assets to be controlled by this object
        if (mCreditsScroll == null)
        {
            // Both references are fetched together, so a non-null scroll component means the close
            // button lookup has already run.
            mCreditsScroll = transform.GetComponentInChildren(typeof(UiCreditsScroll)) as UiCreditsScroll;
            mCloseButton = FindItem("CloseBtn");
        }
    }

	/// <summary>
	/// Move control to main menu.
	/// </summary>
	public void GotoMenu()
	{
        // This screen is disabled before the main menu is enabled, so only one of the two handles
        // input on the same frame.
        enabled = false;
        Show(false);
        UiMainMenu.pInstance.enabled = true;
        UiMainMenu.pInstance.Show(true);
	}

    /// <summary>
    /// Find game objects and store them for later use.
    /// </summary>
    public override void Start()
    {
        base.Start();
        GetReferences();
    }
	#endregion
}
