/// <summary>
/// An int kept under a fixed key across level loads; it reads as its default while nothing is kept.
/// </summary>
public class PersistInt
{
	private string mKey;
	private int mDefault;

	public PersistInt(string inKey, int inDefault)
	{
		mKey = inKey;
		mDefault = inDefault;
	}

	public int pValue
	{
		get { return (int)UtPersistentTypes.GetValue(mKey, mDefault); }
		set { UtPersistentTypes.SetValue(mKey, value); }
	}

	public static implicit operator int(PersistInt inPersist)
	{
		return inPersist.pValue;
	}

	public override string ToString()
	{
		return pValue.ToString();
	}
}
