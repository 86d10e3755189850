/// <summary>
/// Emitter area shapes: rectangle at zero, or ellipse.
/// </summary>
public enum UiEmitterShape
{
	RECT = 0,
	Ellipse
}
