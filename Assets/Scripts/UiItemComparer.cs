using System.Collections.Generic;

// Higher priority first, so the lowest priority is drawn last and sits on top.
public class UiItemComparer : IComparer<UiItem>
{
	public int Compare(UiItem x, UiItem y)
	{
		return y.GetPriority().CompareTo(x.GetPriority());
	}
}
