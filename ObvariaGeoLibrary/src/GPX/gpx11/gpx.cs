/*
 * Declares the XML-serializable types that map to GPX 1.1 elements, together with ArrayList-based
 * collections that give them typed Add, Insert, indexer and Remove members. Each element type
 * keeps its serialized state in public fields prefixed with two underscores, which carry the
 * XmlSerializer attributes. Matching properties without the prefix are marked XmlIgnore, so each
 * value is written only once. Value attributes that XML serialization cannot omit on its own are
 * paired with a Specified flag, which the property setters raise. Collection-valued fields are
 * serialized as repeated sibling elements without a wrapper element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obvaria.GeoLibrary.GPX.gpx11 
{
    /// <summary>
    /// Typed wrapper over ArrayList for trkType; the inherited untyped members still accept any
    /// object, and the typed indexer then fails with InvalidCastException on an item of another
    /// type.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class trkTypeCollection : System.Collections.ArrayList {
        /// <summary>
        /// Returns the added object itself so a caller can add and then fill it in one expression.
        /// </summary>
        public trkType Add(trkType obj) {
            base.Add(obj);
            return obj;
        }

        /// <summary>
        /// Appends a new default trkType and returns it for the caller to populate.
        /// </summary>
        public trkType Add() {
            return Add(new trkType());
        }

        public void Insert(int index, trkType obj) {
            base.Insert(index, obj);
        }

        /// <summary>
        /// Hides the object-typed ArrayList indexer with one that casts on read, so callers get a
        /// trkType without their own cast.
        /// </summary>
        public new trkType this[int index] {
            get {
                return ((trkType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(trkType obj) {
            base.Remove(obj);
        }
    }
    /// <summary>
    /// A hyperlink reference: href is written as an attribute, while text and type become child
    /// elements.
    /// </summary>
    [SerializableAttribute()]
    [XmlType(TypeName = "linkType", Namespace = "http://www.topografix.com/GPX/1/1")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class linkType {

        /// <summary>
        /// Declared as anyURI, yet held as a plain string; the serializer writes the value as
        /// given.
        /// </summary>
        [XmlAttribute(AttributeName = "href", DataType = "anyURI")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __href;

        /// <summary>
        /// IsNullable false means a null field produces no element rather than an element marked
        /// xsi:nil.
        /// </summary>
        [XmlElement(ElementName = "text", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __text;

        [XmlElement(ElementName = "type", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __type;

        /// <summary>
        /// The property is XmlIgnore so the value is serialized only through the underlying field.
        /// </summary>
        [XmlIgnore()]
        public string href
        {
            get
            {
                return __href;
            }
            set
            {
                __href = value;
            }
        }

        [XmlIgnore()]
        public string text
        {
            get
            {
                return __text;
            }
            set
            {
                __text = value;
            }
        }

        [XmlIgnore()]
        public string type
        {
            get
            {
                return __type;
            }
            set
            {
                __type = value;
            }
        }

    }

    /// <summary>
    /// Typed ArrayList wrapper for linkType, with the same cast-on-read indexer as the other
    /// collections.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class linkTypeCollection : System.Collections.ArrayList {
        public linkType Add(linkType obj) {
            base.Add(obj);
            return obj;
        }

        public linkType Add() {
            return Add(new linkType());
        }

        public void Insert(int index, linkType obj) {
            base.Insert(index, obj);
        }

        public new linkType this[int index] {
            get {
                return ((linkType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(linkType obj) {
            base.Remove(obj);
        }
    }

    /// <summary>
    /// Typed ArrayList wrapper for wptType; the exporter fills it through AddRange, which it
    /// inherits from ArrayList.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class wptTypeCollection : System.Collections.ArrayList {
        public wptType Add(wptType obj) {
            base.Add(obj);
            return obj;
        }

        public wptType Add() {
            return Add(new wptType());
        }

        public void Insert(int index, wptType obj) {
            base.Insert(index, obj);
        }

        public new wptType this[int index] {
            get {
                return ((wptType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(wptType obj) {
            base.Remove(obj);
        }
    }
    /// <summary>
    /// Rectangle given by minimum and maximum latitude and longitude, each written as an attribute
    /// only when its Specified flag is true.
    /// </summary>
    [SerializableAttribute()]
    [XmlType(TypeName = "boundsType", Namespace = "http://www.topografix.com/GPX/1/1")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class boundsType {

        [XmlAttribute(AttributeName = "minlat", DataType = "decimal")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __minlat;

        /// <summary>
        /// The serializer writes minlat only when this is true; the field defaults to false, so
        /// assigning __minlat directly leaves the attribute out.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __minlatSpecified;

        [XmlAttribute(AttributeName = "minlon", DataType = "decimal")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __minlon;

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __minlonSpecified;

        [XmlAttribute(AttributeName = "maxlat", DataType = "decimal")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __maxlat;

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __maxlatSpecified;

        [XmlAttribute(AttributeName = "maxlon", DataType = "decimal")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public decimal __maxlon;

        [XmlIgnore()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool __maxlonSpecified;

        /// <summary>
        /// Setting the property also raises the Specified flag, so minlat = 0 still emits
        /// minlat="0", whereas an untouched bound is omitted.
        /// </summary>
        [XmlIgnore()]
        public decimal minlat {
            get {
                return __minlat;
            }
            set {
                __minlat = value;
                __minlatSpecified = true;
            }
        }

        [XmlIgnore()]
        public decimal minlon {
            get {
                return __minlon;
            }
            set {
                __minlon = value;
                __minlonSpecified = true;
            }
        }

        [XmlIgnore()]
        public decimal maxlat {
            get {
                return __maxlat;
            }
            set {
                __maxlat = value;
                __maxlatSpecified = true;
            }
        }

        [XmlIgnore()]
        public decimal maxlon {
            get {
                return __maxlon;
            }
            set {
                __maxlon = value;
                __maxlonSpecified = true;
            }
        }

    }

    /// <summary>
    /// Typed ArrayList wrapper for rteType, used by the exporter to collect one entry per selected
    /// route.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class rteTypeCollection : System.Collections.ArrayList {
        public rteType Add(rteType obj) {
            base.Add(obj);
            return obj;
        }

        public rteType Add() {
            return Add(new rteType());
        }

        public void Insert(int index, rteType obj) {
            base.Insert(index, obj);
        }

        public new rteType this[int index] {
            get {
                return ((rteType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(rteType obj) {
            base.Remove(obj);
        }
    }

    /// <summary>
    /// Container for elements outside the GPX schema; any child element is captured into or written
    /// from Any unchanged.
    /// </summary>
    [SerializableAttribute()]
    [XmlType(TypeName = "extensionsType", Namespace = "http://www.topografix.com/GPX/1/1")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class extensionsType {

        /// <summary>
        /// XmlAnyElement binds every child element not mapped elsewhere to this array; when it is
        /// null, extensions stays empty.
        /// </summary>
        [XmlAnyElement()]
        public System.Xml.XmlElement[] Any;

        public extensionsType() {
        }
    }


    /// <summary>
    /// Typed ArrayList wrapper for ptType, following the same pattern as the other collections.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ptTypeCollection : System.Collections.ArrayList {
        public ptType Add(ptType obj) {
            base.Add(obj);
            return obj;
        }

        public ptType Add() {
            return Add(new ptType());
        }

        public void Insert(int index, ptType obj) {
            base.Insert(index, obj);
        }

        public new ptType this[int index] {
            get {
                return ((ptType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(ptType obj) {
            base.Remove(obj);
        }
    }

    /// <summary>
    /// One track: descriptive text elements, links, a number, extensions and the segments that hold
    /// its points.
    /// </summary>
    [SerializableAttribute()]
    [XmlType(TypeName = "trkType", Namespace = "http://www.topografix.com/GPX/1/1")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class trkType {

        [XmlElement(ElementName = "name", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __name;

        [XmlElement(ElementName = "cmt", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __cmt;

        [XmlElement(ElementName = "desc", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __desc;

        [XmlElement(ElementName = "src", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __src;

        /// <summary>
        /// Each linkType in the collection becomes its own link element directly under trk; a null
        /// collection writes none.
        /// </summary>
        [XmlElement(Type = typeof(linkType), ElementName = "link", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public linkTypeCollection __linkCollection;

        /// <summary>
        /// Kept as a string with a nonNegativeInteger schema type, so the value is written exactly
        /// as assigned.
        /// </summary>
        [XmlElement(ElementName = "number", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "nonNegativeInteger", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __number;

        [XmlElement(ElementName = "type", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, DataType = "string", Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string __type;

        [XmlElement(Type = typeof(extensionsType), ElementName = "extensions", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public extensionsType __extensions;

        /// <summary>
        /// Each trkseg item becomes a separate trkseg sibling element, e.g. two items give two
        /// trkseg elements in list order.
        /// </summary>
        [XmlElement(Type = typeof(trksegType), ElementName = "trkseg", IsNullable = false, Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.topografix.com/GPX/1/1")]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public trksegTypeCollection __trksegCollection;

        [XmlIgnore()]
        public string name {
            get {
                return __name;
            }
            set {
                __name = value;
            }
        }

        [XmlIgnore()]
        public string cmt {
            get {
                return __cmt;
            }
            set {
                __cmt = value;
            }
        }

        [XmlIgnore()]
        public string desc {
            get {
                return __desc;
            }
            set {
                __desc = value;
            }
        }

        [XmlIgnore()]
        public string src {
            get {
                return __src;
            }
            set {
                __src = value;
            }
        }

        /// <summary>
        /// Reading this property creates an empty collection when the field is null, so a plain
        /// read changes the field from null to an empty list.
        /// </summary>
        [XmlIgnore()]
        public linkTypeCollection linkCollection {
            get {
                if ((__linkCollection == null)) {
                    __linkCollection = new linkTypeCollection();
                }
                return __linkCollection;
            }
            set {
                __linkCollection = value;
            }
        }

        [XmlIgnore()]
        public string number {
            get {
                return __number;
            }
            set {
                __number = value;
            }
        }

        [XmlIgnore()]
        public string type {
            get {
                return __type;
            }
            set {
                __type = value;
            }
        }

        /// <summary>
        /// Reading this property creates an empty extensionsType on first access, so after a read
        /// the field is no longer null.
        /// </summary>
        [XmlIgnore()]
        public extensionsType extensions {
            get {
                if ((__extensions == null)) {
                    __extensions = new extensionsType();
                }
                return __extensions;
            }
            set {
                __extensions = value;
            }
        }

        /// <summary>
        /// Lazy getter like linkCollection; the exporter assigns the field directly and never goes
        /// through this property.
        /// </summary>
        [XmlIgnore()]
        public trksegTypeCollection trksegCollection {
            get {
                if ((__trksegCollection == null)) {
                    __trksegCollection = new trksegTypeCollection();
                }
                return __trksegCollection;
            }
            set {
                __trksegCollection = value;
            }
        }
    }

    /// <summary>
    /// Typed ArrayList wrapper for trksegType; the exporter adds exactly one segment per track.
    /// </summary>
    [SerializableAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class trksegTypeCollection : System.Collections.ArrayList {
        public trksegType Add(trksegType obj) {
            base.Add(obj);
            return obj;
        }

        public trksegType Add() {
            return Add(new trksegType());
        }

        public void Insert(int index, trksegType obj) {
            base.Insert(index, obj);
        }

        /// <summary>
        /// Cast-on-read indexer; the setter accepts the typed value and stores it through the base
        /// ArrayList.
        /// </summary>
        public new trksegType this[int index] {
            get {
                return ((trksegType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }

        public void Remove(trksegType obj) {
            base.Remove(obj);
        }
    }
}
