/// <summary>
/// UI sort orders; NONE is minus one and END counts the two real orders.
/// </summary>
public enum UiSortType
{
	NONE = -1,
	PRIORITY = 0,
	TAB_ORDER,
	END
}
