using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStore
{
    private string storeNameField;

    private string descriptionField;

    private ItemsInStoreDataItemsAtStoreItem[] itemField;

    public string StoreName
    {
        get
        {
            return this.storeNameField;
        }
        set
        {
            this.storeNameField = value;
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

    [XmlElementAttribute("Item")]
    public ItemsInStoreDataItemsAtStoreItem[] Item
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
}
