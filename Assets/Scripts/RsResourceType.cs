/// <summary>
/// Loadable resource kinds, zero meaning none; AUDIO and NONSTREAMING_AUDIO are separate kinds.
/// </summary>
public enum RsResourceType
{
	NONE = 0,
	ASSET_BUNDLE,
	IMAGE,
	MOVIE,
	TEXT_ASSET,
	AUDIO,
	NONSTREAMING_AUDIO,
	XML,
}
