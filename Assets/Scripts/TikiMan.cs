/// <summary>
/// Powerup subclass that adds nothing beyond Powerup's behaviour.
/// </summary>
public class TikiMan : Powerup {
	public TikiMan() : base(){ }
}
