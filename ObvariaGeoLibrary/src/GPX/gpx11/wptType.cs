namespace Obvaria.GeoLibrary.GPX.gpx11 {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A point: ptType's lat and lon attributes and ele and time elements, then name, desc and type
    /// elements, in the schema's order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="wptType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class wptType : ptType {

        [System.Xml.Serialization.XmlElementAttribute(ElementName="name", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="desc", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __desc;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __type;
    }

    /// <summary>
    /// Information about the GPX file; written only when a caller sets it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="metadataType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class metadataType {
    }
}
