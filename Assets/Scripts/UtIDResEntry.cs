/// <summary>
/// Pairs an unsigned 32-bit key with an unsigned ID value.
/// </summary>
public struct UtIDResEntry
{
	public uint		mKey;
	public uint		mID;
}
