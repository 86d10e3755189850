/// <summary>
/// Node records for a grid path search; node types are distinct powers of two that fit a byte, and
/// the compact struct holds PX and PZ as ushort.
/// </summary>
public struct PathFinderNode
{
	public int F;
	public int G;
	public int H;
	public int X;
	public int Z;
	public int PX;
	public int PZ;
}

public enum PathFinderNodeType
{
	Start = 1,
	End = 2,
	Open = 4,
	Close = 8,
	Current = 16,
	Path = 32
}

internal struct PathFinderNodeFast
{
	public int F;
	public int G;
	public ushort PX;
	public ushort PZ;
	public byte Status;
}
