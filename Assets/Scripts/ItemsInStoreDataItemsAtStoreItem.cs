using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using Debug = UnityEngine.Debug;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStoreItem
{
    private int itemIdField;

    private string itemNameField;

    private string assetNameField;

    private string iconNameField;

    private ItemsInStoreDataItemsAtStoreItemRollover rolloverField;

    private string descriptionField;

    private ItemsInStoreDataItemsAtStoreItemPart partField;

    private ItemsInStoreDataItemsAtStoreItemTexture[] textureField;

    private ItemsInStoreDataItemsAtStoreItemCategory[] categoryField;

    private ItemsInStoreDataItemsAtStoreItemRelationship[] relationshipField;

    private Nullable<int> rankIdField;

    private bool lockedField;

    private float costField;

    private int usesField;

    private int inventoryMaxField;

    private int creativePointsField;

    private ItemAttribute[] attributeField;


    /// <summary>
    /// Copies this object to an object of the supplied type
    /// </summary>
    /// <typeparam name="TYPE">the type to convert to</typeparam>
    /// <returns>null on fail, otherwise an object of the type</returns>
    public TYPE CopyTo<TYPE>() where TYPE : class
    {
        UTF8Encoding encoding = new UTF8Encoding();
        System.IO.MemoryStream mem = new System.IO.MemoryStream();
        StreamWriter streamwriter = new StreamWriter( mem, encoding );

        XmlSerializer serializer = new XmlSerializer( typeof( ItemsInStoreDataItemsAtStoreItem ) );
        serializer.Serialize( streamwriter, this );
        
        StringReader source = new StringReader( encoding.GetString( mem.ToArray() ) );
        XmlRootAttribute root = new XmlRootAttribute();
        root.ElementName = "ItemsInStoreDataItemsAtStoreItem";
        XmlSerializer deserializer = new XmlSerializer( typeof( TYPE ), root );

        TYPE object1;

        try
        {
            object1 = ( TYPE )deserializer.Deserialize( source );
        }
        catch ( Exception e )
        {
            Debug.LogError( "Deserialize error = " + e.ToString() );
            object1 = null;
        }

        return object1;
    }


    public int ItemId
    {
        get
        {
            return this.itemIdField;
        }
        set
        {
            this.itemIdField = value;
        }
    }

    public string ItemName
    {
        get
        {
            return this.itemNameField;
        }
        set
        {
            this.itemNameField = value;
        }
    }

    public string AssetName
    {
        get
        {
            return this.assetNameField;
        }
        set
        {
            this.assetNameField = value;
        }
    }

    public string IconName
    {
        get
        {
            return this.iconNameField;
        }
        set
        {
            this.iconNameField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public ItemsInStoreDataItemsAtStoreItemRollover Rollover
    {
        get
        {
            return this.rolloverField;
        }
        set
        {
            this.rolloverField = value;
        }
    }

    public string Description
    {
        get
        {
            return this.descriptionField;
        }
        set
        {
            this.descriptionField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public ItemsInStoreDataItemsAtStoreItemPart Part
    {
        get
        {
            return this.partField;
        }
        set
        {
            this.partField = value;
        }
    }

    [XmlElementAttribute("Texture")]
    public ItemsInStoreDataItemsAtStoreItemTexture[] Texture
    {
        get
        {
            return this.textureField;
        }
        set
        {
            this.textureField = value;
        }
    }

    [XmlElementAttribute("Category")]
    public ItemsInStoreDataItemsAtStoreItemCategory[] Category
    {
        get
        {
            return this.categoryField;
        }
        set
        {
            this.categoryField = value;
        }
    }

    [XmlElementAttribute("Relationship")]
    public ItemsInStoreDataItemsAtStoreItemRelationship[] Relationship
    {
        get
        {
            return this.relationshipField;
        }
        set
        {
            this.relationshipField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public Nullable<int> RankId
    {
        get
        {
            return this.rankIdField;
        }
        set
        {
            this.rankIdField = value;
        }
    }

    public bool Locked
    {
        get
        {
            return this.lockedField;
        }
        set
        {
            this.lockedField = value;
        }
    }

    public float Cost
    {
        get
        {
            return this.costField;
        }
        set
        {
            this.costField = value;
        }
    }

    public int Uses
    {
        get
        {
            return this.usesField;
        }
        set
        {
            this.usesField = value;
        }
    }

    public int InventoryMax
    {
        get
        {
            return this.inventoryMaxField;
        }
        set
        {
            this.inventoryMaxField = value;
        }
    }

    public int CreativePoints
    {
        get
        {
            return this.creativePointsField;
        }
        set
        {
            this.creativePointsField = value;
        }
    }

    [XmlElementAttribute("Attribute")]
    public ItemAttribute[] Attribute
    {
        get
        {
            return this.attributeField;
        }
        set
        {
            this.attributeField = value;
        }
    }


    
    public ItemsInStoreDataItemsAtStoreItemTexture FindTextureByTypeName( string typeName )
    {
        if ( Texture == null )
        {
            return null;
        }

        foreach ( ItemsInStoreDataItemsAtStoreItemTexture a in Texture )
        {
            if ( typeName == a.TextureTypeName )
            {
                return a;
            }
        }

        return null;
    }

    public string GetTextureNameNoPath( string typeName )
    {
        ItemsInStoreDataItemsAtStoreItemTexture t = FindTextureByTypeName( typeName );

        if ( t == null )
        {
            return "";
        }

        string[] parse = t.TextureName.Split( '/' );
        
        if ( parse.Length == 3 )
        {
            return parse[1] + "/" + parse[2];
        }

        return "";
    }

    public string GetTextureName( string typeName )
    {
        ItemsInStoreDataItemsAtStoreItemTexture t = FindTextureByTypeName( typeName );

        if ( t == null )
        {
            return "";
        }

        return t.TextureName;
    }


}
