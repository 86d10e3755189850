/*
 * A MOVIE item, built from info, or shown as a bitmap at a position and priority.
 */
using UnityEngine;

public class UiMovie : UiItem
{
	public UiMovie(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.MOVIE;
	}

	public UiMovie(string movieName, Texture bitmap, float px, float py, int priority) : base(bitmap, px, py, priority)
	{
		mItemInfo._Type = UiItemType.MOVIE;
	}
}
