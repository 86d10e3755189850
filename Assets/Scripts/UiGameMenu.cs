using UnityEngine;

/// <summary>
/// Game menu to manipulate the game.
/// </summary>
public class UiGameMenu : UiInterface
{
	#region Private Fields
    /// <summary>
    /// Checks the wii state
    /// </summary>
    private bool mWaitingState = false;
    #endregion

    #region Private Static Fields
    /// <summary>
	/// Indicates the menu screen currently in play.
	/// </summary>
	private static PersistInt mMenuScreen = new PersistInt("Fu_mMenuScreen", (int)MenuScreen.NONE);
    #endregion

    /// <summary>
    /// The menu screen is kept as an int in a PersistInt and cast to and from MenuScreen.
    /// </summary>
    public static MenuScreen pMenuScreen
    {
        get
        {
            return (MenuScreen)mMenuScreen.pValue;
        }

        set
        {
            mMenuScreen.pValue = (int)value;
        }
    }

    #region Public Methods
    public override void Start()
    {
        base.Start();
        WiiMoviePlayer.Stop();
    }

	/// <summary>
	/// Initialize references.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

        // Destroy the load screen
        RsResourceManager.DestroyLoadScreen();
        // Clickables stay globally inactive while this menu is enabled; OnDisable turns them back
        // on.
        ObClickable.pGlobalActive = false;

		// Resets the controller count to one whenever this menu initializes.
		WiiInputControl.pNbControllers = 1;
        mWaitingState = false;
	}

    /// <summary>
    /// Disables the menu once the wii state changes while waiting.
    /// </summary>
	public override void Update()
	{
		base.Update();

        // Disables itself only once the Wii manager has loaded and its state is no longer
        // READY.
        if (mWaitingState && WiiManager.pIsLoaded && WiiManager.pWiiState != WiiState.READY)
        {
            enabled = false;
            mWaitingState = false;
        }
    }

    public void OnDisable()
    {
        ObClickable.pGlobalActive = true;
    }

    /// <summary>
    /// Respond to button presses.
    /// </summary>
    /// <param name="inItem">UiItem that was pressed</param>
    public override void ProcessClicked(UiItem inItem)
    {
        base.ProcessClicked(inItem);
    }
	#endregion
}
