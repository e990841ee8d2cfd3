/*
 * Picks a parser or exporter from hard-coded tables of FormatDescription entries and creates it by
 * reflection. ParserFactory.Parse turns the filename into a lowercase extension, takes the first
 * parser entry with that Fileextension, builds the type named in its Classname through
 * Type.GetType and Activator.CreateInstance, and hands it the stream. ExporterFactory.Export
 * follows the same path but matches the cleaned format string against Id instead of Fileextension.
 * The tables are rebuilt on every call, and the same lists are returned to callers that list the
 * available formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obvaria.GeoLibrary.Garmin;
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.Kml;
using Obvaria.GeoLibrary.NMEA;
using Obvaria.GeoLibrary.TomTom;

using Obvaria.GeoLibrary.CSV;
using Obvaria.GeoLibrary.Geocaching;
using Obvaria.GeoLibrary.Calculation;
using Obvaria.GeoLibrary.GPX;

namespace Obvaria.GeoLibrary
{
    public class ParserFactory
    {
        public static GeoDocument Parse(string filename, Stream stream)
        {
            // A name with no matching parser entry, such as "notes.txt" giving "txt", makes First
            // throw InvalidOperationException, so unknown formats surface as exceptions rather
            // than null.
            return DocumentIdentifier.GetParserForFileExtension(DocumentIdentifier.GetFileExtension(filename)).ParseFile(stream, filename);
        }

        /// <summary>
        /// Returns a fresh list on each call, so callers may modify it without touching the table.
        /// </summary>
        public static List<FormatDescription> getAvailableFormats()
        {
            return DocumentIdentifier.GetParser();
        }
    }

    public class ExporterFactory
    {
        public static void Export(GeoDocument geodocument, Stream stream, string exportformat)
        {
            // The format passes through GetFileExtension, which returns a dot-free id such as
            // "tom_tom_asc" unchanged apart from lowercasing; the result is matched against Id, so
            // callers must pass an Id, not a file extension.
            DocumentIdentifier.GetExporterForFormat(DocumentIdentifier.GetFileExtension(exportformat)).Export(geodocument, stream);
        }
        public static List<FormatDescription> getAvailableFormats()
        {
            return DocumentIdentifier.GetExporter();
        }

        /// <summary>
        /// Returns the Fileextension of the exporter whose Id matches, e.g. "garmin_poi_loader"
        /// gives "csv"; an unknown id gives "" rather than throwing.
        /// </summary>
        public static string getFileExtension(string id)
        {
            List<FormatDescription> extension = getAvailableFormats();
            string value = "";
            foreach (var x in extension.Where(x => x.Id == id))
            {
                value = x.Fileextension;
            }

            return value;
        }

        /// <summary>
        /// Always writes with GeoJsonMapExporter, which has no entry in the exporter table, so this
        /// output cannot be chosen through Export.
        /// </summary>
        public static void InternalMapExport(GeoDocument geodocument, Stream stream)
        {
            IGeoExporter parser = new GeoJson.GeoJsonMapExporter();
            parser.Export(geodocument, stream);
        }
    }

    /// <summary>
    /// One row of the format tables: Classname holds the full type name for reflection,
    /// Fileextension is the lookup key for parsers and Id is the lookup key for exporters.
    /// </summary>
    public class FormatDescription
    {
        public string Fileextension { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Supportpois { get; set; }

        public bool Supportmultiplepoicategories { get; set; }

        public bool Supportroutes { get; set; }

        public string Id { get; set; }

        public string Classname { get; set; }
    }

    /// <summary>
    /// Holds the lookup tables; the string fields are the Id values used in them and by callers of
    /// Export.
    /// </summary>
    class DocumentIdentifier
    {
        public static string KML = "kml";
        public static string KMZ = "kmz";
        public static string GPX = "gpx";
        public static string OSM = "osm";
        public static string NMEA = "nmea";
        public static string GARMIN_POI = "garmin_poi_loader";
        public static string TOM_TOM_ITN = "tom_tom_itn";
        public static string TOM_TOM_ASC = "tom_tom_asc";
        public static string TOM_TOM_OV2 = "ov2";
        public static string CSV = "csv";
        public static string GEOJSON = "json";
        public static string TCX = "garmin_tcx";
        public static string LOC = "loc";

        public static string GetFileExtension(string filename)
        {
            // Path.GetExtension yields e.g. ".GPX" for "Track.GPX"; swapping the dot for a space
            // and trimming leaves "gpx" after lowercasing.
            string fileextension = Path.GetExtension(filename).Replace('.',' ').Trim().ToLower();
            // With no extension the whole name is used lowercased, so a bare format name like
            // "kml" or an exporter id works as input too.
            if (fileextension.Equals(""))
                fileextension = filename.ToLower();

            return fileextension;
        }

        public static IGeoParser GetParserForFileExtension(string fileextension)
        {
            // Matching is exact and case-sensitive against already-lowercased input; Type.GetType
            // gets only a full type name, so the type is looked up without an assembly name.
            return Activator.CreateInstance(Type.GetType(GetParser().First(f => f.Fileextension.Equals(fileextension)).Classname)) as IGeoParser;
        }

        /// <summary>
        /// KML and KMZ both map to KmlParser; only the extension differs, so that parser receives
        /// the filename to tell them apart if needed.
        /// </summary>
        public static List<FormatDescription> GetParser()
        {
            return new List<FormatDescription>()
            {
                new FormatDescription(){Id = KML, Description = "Keyhole Markup Language", Name = "KML", Fileextension="kml", Supportpois=true, Supportroutes=true, Classname=typeof(Kml.KmlParser).FullName},
                new FormatDescription(){Id = KMZ, Description = "Keyhole Markup Language", Name = "KMZ", Fileextension="kmz", Supportpois=true, Supportroutes=true, Classname=typeof(Kml.KmlParser).FullName},
                new FormatDescription(){Id = GPX, Description = "GPS Exchange Format", Name = "GPX", Fileextension="gpx", Supportpois=true, Supportroutes=true, Classname=typeof(GPX.GPXParser).FullName},
                new FormatDescription(){Id = NMEA, Description = "National Marine Electronics Association", Name = "NMEA", Fileextension="nmea", Supportpois=true, Supportroutes=true, Classname=typeof(NMEA.NMEAParser).FullName},
                new FormatDescription(){Id = OSM, Description = "Openstreetmap", Name = "OSM", Fileextension="osm", Supportpois=true, Supportroutes=true, Classname=typeof(OSM.OSMXMLParser).FullName},
                new FormatDescription(){Id = TOM_TOM_ITN, Description = "TomTom ITN", Name = "ITN", Fileextension="itn", Supportpois=false, Supportroutes=true, Classname=typeof(TomTom.ItnParser).FullName},
                new FormatDescription(){Id = TOM_TOM_ASC, Description = "TomTom ASC", Name = "ASC", Fileextension="asc", Supportpois=true, Supportroutes=false, Classname=typeof(TomTom.AscParser).FullName},
                new FormatDescription(){Id = CSV, Description = "CSV File", Name = "CSV", Fileextension="csv", Supportpois=true, Supportroutes=true, Classname=typeof(CSV.CSVParser).FullName},
                new FormatDescription(){Id = TCX, Description = "Garmin Training Center", Name = "TCX", Fileextension="tcx", Supportpois=false, Supportroutes=true, Classname=typeof(Garmin.TCXParser).FullName},
                new FormatDescription(){Id = LOC, Description = "Geocaching", Name = "LOC", Fileextension="loc", Supportpois=true, Supportroutes=false, Classname=typeof(Geocaching.LocParser).FullName},

            };
        }

        /// <summary>
        /// Matches on Id; a missing id makes First throw InvalidOperationException.
        /// </summary>
        public static IGeoExporter GetExporterForFormat(string exporterformat)
        {
            return Activator.CreateInstance(Type.GetType(GetExporter().First(f => f.Id.Equals(exporterformat)).Classname)) as IGeoExporter;
        }

        /// <summary>
        /// The Garmin POI exporter writes files with extension "csv", so such a file read back
        /// through Parse is routed to CSVParser.
        /// </summary>
        public static List<FormatDescription> GetExporter()
        {
            return new List<FormatDescription>()
            {
                new FormatDescription(){Id = KML, Description = "Keyhole Markup Language", Name = "KML", Fileextension="kml", Supportpois=true, Supportmultiplepoicategories=true, Supportroutes=true, Classname=typeof(Kml.KmlExporter).FullName},
                new FormatDescription(){Id = GPX, Description = "GPS Exchange Format", Name = "GPX", Fileextension="gpx", Supportpois=true, Supportmultiplepoicategories=true, Supportroutes=true, Classname=typeof(GPX.GPXExporter).FullName},
                new FormatDescription(){Id = GARMIN_POI, Description = "Garmin POI", Name = "Garmin POI", Fileextension="csv", Supportpois=true, Supportmultiplepoicategories=false, Supportroutes=false, Classname=typeof(Garmin.GarminPOILoaderExporter).FullName},
                new FormatDescription(){Id = GEOJSON, Description = "GeoJSon", Name = "GeoJson", Fileextension="json", Supportpois=true, Supportmultiplepoicategories=true, Supportroutes=true, Classname=typeof(GeoJson.GeoJsonExporter).FullName},
                new FormatDescription(){Id = TOM_TOM_ASC, Description = "TomTom ASC", Name = "ASC", Fileextension="asc", Supportpois=true, Supportmultiplepoicategories=false, Supportroutes=false, Classname=typeof(TomTom.AscExporter).FullName},
                new FormatDescription(){Id = TOM_TOM_OV2, Description = "TomTom OV2", Name = "OV2", Fileextension="ov2", Supportpois=true, Supportmultiplepoicategories=false, Supportroutes=false, Classname=typeof(TomTom.Ov2Exporter).FullName}
            };
        }
    }
}
