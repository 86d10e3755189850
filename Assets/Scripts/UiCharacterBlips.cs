/*
 * Singleton that holds one inspector-assigned icon per character and returns the icon for a
 * character index.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterBlips
{
    public Characters _Character = Characters.END;
    public Texture _Icon = null;
}

public class UiCharacterBlips : MonoBehaviour 
{
    static UiCharacterBlips mInstance = null;
    public CharacterBlips[] _CharacterBlips = new CharacterBlips[(int)Characters.END];

    public static UiCharacterBlips pInstance
    {
        get {return mInstance;}
    }

	// Use this for initialization
	void Awake() 
    {
        // Registers the instance for pInstance and turns off per-frame updates.
        mInstance = this;
        enabled = false;
	}
    /// <summary>
    /// Returns null when the index is past the array or the slot is empty.
    /// </summary>
    public Texture GetCharacterBlip(int index)
    {
        if (index < _CharacterBlips.Length && _CharacterBlips[index] != null)
        {
            return _CharacterBlips[index]._Icon;
        }
        return null;
    }
}
