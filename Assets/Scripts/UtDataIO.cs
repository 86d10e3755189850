using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads data resources. All numbers are little-endian 32-bit; a string is a uint byte count and
/// that many UTF-8 bytes.
/// </summary>
public static class UtDataIO
{
	/// <summary>
	/// A table collection is a uint table count, then per table its name and the table (see
	/// UtTable). Each table is added to ioTables under its name, replacing one of the same name.
	/// </summary>
	public static void TableCollectionResAssign(byte[] inBytes, Dictionary<string, UtTable> ioTables)
	{
		BinaryReader reader = new BinaryReader(new MemoryStream(inBytes));
		uint tableCount = reader.ReadUInt32();
		for (uint i = 0; i < tableCount; i++)
		{
			string name = ReadString(reader);
			ioTables[name] = new UtTable(reader);
		}
	}

	public static string ReadString(BinaryReader inReader)
	{
		int length = (int)inReader.ReadUInt32();
		return Encoding.UTF8.GetString(inReader.ReadBytes(length));
	}
}
