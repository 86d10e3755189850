/*
 * Builds button items from info, a rectangle, a texture or a skin, typed BUTTON; with a skin, each
 * OnGUI picks the texture for the state before the base call draws it.
 */
using UnityEngine;

// A button with a skin takes its look from the skin's button style: normal, hover when highlighted, active when clicked.
public class UiButton : UiItem
{
	public UiButton(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.BUTTON;
	}

	public UiButton(Rect irect, int priority) : base(irect, priority)
	{
		mItemInfo._Type = UiItemType.BUTTON;
	}

	public UiButton(Texture itexture, int px, int py, int priority) : base(itexture, px, py, priority)
	{
		mItemInfo._Type = UiItemType.BUTTON;
	}

	public UiButton(GUISkin iskin, int px, int py, int priority) : base(px, py, priority)
	{
		// Stores the skin and sizes the item from the style's normal background through UiItem's
		// texture Initialize.
		Initialize(iskin, px, py, priority);
		mItemInfo._Type = UiItemType.BUTTON;
	}

	public void Initialize(GUISkin iskin, float px, float py, int priority)
	{
		mItemInfo._Skin = iskin;
		Initialize(iskin.button.normal.background, px, py, priority);
	}

	public override void OnGUI()
	{
		if (mItemInfo._Skin != null)
		{
			GUIStyle style = mItemInfo._Skin.button;
			Texture tex = style.normal.background;
			// Hover or active backgrounds are used only when the style has them; otherwise the
			// normal background stays.
			if (mState == UiItemState.HIGHLIGHT && style.hover.background != null)
				tex = style.hover.background;
			else if (mState == UiItemState.CLICKED && style.active.background != null)
				tex = style.active.background;
			SetTextureNoResizing(tex);
		}
		base.OnGUI();
	}
}
