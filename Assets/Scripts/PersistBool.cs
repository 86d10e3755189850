/// <summary>
/// A bool kept under a fixed key across level loads; it reads as its default while nothing is kept.
/// </summary>
public class PersistBool
{
	private string mKey;
	private bool mDefault;

	public PersistBool(string inKey, bool inDefault)
	{
		mKey = inKey;
		mDefault = inDefault;
	}

	public bool pValue
	{
		get { return (bool)UtPersistentTypes.GetValue(mKey, mDefault); }
		set { UtPersistentTypes.SetValue(mKey, value); }
	}
}
