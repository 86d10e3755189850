/// <summary>
/// Pairs an index with an item; they start as 0 and null.
/// </summary>
public class UiItemUserData
{
	public int _Index = 0;
	public UiItem _Item = null;
}
