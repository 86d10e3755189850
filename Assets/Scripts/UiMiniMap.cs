/*
 * Draws a race minimap: a silhouette texture in a screen rectangle plus a blip for each kart still
 * racing. Awake records the inspector width and blip size. Init must run before drawing, because
 * it sets the map's height, position, centre and world-to-map scales. OnGUI draws only while a
 * level exists and racing is active. DrawBlips chooses a character blip for AI karts and a
 * per-player texture for the others. DrawBlip converts each world position to screen pixels around
 * the map centre.
 */
using UnityEngine;

/// <summary>
/// This class is used to show the mini map while racing.
/// </summary>
public class UiMiniMap : UiInterface
{
	#region Fields (13)

	public Texture[] _PlayerBlips;
    public Texture _MapSilhouette;
    public Texture _TimeAttackBlip;
    public Vector3 _TrackCenter;
    /// <summary>
    /// Pixels per world unit across the map, set in Init.
    /// </summary>
    float _MapScaleX;
    float _MapScaleY;
    public Rect _MapPosition;
    public int _BlipHeight;
    public int _BlipWidth;
    public float _TerrainWidth;
    public float _TerrainHeight;
    public float _OffsetX;
    public float _OffsetY;

    public float _DownPercentage = 0.0f;

    Vector2 mMapCenter;
    Rect mBlipDrawPos;

    /// <summary>
    /// Half the blip width is subtracted on both axes to centre each blip.
    /// </summary>
    int mHalfWidthAndHeight;
    float mMapWidth;
	#endregion Fields
	#region Methods (8)

	/// <summary>
	/// Keeps the map's full width for Init, and sizes the blips from the inspector.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		mMapWidth = _MapPosition.width;
		mHalfWidthAndHeight = _BlipWidth / 2;
		mBlipDrawPos.width = _BlipWidth;
		mBlipDrawPos.height = _BlipHeight;
	}

	/// <summary>
	/// Called when entering racing screen to set reference values for the map
	/// so we don't have to calculate them again every frame.
	/// </summary>
	public void Init( int numPlayers )
    {
        //reduce width if 4:3 mode
        if (UnityEngine.WiiConsoleSettings.aspectRatio == WiiConsoleSettings.AspectRatio.CRT43_Pillarbox)
        {
            // On the first call, width still equals mMapWidth, so 200 with _DownPercentage 20
            // gives 160.
            _MapPosition.width = mMapWidth - _MapPosition.width * (_DownPercentage / 100);
        }

        // Keeps the terrain's aspect ratio: a 160-wide map of a 400x200 terrain is 80 high.
        _MapPosition.height = _MapPosition.width / (_TerrainWidth / _TerrainHeight);

        // Runs after width and height are final because placement depends on them. The centre and
        // scales below depend on the placement.
        SetMapPosition( numPlayers );

        mMapCenter.x = _MapPosition.x + (_MapPosition.width / 2);
        mMapCenter.y = _MapPosition.y + (_MapPosition.height / 2);

        _MapScaleX = _MapPosition.width / _TerrainWidth;
        _MapScaleY = _MapPosition.height / _TerrainHeight;
    }

    //-------------------------------------------------------------------------
    private void SetMapPosition( int numPlayers )
    {
        // For 1 player the map sits in the bottom-right corner with a 30-pixel margin. For 2 it
        // sits on the right edge, vertically centred. For 3 it is centred in the bottom-right
        // quarter, and for 4 in the screen centre. Any other count leaves the inspector position.
        switch (numPlayers)
        {
            case 1:
                _MapPosition.x = (Screen.width - _MapPosition.width) - 30;
                _MapPosition.y = (Screen.height - _MapPosition.height) - 30;
                break;
            case 2: 
                 _MapPosition.x = (Screen.width - _MapPosition.width) - 30;
                 _MapPosition.y = Screen.height / 2 - _MapPosition.height / 2;
                break;
            case 3:
                _MapPosition.x = (Screen.width * .75f) - (_MapPosition.width / 2);
                _MapPosition.y = (Screen.height * .75f) - (_MapPosition.height / 2);
                break;
            case 4:
                _MapPosition.x = Screen.width / 2 - _MapPosition.width / 2;
                _MapPosition.y = Screen.height / 2 - _MapPosition.height / 2;
                break;

        }

    }

    //-------------------------------------------------------------------------
    void DrawBlip( Vector3 position, Texture aTexture )
    {
        // Flattens the kart to the track centre's height, so the distance below is horizontal
        // only.
        position.y = _TrackCenter.y;
        float hypotenuse = Vector3.Distance(_TrackCenter, position);

        float x = _TrackCenter.x - position.x;
        float z = _TrackCenter.z - position.z;

        float result = (Mathf.Atan2(x, z) * Mathf.Rad2Deg) - 270.0f;
        // With the -270 degree shift, opp equals the kart's x minus the centre's x, and adj equals
        // the centre's z minus the kart's z. A kart 10 units along +x and 5 along +z gives opp 10
        // and adj -5, so it appears right of and above the centre.
        float opp = hypotenuse * Mathf.Cos(result * Mathf.Deg2Rad);
        float adj = hypotenuse * Mathf.Sin(result * Mathf.Deg2Rad);

        opp *= _MapScaleX;
        adj *= _MapScaleY;

        mBlipDrawPos.x = mMapCenter.x + opp + _OffsetX;
        mBlipDrawPos.y = mMapCenter.y + adj + _OffsetY;

        // Moves the draw rect so the blip's middle lands on the computed point.
        mBlipDrawPos.x -= mHalfWidthAndHeight;
        mBlipDrawPos.y -= mHalfWidthAndHeight;

        GUI.DrawTexture(mBlipDrawPos, aTexture);
    }

    //-------------------------------------------------------------------------
    public override void OnGUI()
    {
		if(LevelManager.pInstance == null
	       || !WiiManager.pIsRacing
	      )
			return;
		
        GUI.depth = _Priority;

        if (_MapSilhouette != null)
        {
            GUI.DrawTexture( _MapPosition, _MapSilhouette );
        }
       
        DrawBlips();
    }

    //-------------------------------------------------------------------------
    void DrawBlips()
    {
        int numPhysCars = LevelManager.pAllPhysCars.Count;
        for (int i = 0; i < numPhysCars; i++)
        {
            PhysCar physCar = LevelManager.pAllPhysCars[i];
            // Karts that are eliminated or have completed the game are not drawn.
            if (physCar.pIsEliminated || physCar.pGameCompleted)
                continue; //don't draw eliminated karts

            if (physCar.pType == Vehicle.Type.AI)
            {
                DrawBlip(physCar.pKartTransform.position, UiCharacterBlips.pInstance.GetCharacterBlip(physCar.pCharacterIndex));
            }
            else
            {
                uint playerIndex = physCar.pPlayerId;

                // pPlayerId is unsigned, so only the upper bound needs checking. Ids past the
                // array, or with no texture, draw nothing.
                if (playerIndex < _PlayerBlips.Length
                    && _PlayerBlips[playerIndex] != null)
                {
                    DrawBlip(physCar.pKartTransform.position, _PlayerBlips[playerIndex]);
                }
            }
        }
    }
	#endregion Methods
}
