/*
 * Turns player input into driving commands on the PhysCar of the same object each frame. Start
 * reads the player id from PhysCar and detects which Wii device that player holds, storing the
 * input style both locally and in the shared WiiInputControl table. Update then gates input:
 * nothing while paused, only spectator switching once eliminated, and no driving while the car is
 * disabled or a powerup is active. In the editor, keyboard keys drive the car and fire debug
 * actions. Elsewhere, ControllerInputs re-reads the style from the shared table and maps that
 * device's sticks and buttons to steer, accelerate, look-back, powerup and boost.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    const float	REMOTE_ACCEL_YTHRESH = 2.0f;

    /// <summary>
    /// Player index used for every WiiInput lookup and every shared style-table lookup; it is
    /// copied from PhysCar's player id in Start and is 0 until then.
    /// </summary>
    [System.NonSerialized] public uint mControlNum = 0;

    PhysCar mPhysCar = null;

    /// <summary>
    /// Starts as REMOTE but is overwritten by FindController and again each frame in
    /// ControllerInputs from the shared table, so the table value is the one that drives input.
    /// </summary>
    InputStyle mControlScheme = InputStyle.REMOTE;
	
	public InputStyle pControlScheme
	{
		get { return mControlScheme; 	}
	}

	void Start()
	{
		mPhysCar = GetComponent(typeof(PhysCar)) as PhysCar;
		// If the PhysCar is missing, setup stops here: mControlNum keeps its default 0 and no
		// device detection runs.
		if( mPhysCar == null)
		{
			Debug.LogError("PhysCar component not found.");
			return;		
		}
		
		// The player id must be set before FindController, since both the device lookup and the
		// table write index by it.
		mControlNum = mPhysCar.pPlayerId;
        FindController();
	}

    void FindController()
    {
        //returns a controller state struct
        //this struct contains all the states of a controller: buttons, accelerometers, and a reference
        //to the corresponding extension's struct for determining new states
        WiiRemote baseControllerState = WiiInput.GetControllerState(mControlNum);

        // Reset to UNKNOWN first so any device type not matched below leaves the scheme unknown
        // rather than keeping the REMOTE default.
        mControlScheme = InputStyle.UNKNOWN;

        switch (baseControllerState.deviceType)
        {
            case WiiDevType.WII_CLASSIC: mControlScheme = InputStyle.CLASSIC; break;
            case WiiDevType.WII_NUNCHUK: mControlScheme = InputStyle.NUNCHUK; break;
            case WiiDevType.WII_REMOTE: mControlScheme = InputStyle.REMOTE; break;
            // Both JLAP device types are driven with the plain remote mapping.
            case WiiDevType.JLAP_7INCH: mControlScheme = InputStyle.REMOTE; break;
            case WiiDevType.JLAP_10INCH: mControlScheme = InputStyle.REMOTE; break;
        }

        // An unrecognised device does not overwrite the shared table entry, so whatever style was
        // already stored there stays in effect for ControllerInputs.
        if (mControlScheme != InputStyle.UNKNOWN)
        {
            WiiInputControl.mInputStylesInfo[mControlNum].mInputStyle = mControlScheme;
        }
    }
	
	void KeyInputs()
	{
        // Brake
        if (Input.GetKey(KeyCode.Space))
        {
            // Brake is set explicitly true or false every frame, so releasing Space releases the
            // brake.
            mPhysCar.Brake(true);
        }
        else
            mPhysCar.Brake(false);

        // Steer
        mPhysCar.Steer( Input.GetAxis("Horizontal"));  

        // Accelerate
        mPhysCar.Accelerate( Input.GetAxis("Vertical"));  //   use input axis as default control - keybord/joystick

        // Pressing X fires the powerup once per press whether or not C is held; C on its own only
        // controls the rear view below.
        if ((Input.GetKey(KeyCode.C)) && (Input.GetKeyDown(KeyCode.X)))
        {
            mPhysCar.UsePowerup();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.X))
            {
                  mPhysCar.UsePowerup();
            }
        }

        if (Input.GetKey(KeyCode.C))
        {
			mPhysCar.LookBack( true );	
        }
        else
        {
			mPhysCar.LookBack( false );	
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
		    mPhysCar.Reset( false );	
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
			mPhysCar.OnCollectiblePickup( ObPickups.Type.POWERUP );
        }

        if (Input.GetKeyDown(KeyCode.O)) //Orbit.
        {
			mPhysCar.pCamera.pState = CarCamera.State.ORBIT;
        }

        if (Input.GetKeyDown(KeyCode.I))
        {		
			mPhysCar.DebugTest();
        }

		if (Input.GetKeyDown(KeyCode.F))
		{
			// Completes a lap for the first AI car in the shared list; this relies on at least one
			// AI car existing.
			AiManager.pAllAiCars[0].LapCompleted();
		}
		
        if (Input.GetKeyDown(KeyCode.L))
        {		
            // L simulates the current mode's progress event: a coin in collection races, a
            // checkpoint in time attack passing 10.0 and the current checkpoint count, and a lap
            // in any other mode.
            if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
            {
                mPhysCar.OnCollectiblePickup(ObPickups.Type.JSCOIN);
            }
            else if (GameManager.pGameMode == GameModes.TIMEATTACK)
            {
                // Testing reach a check point.
                mPhysCar.OnReachCheckPoint(10.0f, mPhysCar.pNumCheckPointsReached);
            }
            else
            {
			    mPhysCar.LapCompleted();
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            mPhysCar.PrevPowerup();
		}
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            mPhysCar.NextPowerup();
		}
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // Toggles path logging on the shared PathManager instance.
            PathManager.pInstance._Log = !PathManager.pInstance._Log;
        }

        // Boost follows the held state of B and is cleared on release.
        if (Input.GetKey(KeyCode.B))
        {
            mPhysCar.Boost(true);
        }
        else
        {
            mPhysCar.Boost(false);
        }
	}
	
	void ControllerInputs()
    {
        // Re-read every frame so a style written to the shared table elsewhere takes effect
        // without calling FindController again.
        mControlScheme = WiiInputControl.mInputStylesInfo[mControlNum].mInputStyle;

	    ReadDebugKeys();
		
        if( mControlScheme != InputStyle.UNKNOWN )
        {
            WiiRemote baseControllerState = WiiInput.GetControllerState(mControlNum);

            if (mControlScheme == InputStyle.REMOTE)
            {
                float vertOrientY = baseControllerState.verticalOrientation.y;

				// The y component of the remote's vertical orientation is passed straight through
				// as the steering value.
				mPhysCar.Steer(vertOrientY);
                
                // Accelerate
                if (baseControllerState.GetButton(WiiButton.Two))
                {
                    // Two accelerates and One reverses; if both are held, Two wins because it is
                    // checked first, and with neither held acceleration is set to 0.
                    mPhysCar.Accelerate(1.0f);
                }
                else if (baseControllerState.GetButton(WiiButton.One))
                {
                    mPhysCar.Accelerate(-1.0f);
                }
                else
                {
                    mPhysCar.Accelerate(0.0f);
                }

                if (baseControllerState.GetButton(WiiButton.Left))
				{
					mPhysCar.LookBack( true );
				}
				else
				{
					mPhysCar.LookBack( false );
				}

                // GetButtonDown fires the powerup only on the frame A is pressed, while boost and
                // look-back use GetButton and are set true or false every frame.
                if (baseControllerState.GetButtonDown(WiiButton.A))
                {
                    mPhysCar.UsePowerup();
                }

                if (baseControllerState.GetButton(WiiButton.B))
                {
                    mPhysCar.Boost(true);
                }
                else
                {
                    mPhysCar.Boost(false);
                }

            }
            else if (mControlScheme == InputStyle.NUNCHUK)
            {

                // The nunchuk stick x steers; A and B below accelerate and reverse, with A taking
                // precedence when both are held.
                mPhysCar.Steer(baseControllerState.nunchuk.stick.x);

                // Accelerate
                if (baseControllerState.GetButton(WiiButton.A))
                {
                    mPhysCar.Accelerate(1.0f);
                }
                else if (baseControllerState.GetButton(WiiButton.B))
                {
                    mPhysCar.Accelerate(-1.0f);
                }
                else
                {
                    mPhysCar.Accelerate(0.0f);
                }

                if (baseControllerState.GetButton(WiiButton.Down))
                {
                    mPhysCar.LookBack(true);
                }
                else
                {
                    mPhysCar.LookBack(false);
                }

                if (baseControllerState.GetButtonDown(WiiButton.C))
                {
                    mPhysCar.UsePowerup();
                }


                if (baseControllerState.GetButton(WiiButton.Z))
                {
                    mPhysCar.Boost(true);
                }
                else
                {
                    mPhysCar.Boost(false);
                }
            }
            else if (mControlScheme == InputStyle.CLASSIC)
            {
                // Classic controller buttons are read from its own extension state, not from the
                // base remote buttons.
                WiiClassic classicExtension = baseControllerState.classic;

                mPhysCar.Steer(classicExtension.leftStick.x);

                // Accelerate
                if (classicExtension.GetButton(WiiButton.ClassicA))
                {
                    mPhysCar.Accelerate(1.0f);
                }
                else if (classicExtension.GetButton(WiiButton.ClassicB))
                {
                    mPhysCar.Accelerate(-1.0f);
                }
                else
                {
                    mPhysCar.Accelerate(0.0f);
                }
                if (classicExtension.GetButton(WiiButton.ClassicDown))
                {
                    mPhysCar.LookBack(true);
                }
                else
                {
                    mPhysCar.LookBack(false);
                }

                if (classicExtension.GetButtonDown(WiiButton.ClassicL))
                {
                    mPhysCar.UsePowerup();
                }

                if (classicExtension.GetButton(WiiButton.ClassicR))
                {
                    mPhysCar.Boost(true);
                }
                else
                {
                    mPhysCar.Boost(false);
                }
            }
        }
        else
        {
            // Logged every frame for as long as the shared table holds UNKNOWN for this player.
            Debug.LogError("ControlScheme not set.");
        }
    }

    void Update()
    {
        // Don't update if paused.
        if (UiPauseMenu.pIsGamePaused)
            return;

        // An eliminated player only gets spectator controls; no driving input is sent.
        if (mPhysCar.pIsEliminated)
        {
            UpdateSpectatePlayers();
            return;
        }

        // Debug: extend the duration of the first powerup.
        if (Application.isEditor)
        {
            if (mPhysCar.pCurrentPowerUpOnMe == PowerupType.NONE &&
                Input.GetKeyDown(KeyCode.UpArrow))
            {
                // In the editor, with no powerup active, UpArrow sets a temporary duration of 1000
                // on the first entry of the powerup list, cast to Dragon.
                Dragon item = mPhysCar.pPowerupManager.pAllPowerups[ 0 ] as Dragon;
                item.pDurationTemp = 1000.0f;
            }

            // Remove current power up.
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                mPhysCar.pPowerupManager.Remove();
            }
        }

        // While the car is disabled or a powerup is active, look-back is forced off and no driving
        // input is applied this frame.
        if (!mPhysCar.enabled || mPhysCar.pCurrentPowerUpOnMe != PowerupType.NONE)   
        {
			mPhysCar.LookBack( false );
            return;
        }

        // Editor sessions use keyboard input; other builds read the Wii controller.
        if( Application.isEditor )			
            KeyInputs();
        else														   
            ControllerInputs();
    }

    void UpdateSpectatePlayers()
    {
        if (Application.isEditor)
        {
		    if ( Input.GetKeyDown(KeyCode.RightArrow) )
				mPhysCar.SpectateNextPlayer();
		    else if ( Input.GetKeyDown(KeyCode.LeftArrow) )
				mPhysCar.SpectatePrevPlayer();

        }
        else
        {
            WiiRemote bs = WiiInput.GetControllerState(mControlNum);
            // Device type is read directly here rather than from the stored scheme: a classic
            // controller uses its own d-pad, and any other device uses the remote's Left and
            // Right, with Left checked first.
            if (bs.deviceType == WiiDevType.WII_CLASSIC)
            {
                if (bs.classic.GetButtonDown(WiiButton.ClassicLeft))
                    mPhysCar.SpectatePrevPlayer();
                else if (bs.classic.GetButtonDown(WiiButton.ClassicRight))
                    mPhysCar.SpectateNextPlayer();
            }
            else if (bs.GetButtonDown(WiiButton.Left))
                mPhysCar.SpectatePrevPlayer();
            else if (bs.GetButtonDown(WiiButton.Right))
                mPhysCar.SpectateNextPlayer();
        }
    }

    void ReadDebugKeys()
    {
        if (Application.isEditor)
        {
            WiiRemote controllerState = WiiInput.GetControllerState(mControlNum);
            // While A is held, d-pad Left and Right cycle powerups and Up simulates the mode's
            // progress event, mirroring the L key in KeyInputs.
            if (controllerState.GetButton(WiiButton.A))
            {
                if (controllerState.GetButtonDown(WiiButton.Left))
                {
                    mPhysCar.PrevPowerup();
                }
                if (controllerState.GetButtonDown(WiiButton.Right))
                {
                    mPhysCar.NextPowerup();
                }
                if (controllerState.GetButtonDown(WiiButton.Up))
                {
                    // Test for coin mode.
                    if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
                    {
                        mPhysCar.OnCollectiblePickup(ObPickups.Type.JSCOIN);
                    }
                    // Test for check point mode.
                    else if (GameManager.pGameMode == GameModes.TIMEATTACK)
                    {
                        mPhysCar.OnReachCheckPoint(10.0f, mPhysCar.pNumCheckPointsReached);
                    }
                    else
                    {
                        mPhysCar.LapCompleted();
                    }
                }
            }
        }
    }
}
