/// <summary>
/// One store's catalogue, kept by ItemsInStoreData; mIsLoading until SetStoreData fills it.
/// </summary>
public class StoreData
{
	public int mID;
	public bool mIsLoading;
	public ItemsInStoreDataItemsAtStoreItem[] mItems;

	public void SetStoreData(ItemsInStoreData inData)
	{
		mItems = (inData != null && inData.ItemsAtStore != null) ? inData.ItemsAtStore.Item : null;
		mIsLoading = false;
	}
}
