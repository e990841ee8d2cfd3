// Stand-in for the SharpKml package (see Dom.cs): coordinates, colours, and the KML 2.2 writer
// and reader.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Base
{
    public class Vector
    {
        public Vector(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public Vector(double latitude, double longitude, double altitude) : this(latitude, longitude)
        {
            Altitude = altitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }

        // KML writes a position as longitude,latitude[,altitude].
        public override string ToString()
        {
            string text = XmlConvert.ToString(Longitude) + "," + XmlConvert.ToString(Latitude);
            return Altitude.HasValue ? text + "," + XmlConvert.ToString(Altitude.Value) : text;
        }
    }

    /// <summary>
    /// A KML colour: eight hexadecimal digits in the order alpha, blue, green, red.
    /// </summary>
    public struct Color32
    {
        private readonly uint abgr;

        private Color32(uint abgr)
        {
            this.abgr = abgr;
        }

        public static Color32 Parse(string value)
        {
            return new Color32(uint.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return abgr.ToString("x8", CultureInfo.InvariantCulture);
        }
    }

    public class Serializer
    {
        internal const string Namespace = "http://www.opengis.net/kml/2.2";

        public void Serialize(Element root, Stream stream)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                root.Write(writer);
            }
        }
    }

    public class Parser
    {
        public Element Root { get; private set; }

        public void ParseString(string xml, bool namespaces)
        {
            // The namespaces argument is ignored: elements are matched by local name whatever
            // their namespace, whereas in SharpKml this flag decides whether namespaces are
            // honoured.
            Root = Read(XElement.Parse(xml));
        }

        internal static Element Read(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "kml":
                    return new Kml { Feature = Children(element).OfType<Feature>().FirstOrDefault() };
                case "Document":
                case "Folder":
                    Container container = element.Name.LocalName == "Document" ? (Container)new Document() : new Folder();
                    ReadFeature(container, element);
                    foreach (var feature in Children(element).OfType<Feature>())
                    {
                        container.AddFeature(feature);
                    }
                    return container;
                case "Placemark":
                    var placemark = new Placemark { Geometry = Children(element).OfType<Geometry>().FirstOrDefault() };
                    ReadFeature(placemark, element);
                    return placemark;
                case "Point":
                    return new Point { Coordinate = Coordinates(element).FirstOrDefault() };
                case "LineString":
                    var coordinates = new CoordinateCollection();
                    coordinates.AddRange(Coordinates(element));
                    return new LineString { Coordinates = coordinates };
                // Any other element, Style among them, is dropped with everything inside it in
                // this stub, whereas SharpKml reads its known elements and keeps unknown ones as
                // UnknownElement.
                default:
                    return null;
            }
        }

        private static System.Collections.Generic.IEnumerable<Element> Children(XElement element)
        {
            return element.Elements().Select(Read).Where(e => e != null);
        }

        private static void ReadFeature(Feature feature, XElement element)
        {
            feature.Name = Value(element, "name");
            string description = Value(element, "description");
            if (description != null)
            {
                feature.Description = new Description { Text = description };
            }
        }

        private static string Value(XElement element, string name)
        {
            return element.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }

        private static System.Collections.Generic.IEnumerable<Vector> Coordinates(XElement element)
        {
            string text = Value(element, "coordinates") ?? "";
            foreach (string tuple in text.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                double[] values = tuple.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                yield return values.Length > 2 ? new Vector(values[1], values[0], values[2]) : new Vector(values[1], values[0]);
            }
        }
    }
}
