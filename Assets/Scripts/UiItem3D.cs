/*
 * Ties a 3D object to an item: visibility also enables or disables the object's children, and
 * SaveAndSetVisibility keeps the prior state for RestoreVisibility.
 */
using UnityEngine;

// A 3D object shown with the interface: its renderers follow the item's visibility.
public class UiItem3D : UiItem
{
	protected Transform mObject;
	/// <summary>
	/// True until a save, so a restore before any save shows the object.
	/// </summary>
	protected bool mSavedVisible = true;

	public UiItem3D(Transform obj, int px, int py, int priority) : base(px, py, priority)
	{
		mObject = obj;
		mItemInfo._Type = UiItemType.ITEM3D;
	}

	public UiItem3D(Transform obj, int priority) : this(obj, 0, 0, priority)
	{
	}

	public override void SetVisibility(bool t)
	{
		base.SetVisibility(t);
		GameUtilities.EnableChildrenRecursively(mObject.gameObject, t);
	}

	public void SaveAndSetVisibility(bool t)
	{
		mSavedVisible = IsVisible();
		SetVisibility(t);
	}

	public void RestoreVisibility()
	{
		SetVisibility(mSavedVisible);
	}
}
