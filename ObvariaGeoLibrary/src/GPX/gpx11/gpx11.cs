namespace Obvaria.GeoLibrary.GPX.gpx11 {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// An ordered list of points describing a path.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="rteType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class rteType {

        /// <summary>
        /// Because IsNullable is false, a null value leaves the name element out of the output
        /// entirely, while an empty string writes an empty element; the string fields below follow
        /// the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="name", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;

        /// <summary>
        /// Text only: the serializer escapes markup characters such as angle brackets when writing
        /// and restores them on read, so no escaping is done here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="cmt", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __cmt;

        /// <summary>
        /// A text description of the element. Holds additional
        ///            information about the element intended for the user, not the GPS.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="desc", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __desc;

        /// <summary>
        /// Source of data. Included to give user some idea of
        ///            reliability and accuracy of data.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="src", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __src;

        /// <summary>
        /// Link to additional information about the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(linkType), ElementName="link", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public linkTypeCollection __linkCollection;

        /// <summary>
        /// Kept as a string because XmlSerializer binds the nonNegativeInteger schema type only to
        /// string. No check is made here, so a value like "-3" or "abc" is written as given, and
        /// range checking is left to callers or schema validation.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="number", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="nonNegativeInteger", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __number;

        /// <summary>
        /// Type (classification) of the route.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __type;

        /// <summary>
        /// You can add extend GPX by adding your own elements from
        ///            another schema here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(extensionsType), ElementName="extensions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public extensionsType __extensions;

        /// <summary>
        /// A list of route points.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(wptType), ElementName="rtept", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public wptTypeCollection __rteptCollection;

        /// <summary>
        /// Plain pass-through to the field; the XmlIgnore mark stops the serializer from mapping
        /// this property as a second name element next to the field. The other plain string
        /// properties in this document work the same way.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string cmt {
            get {
                return this.__cmt;
            }
            set {
                this.__cmt = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string desc {
            get {
                return this.__desc;
            }
            set {
                this.__desc = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string src {
            get {
                return this.__src;
            }
            set {
                this.__src = value;
            }
        }
        
        /// <summary>
        /// Creates an empty list on first read, so linkCollection.Add works without a null check.
        /// The setter accepts null, and the next get then replaces it with a new empty list. Each
        /// item is written as its own link element directly inside rte with no wrapper, so an empty
        /// list writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public linkTypeCollection linkCollection {
            get {
                if (this.__linkCollection == null) {
                    this.__linkCollection = new linkTypeCollection();
                }
                return this.__linkCollection;
            }
            set {
                this.__linkCollection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string number {
            get {
                return this.__number;
            }
            set {
                this.__number = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string type {
            get {
                return this.__type;
            }
            set {
                this.__type = value;
            }
        }
        
        /// <summary>
        /// Only reading this getter is enough to leave a non-null object behind, and a non-null
        /// object is serialized even when empty, so output gains an empty extensions element. To
        /// test whether extensions exist without that side effect, check the __extensions field
        /// instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public extensionsType extensions {
            get {
                if (this.__extensions == null) {
                    this.__extensions = new extensionsType();
                }
                return this.__extensions;
            }
            set {
                this.__extensions = value;
            }
        }
        
        /// <summary>
        /// Points are written as rtept elements in list order, and that order is the route order.
        /// Reading an empty route yields an empty list here rather than null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public wptTypeCollection rteptCollection {
            get {
                if (this.__rteptCollection == null) {
                    this.__rteptCollection = new wptTypeCollection();
                }
                return this.__rteptCollection;
            }
            set {
                this.__rteptCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Identifies person as maintaining/authoring the GPX
    ///            file.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="personType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class personType {

        /// <summary>
        /// Same omission rule as the other string fields: null drops the name element from the
        /// person.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="name", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;

        /// <summary>
        /// Email address of person/author of GPX file.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(emailType), ElementName="email", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public emailType __email;

        /// <summary>
        /// Link to website associated with person/author of GPX
        ///            file.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(linkType), ElementName="link", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public linkType __link;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        /// <summary>
        /// Lazy creation has a side effect on output: after any read, a person is written with an
        /// email element even if id and domain are still null, which yields an email element
        /// carrying no attributes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public emailType email {
            get {
                if (this.__email == null) {
                    this.__email = new emailType();
                }
                return this.__email;
            }
            set {
                this.__email = value;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as email: reading link once makes a later write include a link
        /// element, empty if nothing was set on it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public linkType link {
            get {
                if (this.__link == null) {
                    this.__link = new linkType();
                }
                return this.__link;
            }
            set {
                this.__link = value;
            }
        }
    }
    
    /// <summary>
    /// GPX documents contain metadata, a number of points of
    ///            interest, and a number of tracks.
    ///            
    ///            All coordinates are in decimal degrees. Unless otherwise
    ///            specified distances are in decimal meters and all times
    ///            are in Coordinated Universal Time (UTC, also known as GMT)
    ///            as specified in ISO 8601.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="gpxType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class gpxType {

        /// <summary>
        /// Mapped as an unqualified attribute of the gpx root, not as a child element. No value is
        /// filled in by this code, so a document written without setting it has no version
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="version", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __version;

        /// <summary>
        /// Unqualified root attribute like version; it stays null, and so is left out, unless a
        /// caller sets it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="creator", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __creator;

        /// <summary>
        /// Null here leaves the metadata element out of the output. A non-null object, even an
        /// empty one, is written as a metadata element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(metadataType), ElementName="metadata", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public metadataType __metadata;

        /// <summary>
        /// A list of waypoints.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(wptType), ElementName="wpt", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public wptTypeCollection __wptCollection;

        /// <summary>
        /// A list of routes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(rteType), ElementName="rte", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public rteTypeCollection __rteCollection;

        /// <summary>
        /// A list of tracks.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(trkType), ElementName="trk", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public trkTypeCollection __trkCollection;

        /// <summary>
        /// You can add extend GPX by adding your own elements from
        ///            another schema here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(extensionsType), ElementName="extensions", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public extensionsType __extensions;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string version {
            get {
                return this.__version;
            }
            set {
                this.__version = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string creator {
            get {
                return this.__creator;
            }
            set {
                this.__creator = value;
            }
        }
        
        /// <summary>
        /// Reading this getter creates an empty metadataType, so code that only inspects
        /// document.metadata.name on a file without metadata will cause an empty metadata element
        /// on the next save.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public metadataType metadata {
            get {
                if (this.__metadata == null) {
                    this.__metadata = new metadataType();
                }
                return this.__metadata;
            }
            set {
                this.__metadata = value;
            }
        }
        
        /// <summary>
        /// Waypoints appear as repeated wpt elements directly under gpx. The empty list created on
        /// first read writes no elements, so unlike the single-object getters this read has no
        /// effect on output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public wptTypeCollection wptCollection {
            get {
                if (this.__wptCollection == null) {
                    this.__wptCollection = new wptTypeCollection();
                }
                return this.__wptCollection;
            }
            set {
                this.__wptCollection = value;
            }
        }
        
        /// <summary>
        /// Same lazy list rule as the waypoints: routes are written as rte elements in list order,
        /// and an empty list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public rteTypeCollection rteCollection {
            get {
                if (this.__rteCollection == null) {
                    this.__rteCollection = new rteTypeCollection();
                }
                return this.__rteCollection;
            }
            set {
                this.__rteCollection = value;
            }
        }
        
        /// <summary>
        /// Tracks follow the same pattern; an empty or freshly created list adds no trk elements.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public trkTypeCollection trkCollection {
            get {
                if (this.__trkCollection == null) {
                    this.__trkCollection = new trkTypeCollection();
                }
                return this.__trkCollection;
            }
            set {
                this.__trkCollection = value;
            }
        }
        
        /// <summary>
        /// As with the route extensions, reading here creates an object that is then written as an
        /// empty extensions element; test __extensions for null to avoid that.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public extensionsType extensions {
            get {
                if (this.__extensions == null) {
                    this.__extensions = new extensionsType();
                }
                return this.__extensions;
            }
            set {
                this.__extensions = value;
            }
        }
    }
    
    /// <summary>
    /// Information about the copyright holder and any license
    ///             governing use of this file. By linking to an appropriate
    ///             license, you may place your data into the public domain or
    ///             grant additional usage rights.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="copyrightType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class copyrightType {

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="author", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __author;

        /// <summary>
        /// Held as a string because XmlSerializer binds the gYear schema type to string. A value
        /// like "2004" is passed through, and no check is made that it is a year.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="year", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="gYear", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __year;

        /// <summary>
        /// Link to external file containing license text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="license", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="anyURI", Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __license;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string author {
            get {
                return this.__author;
            }
            set {
                this.__author = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string year {
            get {
                return this.__year;
            }
            set {
                this.__year = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string license {
            get {
                return this.__license;
            }
            set {
                this.__license = value;
            }
        }
    }
    
    /// <summary>
    /// An email address. Broken into two parts (id and domain)
    ///            to help prevent email harvesting.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="emailType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class emailType {

        /// <summary>
        /// The part before the at sign, written as the id attribute. The full address exists only
        /// when a caller joins id, an at sign and domain; this class never combines them.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="id", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __id;

        /// <summary>
        /// The part after the at sign, written as the domain attribute. Like id, it is passed
        /// through with no format check.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="domain", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __domain;

        /// <summary>
        /// Pass-through to the id attribute field; null drops the attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string domain {
            get {
                return this.__domain;
            }
            set {
                this.__domain = value;
            }
        }
    }
    
    /// <summary>
    /// An ordered sequence of points.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ptsegType", Namespace="http://www.topografix.com/GPX/1/1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ptsegType {

        /// <summary>
        /// Each item becomes one pt element in list order, directly inside the segment element. The
        /// members below all reach this list through the ptCollection getter, never through the
        /// field, so they never see null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ptType), ElementName="pt", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.topografix.com/GPX/1/1")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ptTypeCollection __ptCollection;
        
        /// <summary>
        /// DispId -4 is the standard COM identifier for a collection enumerator, so COM clients can
        /// enumerate the points. The public method also lets C# foreach run over a ptsegType
        /// directly. Because it goes through the lazy getter, enumerating an empty segment yields
        /// no items instead of failing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ptCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Forwards to the list and returns whatever its Add returns. Points are appended at the
        /// end, so call order is segment order.
        /// </summary>
        public ptType Add(ptType obj) {
            return this.ptCollection.Add(obj);
        }

        /// <summary>
        /// Read-only by index; to replace a point, use Remove and Add or change ptCollection
        /// directly. Index checking is left entirely to the list's own indexer.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ptType this[int index] {
            get {
                return this.ptCollection[index];
            }
        }

        /// <summary>
        /// Reading Count on a new segment creates the empty list through the getter and returns 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.ptCollection.Count;
            }
        }
        
        /// <summary>
        /// Empties the existing list rather than setting the field to null, so references a caller
        /// already holds to ptCollection see the cleared list.
        /// </summary>
        public void Clear() {
            this.ptCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the point at index first, then removes that object by value rather than by
        /// position, and returns it so the caller still holds the removed point. An invalid index
        /// fails at the lookup, before anything is removed.
        /// </summary>
        public ptType Remove(int index) {
            ptType result = this.ptCollection[index];
            this.ptCollection.Remove(result);
            return result;
        }
        
        /// <summary>
        /// Casts to ArrayList so that an object of any type can be passed. ArrayList.Remove takes
        /// out the first item equal to obj and does nothing when no such item is present, so this
        /// method has no result and no error for a miss.
        /// </summary>
        public void Remove(object obj) {
            ((System.Collections.ArrayList)this.ptCollection).Remove(obj);
        }
        
        /// <summary>
        /// Same lazy pattern as the other lists. A setter call with a different list swaps out the
        /// whole point sequence, and every ptsegType member then works on the new list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ptTypeCollection ptCollection {
            get {
                if (this.__ptCollection == null) {
                    this.__ptCollection = new ptTypeCollection();
                }
                return this.__ptCollection;
            }
            set {
                this.__ptCollection = value;
            }
        }
    }
}
