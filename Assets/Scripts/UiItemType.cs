/// <summary>
/// UI item kinds; NA is minus one so real kinds start at zero.
/// </summary>
public enum UiItemType
{
	NA				= -1,

	BITMAP		= 0,
	BUTTON,
	TOGGLE,

	TEXT,
	EDITBOX,

	ANIM2D,
	MOVIE,

	ITEM3D,

	SLIDERBAR
}
