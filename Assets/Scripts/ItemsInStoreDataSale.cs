using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataSale
{
    private int priceChangeIdField;

    private float modifierField;

    private string iconField;

    private Nullable<int> rankIdField;

    private ItemsInStoreDataSaleItem[] itemField;

    private ItemsInStoreDataSaleCategory[] categoryField;

    public int PriceChangeId
    {
        get
        {
            return this.priceChangeIdField;
        }
        set
        {
            this.priceChangeIdField = value;
        }
    }

    public float Modifier
    {
        get
        {
            return this.modifierField;
        }
        set
        {
            this.modifierField = value;
        }
    }

    public string Icon
    {
        get
        {
            return this.iconField;
        }
        set
        {
            this.iconField = value;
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

    [XmlElementAttribute("Item")]
    public ItemsInStoreDataSaleItem[] Item
    {
        get
        {
            return this.itemField;
        }
        set
        {
            this.itemField = value;
        }
    }

    [XmlElementAttribute("Category")]
    public ItemsInStoreDataSaleCategory[] Category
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
}
