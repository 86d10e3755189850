using UnityEngine;

// A submenu: its parent interface updates and draws it, and opens it with its tab button.
public class UiMenu : UiInterface
{
	public string _ParentBtnName = "";
	public bool _UsePriority = false;

	public bool mRendered = false;
	public UiItem mTabBtn = null;
	public UiSliderBar mSliderItem = null;

	public virtual void MenuUpdate()
	{
		Update();
	}

	public virtual void MenuOnGUI()
	{
		mRendered = true;
		OnGUI();
	}

	public virtual void UpdateSliderVal(float val)
	{
	}
}
