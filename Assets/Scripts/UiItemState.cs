/// <summary>
/// Interaction states of a UI item, with NORMAL as zero.
/// </summary>
public enum UiItemState
{
	NORMAL = 0,
	HIGHLIGHT,
	DISABLED,
	CLICKED
}
