#pragma warning disable 1591

namespace Obvaria.GeoLibrary.GPX.gpx11 {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// ptType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ptType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ptType {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lat", DataType="decimal")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public decimal __lat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __latSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lon", DataType="decimal")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public decimal __lon;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __lonSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ele", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="decimal", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public decimal __ele;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __eleSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="time", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="dateTime", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.DateTime __time;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __timeSpecified;
        
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal lat {
            get {
                return this.__lat;
            }
            set {
                this.__lat = value;
                this.__latSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal lon {
            get {
                return this.__lon;
            }
            set {
                this.__lon = value;
                this.__lonSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ele {
            get {
                return this.__ele;
            }
            set {
                this.__ele = value;
                this.__eleSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime time {
            get {
                return this.__time;
            }
            set {
                this.__time = value;
                this.__timeSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime timeUtc
        {
            get
            {
                return this.__time.ToUniversalTime();
            }
            set
            {
                this.__time = value.ToLocalTime();
                this.__timeSpecified = true;
            }
        }

        public ptType()
        {
            this.__time = System.DateTime.Now;
        }
    }
    
    public struct Declarations {
        
        public const string SchemaVersion = "http://www.topografix.com/GPX/1/1";
    }


    /// <summary>
    /// trksegType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="trksegType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class trksegType {
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(wptType), ElementName="trkpt", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public wptTypeCollection __trkptCollection;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(extensionsType), ElementName="extensions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public extensionsType __extensions;
        
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public wptTypeCollection trkptCollection {
            get {
                if ((this.__trkptCollection == null)) {
                    this.__trkptCollection = new wptTypeCollection();
                }
                return this.__trkptCollection;
            }
            set {
                this.__trkptCollection = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public extensionsType extensions {
            get {
                if (__extensions == null)
                    __extensions = new extensionsType();
                return __extensions;
            }
            set {
                __extensions = value;
            }
        }

    }
    
    /// <summary>
    /// The root XML element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="gpx", Namespace="http://www.topografix.com/GPX/1/1", IsNullable=false)]
    public class gpx : gpxType {
    }
}

#pragma warning restore 1591
