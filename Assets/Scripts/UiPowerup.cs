/*
 * Looks up powerup textures by powerup type from a table filled in the inspector. Start stores the
 * component as the static instance, asserting there is only one, and then disables it so it gets
 * no per-frame Update. Every getter calls GetIndex, which does a linear search, and returns null
 * when the type is missing.
 */
using UnityEngine;

public class UiPowerup : MonoBehaviour 
{
	// This a singleton
	private static UiPowerup mInstance;
	/// <summary>
	/// Sized by PowerupType.END, but lookups match on each entry's _Type rather than on array
	/// position, so entries can be in any order.
	/// </summary>
	public PowerupTextureInfo []			_PowerupTextureInfo					= new PowerupTextureInfo[(int)PowerupType.END];
	
	public static UiPowerup	pInstance		
	{
		get	{ return mInstance; }
	}
		
	// Use this for initialization
	void Start () 
	{
		UtDebug.Assert( mInstance == null, " More than one instance of UiPowerup!" );
		mInstance = this;
		
		enabled = false;
	}
	
	public Texture GetPowerupIcon(PowerupType inType)
	{
		int index = GetIndex( inType );
		if ( index >= _PowerupTextureInfo.Length )
			return null;
		
		return _PowerupTextureInfo[index]._Icon1;
	}
	
	public Texture GetPowerupIcon2( PowerupType inType )
	{
		int index = GetIndex( inType );
		if ( index >= _PowerupTextureInfo.Length )
			return null;
		
		return _PowerupTextureInfo[index]._Icon2;
	}
	
	public Texture GetPowerupNextIcon( PowerupType inType )
	{
		int index = GetIndex( inType );
		if( index >= _PowerupTextureInfo.Length )
			return null;
		
		return _PowerupTextureInfo[index]._IconNext;
	}
	
	/// <summary>
	/// Returns the first entry whose _Type matches. When none matches, it returns the array length,
	/// which every getter treats as not found.
	/// </summary>
	public int GetIndex( PowerupType inType )
	{
		int i = 0;
		for( ; i < _PowerupTextureInfo.Length ; ++i )
		{
			if( inType == _PowerupTextureInfo[i]._Type )
				break;
		}
		
		return i;
	}
	
	public PowerupTextureInfo GetPowerupData(PowerupType inType)
	{
		int index = GetIndex( inType );
		if ( index >= _PowerupTextureInfo.Length )
			return null;
		
		return _PowerupTextureInfo[index];
	}
}
