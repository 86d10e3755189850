/*
 * Tooltip text, sound, skin and offset; Copy is shallow, sharing the sound and skin.
 */
using System;
using UnityEngine;

[Serializable]
public class UiToolTipInfo
{
	public string _Text = "";
	public SnSound _SnSound = new SnSound(null, new SnSettings());
	public GUISkin _Skin = null;
	public Vector2 _Offset = Vector2.zero;

	public UiToolTipInfo Copy()
	{
		return (UiToolTipInfo)MemberwiseClone();
	}
}
