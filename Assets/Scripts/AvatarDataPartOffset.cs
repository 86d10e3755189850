using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class AvatarDataPartOffset
{
    private float xField;
    private float yField;
    private float zField;

    public float X
    {
        get
        {
            return this.xField;
        }
        set
        {
            this.xField = value;
        }
    }

    public float Y
    {
        get
        {
            return this.yField;
        }
        set
        {
            this.yField = value;
        }
    }

    public float Z
    {
        get
        {
            return this.zField;
        }
        set
        {
            this.zField = value;
        }
    }
}
