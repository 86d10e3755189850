/*
 * Serializable pairing of a button name with its texture, so Unity can store it inside other
 * components.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonImage
{
	public string _ButtonName = "";
	public Texture2D _ButtonTexture = null;
}
