using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStoreItemRollover
{
    private string dialogNameField;

    private string bundleField;

    public string DialogName
    {
        get
        {
            return this.dialogNameField;
        }
        set
        {
            this.dialogNameField = value;
        }
    }

    public string Bundle
    {
        get
        {
            return this.bundleField;
        }
        set
        {
            this.bundleField = value;
        }
    }
}
