/*
 * Serializable data for one interface item, copied field by field by UiItemInfo.CopyData; each
 * item class's constructor sets _Type.
 */
using System;
using UnityEngine;

[Serializable]
public class UiItemInfoC
{
	public string _Name = "";
	public UiItemType _Type;
	public Vector2 _Pos = Vector2.zero;
	public int _Priority = 0;
	public Texture _Bitmap = null;
	public Vector3 _Scale = Vector3.one;
	public Vector3 _OrgScale = Vector3.one;
	public bool _EnableScale = false;
	public bool _ScaleInPixels = false;
	/// <summary>
	/// Sets the size of a text item that has no bitmap.
	/// </summary>
	public Rect _TextRect = new Rect(0, 0, 0, 0);
	public string _Text = "";
	public GUISkin _Skin = null;
	public bool _Disabled = false;
	public bool _Invisible = false;
	public bool _NotInteractive = false;
	public bool _CenterReg = false;
	public float _RotateAngle = 0;
	public float _RotateSpeed = 0;
	public Vector2 _RotationPivot = Vector2.zero;
	public Vector2 _AttachCursorOffset = Vector2.zero;
	public int _Tab = 0;
	public string _RollOverCursorName = "";
	public AudioClip _ClickSound = null;	// deprecated, use _ClickSnSound
	public SnSound _ClickSnSound = new SnSound(null, new SnSettings());
	/// <summary>
	/// Each new info gets its own click sound and tooltip objects, so infos made fresh don't share
	/// them.
	/// </summary>
	public UiToolTipInfo _ToolTip = new UiToolTipInfo();
	public UiAnimInfo[] _Anims = null;	// frames of an ANIM2D item

	public bool mHasChild = false;
}
