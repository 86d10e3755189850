/// <summary>
/// Dictionary resource entry made of five unsigned 32-bit fields: key, type, flags, length and
/// data.
/// </summary>
public struct UtDictResEntry
{
	public uint		mKey;
	public uint		mType;
	public uint		mTypeFlags;
	public uint		mLength;
	public uint		mData;
}
