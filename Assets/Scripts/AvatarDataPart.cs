using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlTypeAttribute(AnonymousType=true)]
[Serializable, DebuggerStepThrough, DesignerCategory("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
public class AvatarDataPart
{
    private string partTypeField;
    private AvatarDataPartOffset[] offsetsField;
    private string[] geometriesField;
    private string[] texturesField;

    public AvatarDataPart()
    {
    }

    public AvatarDataPart(string inPartType)
    {
        Geometries = new string[1];
        Geometries[0] = "__EMPTY__";
        Textures = new string[1];
        Textures[0] = "__EMPTY__";
        PartType = inPartType;
    }

    public string PartType
    {
        get
        {
            return this.partTypeField;
        }
        set
        {
            this.partTypeField = value;
        }
    }

    [XmlArrayItemAttribute("Offset", IsNullable=false)]
    public AvatarDataPartOffset[] Offsets
    {
        get
        {
            return this.offsetsField;
        }
        set
        {
            this.offsetsField = value;
        }
    }

    [XmlArrayItemAttribute("Geometry", IsNullable=false)]
    public string[] Geometries
    {
        get
        {
            return this.geometriesField;
        }
        set
        {
            this.geometriesField = value;
        }
    }

    [XmlArrayItemAttribute("Texture", IsNullable=false)]
    public string[] Textures
    {
        get
        {
            return this.texturesField;
        }
        set
        {
            this.texturesField = value;
        }
    }
}
