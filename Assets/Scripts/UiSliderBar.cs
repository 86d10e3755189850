using UnityEngine;

// Pressing on the bar sets its value, 0 at the bitmap's left edge to 1 at its right edge.
public class UiSliderBar : UiItem
{
	protected float mValue = 0;

	public UiSliderBar(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.SLIDERBAR;
	}

	public override void Update()
	{
		base.Update();
		if (Input.GetMouseButton(0) && mInterface.GetMouseOverItem() == this)
		{
			Vector2 mp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			float val = Mathf.Clamp01(ScreenToBitMapPos(mp).x / mWidth);
			if (val != mValue)
			{
				mValue = val;
				mInterface.OnSliderChanged(this, val);
			}
		}
	}
}
