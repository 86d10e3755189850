/// <summary>
/// Sound contract whose Play methods return the channel used, with an optional force flag.
/// </summary>
public interface SnISound
{
	SnIChannel Play();
	SnIChannel Play(bool inForce);
}
