// Stand-in for the SharpKml package, which no registry here serves: the part of the KML 2.2
// object model that the library builds and reads. Base holds the serializer and parser, Engine
// the KMZ reader and Flatten.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    public abstract class Element
    {
        internal virtual IEnumerable<Element> Children => Enumerable.Empty<Element>();

        internal abstract void Write(XmlWriter writer);
    }

    public class Kml : Element
    {
        public Feature Feature { get; set; }

        internal override IEnumerable<Element> Children => new Element[] { Feature }.Where(e => e != null);

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("kml", Serializer.Namespace);
            Feature?.Write(writer);
            writer.WriteEndElement();
        }
    }

    public class Description
    {
        public string Text { get; set; }
    }

    public abstract class Feature : Element
    {
        private readonly List<StyleSelector> styles = new List<StyleSelector>();

        public string Name { get; set; }

        public Description Description { get; set; }

        public void AddStyle(StyleSelector style)
        {
            styles.Add(style);
        }

        internal override IEnumerable<Element> Children => styles;

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name, Serializer.Namespace);
            if (Name != null)
            {
                writer.WriteElementString("name", Serializer.Namespace, Name);
            }
            if (Description?.Text != null)
            {
                writer.WriteElementString("description", Serializer.Namespace, Description.Text);
            }
            foreach (var style in styles)
            {
                style.Write(writer);
            }
            foreach (var child in Children.Skip(styles.Count))
            {
                child.Write(writer);
            }
            writer.WriteEndElement();
        }
    }

    public abstract class Container : Feature
    {
        private readonly List<Feature> features = new List<Feature>();

        public void AddFeature(Feature feature)
        {
            features.Add(feature);
        }

        internal override IEnumerable<Element> Children => base.Children.Concat(features);
    }

    public class Document : Container
    {
    }

    public class Folder : Container
    {
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }

        internal override IEnumerable<Element> Children => base.Children.Concat(new Element[] { Geometry }.Where(e => e != null));
    }

    public abstract class Geometry : Element
    {
    }

    public class Point : Geometry
    {
        public Vector Coordinate { get; set; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Point", Serializer.Namespace);
            writer.WriteElementString("coordinates", Serializer.Namespace, Coordinate.ToString());
            writer.WriteEndElement();
        }
    }

    public class LineString : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("LineString", Serializer.Namespace);
            writer.WriteElementString("coordinates", Serializer.Namespace, string.Join(" ", Coordinates));
            writer.WriteEndElement();
        }
    }

    public class CoordinateCollection : List<Vector>
    {
    }

    public abstract class StyleSelector : Element
    {
    }

    /// <summary>
    /// This stub's Style holds and writes only a LineStyle, whereas SharpKml's Style also has icon,
    /// label, polygon, balloon and list styles and an id.
    /// </summary>
    public class Style : StyleSelector
    {
        public LineStyle Line { get; set; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Style", Serializer.Namespace);
            Line?.Write(writer);
            writer.WriteEndElement();
        }
    }

    public class LineStyle : Element
    {
        public Color32? Color { get; set; }

        public double? Width { get; set; }

        internal override void Write(XmlWriter writer)
        {
            writer.WriteStartElement("LineStyle", Serializer.Namespace);
            if (Color.HasValue)
            {
                writer.WriteElementString("color", Serializer.Namespace, Color.Value.ToString());
            }
            if (Width.HasValue)
            {
                writer.WriteElementString("width", Serializer.Namespace, XmlConvert.ToString(Width.Value));
            }
            writer.WriteEndElement();
        }
    }
}
