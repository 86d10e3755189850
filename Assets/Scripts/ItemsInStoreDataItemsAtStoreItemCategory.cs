using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStoreItemCategory
{
    private int categoryIdField;

    private string categoryNameField;

    private string iconNameField;

    public int CategoryId
    {
        get
        {
            return this.categoryIdField;
        }
        set
        {
            this.categoryIdField = value;
        }
    }

    public string CategoryName
    {
        get
        {
            return this.categoryNameField;
        }
        set
        {
            this.categoryNameField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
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
}
