using System;
using System.IO;

/// <summary>
/// A table read from a table collection: named fields (columns), each holding one value per record.
/// Values are read by field index and record index.
/// </summary>
public class UtTable
{
	private string[] mFieldNames;
	private object[][] mFields;
	private int mRecordCount = 0;

	/// <summary>
	/// Reads a uint field count, then per field its name and a UtTableArrayResEntry (flags, type,
	/// byte length of the elements, element count) followed by the elements: SLONG_ARRAY int32,
	/// ULONG_ARRAY uint32, FLOAT_ARRAY float32, STRING_ARRAY strings. Other types are skipped.
	/// </summary>
	public UtTable(BinaryReader inReader)
	{
		int fieldCount = (int)inReader.ReadUInt32();
		mFieldNames = new string[fieldCount];
		mFields = new object[fieldCount][];
		for (int i = 0; i < fieldCount; i++)
		{
			mFieldNames[i] = UtDataIO.ReadString(inReader);
			UtTableArrayResEntry entry;
			entry.mFlags = inReader.ReadUInt32();
			entry.mType = inReader.ReadUInt32();
			entry.mLength = inReader.ReadUInt32();
			entry.mElementCount = inReader.ReadUInt32();
			mFields[i] = new object[entry.mElementCount];
			mRecordCount = Math.Max(mRecordCount, mFields[i].Length);
			UtType type = (UtType)entry.mType;
			if (type != UtType.SLONG_ARRAY && type != UtType.ULONG_ARRAY && type != UtType.FLOAT_ARRAY && type != UtType.STRING_ARRAY)
			{
				inReader.BaseStream.Seek(entry.mLength, SeekOrigin.Current);
				continue;
			}
			for (int j = 0; j < mFields[i].Length; j++)
			{
				if (type == UtType.SLONG_ARRAY)
					mFields[i][j] = inReader.ReadInt32();
				else if (type == UtType.ULONG_ARRAY)
					mFields[i][j] = inReader.ReadUInt32();
				else if (type == UtType.FLOAT_ARRAY)
					mFields[i][j] = inReader.ReadSingle();
				else
					mFields[i][j] = UtDataIO.ReadString(inReader);
			}
		}
	}

	public int GetRecordCount()
	{
		return mRecordCount;
	}

	/// <summary>
	/// -1 when the table has no field of that name.
	/// </summary>
	public int GetFieldIndex(string inFieldName)
	{
		return Array.IndexOf(mFieldNames, inFieldName);
	}

	public T GetValue<T>(int inFieldIndex, int inRecord)
	{
		return (T)Convert.ChangeType(mFields[inFieldIndex][inRecord], typeof(T));
	}
}
