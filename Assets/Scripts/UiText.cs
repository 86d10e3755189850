using UnityEngine;

// A text item is as big as its _TextRect unless it has a bitmap; a bitmap item shows its text on the bitmap.
public class UiText : UiItem
{
	public UiText(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.TEXT;
		SetTextSize();
	}

	public UiText(GUISkin iskin, string text, float px, float py, Rect irect, int priority) : base(px, py, priority)
	{
		mItemInfo._Skin = iskin;
		mItemInfo._Text = text;
		mItemInfo._TextRect = irect;
		mItemInfo._Type = UiItemType.TEXT;
		SetTextSize();
	}

	void SetTextSize()
	{
		if (mItemInfo._Bitmap != null)
			return;
		mWidth = mItemInfo._TextRect.width;
		mHeight = mItemInfo._TextRect.height;
		UpdateRect();
	}

	public override void OnGUI()
	{
		base.OnGUI();
		if (mItemInfo._Invisible || mItemInfo._Bitmap != null)
			return;

		Matrix4x4 mt = GUI.matrix;
		GUI.matrix *= mMatrix;
		GUI.skin = mItemInfo._Skin;
		GUI.contentColor = mBlendColor;
		DrawText();
		GUI.contentColor = Color.white;
		GUI.matrix = mt;
	}

	protected virtual void DrawText()
	{
		GUI.Label(mRect, mItemInfo._Text);
	}
}
