using System.Collections.Generic;

/// <summary>
/// Holds the values of every PersistInt and PersistBool by key. Statics outlive level loads; ClearAll
/// puts every value back to its default, as before a hard reset.
/// </summary>
public static class UtPersistentTypes
{
	private static Dictionary<string, object> mValues = new Dictionary<string, object>();

	public static object GetValue(string inKey, object inDefault)
	{
		object value;
		return mValues.TryGetValue(inKey, out value) ? value : inDefault;
	}

	public static void SetValue(string inKey, object inValue)
	{
		mValues[inKey] = inValue;
	}

	public static void ClearAll()
	{
		mValues.Clear();
	}
}
