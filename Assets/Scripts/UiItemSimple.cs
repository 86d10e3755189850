/*
 * Serializable description of one UI element: its name, text, wide and standard rects, textures,
 * text offset, visibility and optional 2D animation.
 */
using UnityEngine;

[System.Serializable]
public class UiItemSimple
{
	public string	_Name = null;
	public string	_Text = null;
	
	public Rect _WideRect = new Rect();
	public Rect _StandardRect = new Rect();

	public Texture [] _Textures = null;
	
	public float 	_TextOffsetX = 0.0f;
	public float 	_TextOffsetY = 0.0f;
	
	public bool		_IsVisible = true;
	public bool 	_IsAnim2D = false;
	
	public UiItemSimpleAnim2D _Anim2D = null;
	
	public Rect		_TextRect = new Rect();
	
	[System.NonSerialized]
	public int 		mTexIndex = 0;
	
	public UiItemSimple (){}
}
