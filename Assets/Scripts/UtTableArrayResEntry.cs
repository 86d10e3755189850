/// <summary>
/// Table-array resource header; the flag constants give none as zero and default as one.
/// </summary>
public struct UtTableArrayResEntry
{
	public const uint FLAG_TABLE_ARRAY_NONE = 0u;
	public const uint FLAG_TABLE_ARRAY_DEFAULT = 1u;

	public uint		mFlags;
	public uint		mType;
	public uint		mLength;
	public uint		mElementCount;
}
