/*
 * A button typed TOGGLE whose click only reports a change to its interface through ProcessChanged.
 */
using UnityEngine;

public class UiToggleButton : UiButton
{
	public UiToggleButton(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.TOGGLE;
	}

	public UiToggleButton(GUISkin iskin, int px, int py, int priority) : base(iskin, px, py, priority)
	{
		mItemInfo._Type = UiItemType.TOGGLE;
	}

	public override void ProcessClicked()
	{
		mInterface.ProcessChanged(this);
	}
}
