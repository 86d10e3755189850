/*
 * An editable text item: each GUI pass draws a text field in mRect, and an edit stores the new
 * text and tells the interface through ProcessChanged.
 */
using UnityEngine;

public class UiEditBox : UiText
{
	public UiEditBox(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.EDITBOX;
	}

	public UiEditBox(GUISkin iskin, string text, float px, float py, Rect irect, int priority) : base(iskin, text, px, py, irect, priority)
	{
		mItemInfo._Type = UiItemType.EDITBOX;
	}

	protected override void DrawText()
	{
		string text = GUI.TextField(mRect, mItemInfo._Text);
		if (text != mItemInfo._Text)
		{
			SetText(text);
			mInterface.ProcessChanged(this);
		}
	}
}
