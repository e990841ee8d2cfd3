// Stand-in for the SharpKml package (see Dom.cs): the KMZ reader and Flatten.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SharpKml.Base;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public static class ElementExtensions
    {
        /// <summary>
        /// The element and everything below it, parents before their children.
        /// </summary>
        public static IEnumerable<Element> Flatten(this Element element)
        {
            return new[] { element }.Concat(element.Children.SelectMany(Flatten));
        }
    }

    public class KmlFile
    {
        public Element Root { get; internal set; }
    }

    /// <summary>
    /// A KMZ file is a zip archive; its default KML file is the first .kml entry in it.
    /// </summary>
    public class KmzFile : System.IDisposable
    {
        private readonly ZipArchive archive;

        private KmzFile(ZipArchive archive)
        {
            this.archive = archive;
        }

        public static KmzFile Open(Stream stream)
        {
            return new KmzFile(new ZipArchive(stream, ZipArchiveMode.Read));
        }

        public KmlFile GetDefaultKmlFile()
        {
            ZipArchiveEntry entry = archive.Entries.FirstOrDefault(e => e.FullName.EndsWith(".kml", System.StringComparison.OrdinalIgnoreCase));
            if (entry == null)
            {
                return null;
            }
            var parser = new Parser();
            using (var reader = new StreamReader(entry.Open()))
            {
                parser.ParseString(reader.ReadToEnd(), true);
            }
            return new KmlFile { Root = parser.Root };
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
