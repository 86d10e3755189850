using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using UnityEngine;
using Debug = UnityEngine.Debug;

[XmlTypeAttribute(AnonymousType=true)]
[XmlRootAttribute(Namespace="", IsNullable=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreData
{
	public const	int STORE_TYPE_HOUSE			= 1;
	public const	int STORE_TYPE_AVATAR			= 2;
	public const	int STORE_TYPE_ITEM				= 3;
	public const	int STORE_TYPE_HOUSE_DEFAULT	= 4;
	public const	int STORE_TYPE_SEA_CREATURES		= 5;
	public const	int STORE_TYPE_AVATAR_DEFAULT	= 6;
	
    private ItemsInStoreDataItemsAtStore itemsAtStoreField;

    private ItemsInStoreDataSale[] salesAtStoreField;
    private static List<StoreData> mStores = new List<StoreData>();
    [XmlElementAttribute(IsNullable=true)]
    public ItemsInStoreDataItemsAtStore ItemsAtStore
    {
        get
        {
            return this.itemsAtStoreField;
        }
        set
        {
            this.itemsAtStoreField = value;
        }
    }

    [XmlArrayAttribute(IsNullable=true)]
    [XmlArrayItemAttribute("Sale", IsNullable=false)]
    public ItemsInStoreDataSale[] SalesAtStore
    {
        get
        {
            return this.salesAtStoreField;
        }
        set
        {
            this.salesAtStoreField = value;
        }
    }

    public static StoreData FindStore( int storeID )
    {
        foreach ( StoreData d in mStores )
        {
            if ( d.mID == storeID )
            {
                return d;
            }
        }
       
        return null;
    }

    public static void OnStoreLoaded( GameObject msgobj, StoreData sd )
    {
        if ( msgobj != null )
        {
            msgobj.SendMessage( "OnStoreLoaded", sd );
        }
    }

    public static void Load( int storeID, GameObject msgobj )
    {
        StoreData s = ItemsInStoreData.FindStore( storeID );

        if ( s != null && s.mIsLoading == false )
        {
            ItemsInStoreData.OnStoreLoaded( msgobj, s );
            return;
        }

        if ( s == null )
        {
            s = new StoreData();
            s.mID = storeID;
            s.mItems = null;
            s.mIsLoading = true;
        }


        ItemStoreEventData ed = new ItemStoreEventData();
        ed.mStore = s;
        ed.mMsgObject = msgobj;

        mStores.Add( s );
        TextAsset xml = Resources.Load( "Store" + storeID ) as TextAsset;
        ed.mStore.SetStoreData( ( xml != null ) ? ( ItemsInStoreData )new XmlSerializer( typeof( ItemsInStoreData ) ).Deserialize( new System.IO.StringReader( xml.text ) ) : null );
        Debug.Log( "Store data" + storeID + " loaded from XML" );
        ItemsInStoreData.OnStoreLoaded( ed.mMsgObject, ed.mStore );
    }
	
		public static void Load( int storeID, byte[] inBytes, GameObject msgobj )
		{
			StoreData s = ItemsInStoreData.FindStore( storeID );
	
	        if ( s != null && s.mIsLoading == false )
	        {
	            ItemsInStoreData.OnStoreLoaded( msgobj, s );
	            return;
	        }
	
	        if ( s == null )
	        {
	            s = new StoreData();
	            s.mID = storeID;
	            s.mItems = null;
	            s.mIsLoading = true;
	        }
	
	        ItemStoreEventData ed = new ItemStoreEventData();
	        ed.mStore = s;
	        ed.mMsgObject = msgobj;
	
			mStores.Add( s );
	        ed.mStore.SetStoreData( ItemsInStoreData.ReadStoreData( inBytes ) );
	        Debug.Log( "Store data" + storeID + " loaded from byte stream" );
	        ItemsInStoreData.OnStoreLoaded( ed.mMsgObject, ed.mStore );
		}
		
    public static void RemoveStoreData( int storeID )
    {
        foreach ( StoreData d in mStores )
        {
            if ( d.mID == storeID )
            {
                mStores.Remove( d );
                return;
            }
        }
    }

    public static void RemoveAllStoreData()
    {
        Debug.Log( "STORE DATA COUNT: " + mStores.Count + ", REMOVING ALL STORE DATA!!" );
        mStores.Clear();
    }


    public static ItemsInStoreData ReadStoreData( byte[] inBytes )
    {
        return UtSerialization.DeserializeBinary<ItemsInStoreData>( inBytes );
    }

    public static ItemsInStoreDataItemsAtStoreItem[] GetItems( int storeID )
    {
        StoreData s = ItemsInStoreData.FindStore( storeID );

        if ( s != null )
        {
            return s.mItems;
        }

        return null;
    }
}
