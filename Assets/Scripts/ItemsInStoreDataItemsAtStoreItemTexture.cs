using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemsInStoreDataItemsAtStoreItemTexture
{
    private string textureNameField;

    private string textureTypeNameField;

    private Nullable<float> offsetXField;

    private Nullable<float> offsetYField;

    public string TextureName
    {
        get
        {
            return this.textureNameField;
        }
        set
        {
            this.textureNameField = value;
        }
    }

    public string TextureTypeName
    {
        get
        {
            return this.textureTypeNameField;
        }
        set
        {
            this.textureTypeNameField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public Nullable<float> OffsetX
    {
        get
        {
            return this.offsetXField;
        }
        set
        {
            this.offsetXField = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public Nullable<float> OffsetY
    {
        get
        {
            return this.offsetYField;
        }
        set
        {
            this.offsetYField = value;
        }
    }
}
