using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// Binary form of the save data: the type's full name, then the object's instance fields (private
/// ones too, [NonSerialized] ones left out) in declaration order. References and Nullables start
/// with a flag saying whether they hold a value, enums are written as 64-bit numbers, arrays and
/// lists with their length first. Reading stops at the end of the object, so padding after it is ignored; a buffer that
/// holds another type or is cut short gives null. Like BinaryFormatter, no constructor runs.
/// </summary>
public static class UtSerialization
{
	public static byte[] GenerateBinary(object inObject)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(inObject.GetType().FullName);
		WriteValue(writer, inObject.GetType(), inObject);
		writer.Flush();
		return stream.ToArray();
	}

	public static T DeserializeBinary<T>(byte[] inBytes)
	{
		try
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(inBytes));
			if (reader.ReadString() == typeof(T).FullName)
			{
				return (T)ReadValue(reader, typeof(T));
			}
		}
		catch (Exception)
		{
		}
		return default(T);
	}

	private static void WriteValue(BinaryWriter inWriter, Type inType, object inValue)
	{
		Type underlying = Nullable.GetUnderlyingType(inType);
		if (!inType.IsValueType || underlying != null)
		{
			inWriter.Write(inValue != null);
			if (inValue == null)
			{
				return;
			}
			inType = underlying ?? inType;
		}

		if (inType.IsEnum)
			inWriter.Write(Convert.ToInt64(inValue));
		else if (inType == typeof(string))
			inWriter.Write((string)inValue);
		else if (inType == typeof(bool))
			inWriter.Write((bool)inValue);
		else if (inType == typeof(int))
			inWriter.Write((int)inValue);
		else if (inType == typeof(float))
			inWriter.Write((float)inValue);
		else if (inValue is IList)
		{
			IList list = (IList)inValue;
			inWriter.Write(list.Count);
			foreach (object item in list)
			{
				WriteValue(inWriter, ElementType(inType), item);
			}
		}
		else
		{
			foreach (FieldInfo field in Fields(inType))
			{
				WriteValue(inWriter, field.FieldType, field.GetValue(inValue));
			}
		}
	}

	private static object ReadValue(BinaryReader inReader, Type inType)
	{
		Type underlying = Nullable.GetUnderlyingType(inType);
		if (!inType.IsValueType || underlying != null)
		{
			if (!inReader.ReadBoolean())
			{
				return null;
			}
			inType = underlying ?? inType;
		}

		if (inType.IsEnum)
			return Enum.ToObject(inType, inReader.ReadInt64());
		if (inType == typeof(string))
			return inReader.ReadString();
		if (inType == typeof(bool))
			return inReader.ReadBoolean();
		if (inType == typeof(int))
			return inReader.ReadInt32();
		if (inType == typeof(float))
			return inReader.ReadSingle();
		if (typeof(IList).IsAssignableFrom(inType))
		{
			int count = inReader.ReadInt32();
			IList list = inType.IsArray ? Array.CreateInstance(ElementType(inType), count) : (IList)Activator.CreateInstance(inType);
			for (int i = 0; i < count; i++)
			{
				object item = ReadValue(inReader, ElementType(inType));
				if (inType.IsArray)
					list[i] = item;
				else
					list.Add(item);
			}
			return list;
		}

		object result = RuntimeHelpers.GetUninitializedObject(inType);
		foreach (FieldInfo field in Fields(inType))
		{
			field.SetValue(result, ReadValue(inReader, field.FieldType));
		}
		return result;
	}

	private static Type ElementType(Type inListType)
	{
		return inListType.IsArray ? inListType.GetElementType() : inListType.GetGenericArguments()[0];
	}

	private static List<FieldInfo> Fields(Type inType)
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		foreach (FieldInfo field in inType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!field.IsDefined(typeof(NonSerializedAttribute), false))
			{
				fields.Add(field);
			}
		}
		return fields;
	}
}
