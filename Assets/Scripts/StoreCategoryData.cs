/*
 * Pairs a category name with its list of store items.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreCategoryData
{
	public string mCategoryName = "";
	public List<ItemsInStoreDataItemsAtStoreItem> mItems = new List<ItemsInStoreDataItemsAtStoreItem>();
}
