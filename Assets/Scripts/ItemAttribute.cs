using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class ItemAttribute
{
    private int attributeID;
    private string attributeName;
    private Nullable<int> attributeTypeID;
    private string attributeTypeName;

    public int AttributeId
    {
        get
        {
            return this.attributeID;
        }
        set
        {
            this.attributeID = value;
        }
    }

    public string AttributeName
    {
        get
        {
            return this.attributeName;
        }
        set
        {
            this.attributeName = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public Nullable<int> AttributeTypeId
    {
        get
        {
            return this.attributeTypeID;
        }
        set
        {
            this.attributeTypeID = value;
        }
    }

    [XmlElementAttribute(IsNullable=true)]
    public string AttributeTypeName
    {
        get
        {
            return this.attributeTypeName;
        }
        set
        {
            this.attributeTypeName = value;
        }
    }
}
