using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStoreItemPart
{
    private string partNameField;

    private string iconNameField;

    private string geometry2Field;

    public string PartName
    {
        get
        {
            return this.partNameField;
        }
        set
        {
            this.partNameField = value;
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
    public string Geometry2
    {
        get
        {
            return this.geometry2Field;
        }
        set
        {
            this.geometry2Field = value;
        }
    }
}
