using UnityEngine;

public class UiMovie : UiItem
{
	protected string mMovieName = "";

	public UiMovie(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.MOVIE;
	}

	public UiMovie(string movieName, Texture bitmap, float px, float py, int priority) : base(bitmap, px, py, priority)
	{
		mMovieName = movieName;
		mItemInfo._Type = UiItemType.MOVIE;
	}
}
