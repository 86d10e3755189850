/// <summary>
/// Four axis-aligned travel directions for an item, starting at zero.
/// </summary>
public enum ItemMoveDirection
{
	LEFT_TO_RIGHT = 0,
	RIGHT_TO_LEFT,
	TOP_TO_DOWN,
	DOWN_TO_TOP
}
