/// <summary>
/// How a SnSound plays: its pool, and the volume and pitch given to the channel.
/// </summary>
[System.Serializable]
public class SnSettings
{
	public string _Pool = "DEFAULT_POOL";
	public int _Priority = 0;
	public float _Volume = 1.0f;
	public float _MaxVolume = 1.0f;
	public float _Pitch = 1.0f;
	public bool _FollowListener = false;
	public bool _ReleaseOnStop = false;
}
