/*
 * Orders items by ascending tab number, lowest tab first.
 */
using System.Collections.Generic;

public class UiItemTabComparer : IComparer<UiItem>
{
	public int Compare(UiItem x, UiItem y)
	{
		return x.GetTab().CompareTo(y.GetTab());
	}
}
