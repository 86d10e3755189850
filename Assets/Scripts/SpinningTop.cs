/// <summary>
/// Powerup subclass that adds nothing beyond Powerup's behaviour.
/// </summary>
public class SpinningTop : Powerup {
	public SpinningTop () :base() {
		
	}
}
