/*
 * Tests for the library's readers and writers. Parsing picks a parser by the file name's
 * extension, ignoring case, and reads a stream; exporting writes a GeoDocument to a stream under a
 * format id. ReadsEachFormat checks the item counts and first coordinate of a sample per readable
 * format, the detail tests pin down per-format parsing rules, and the writer tests start from
 * SampleDocument, where some waypoints, route points and routes are unselected, to check that only
 * selected items are written and that coordinates keep their order.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Obvaria.GeoLibrary;
using Obvaria.GeoLibrary.GeoObjects;
using Xunit;

public class FormatTests
{
    /// <summary>
    /// KML coordinates run longitude, latitude, altitude; the point becomes a waypoint with
    /// altitude 12 and the LineString a route.
    /// </summary>
    const string Kml = "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Folder><name>F</name>"
        + "<Placemark><name>Tower</name><description>old</description><Point><coordinates>-0.1246,51.5007,12</coordinates></Point></Placemark>"
        + "<Placemark><name>Walk</name><LineString><coordinates>8,50 8.1,50.1</coordinates></LineString></Placemark>"
        + "</Folder></Document></kml>";

    internal static GeoDocument Parse(string filename, string content)
    {
        return ParserFactory.Parse(filename, new MemoryStream(Encoding.UTF8.GetBytes(content)));
    }

    internal static byte[] Export(GeoDocument document, string format)
    {
        var stream = new MemoryStream();
        ExporterFactory.Export(document, stream, format);
        return stream.ToArray();
    }

    /// <summary>
    /// Falls back to the first point of the routes, then the tracks, so formats without waypoints
    /// still give a coordinate to compare.
    /// </summary>
    static GeoWaypoint FirstWaypoint(GeoDocument document)
    {
        return document.WaypointCategorieList.SelectMany(c => c.WaypointList)
            .Concat(document.RouteList.Concat(document.TrackList).SelectMany(r => r.RoutePoints)).First();
    }

    /// <summary>
    /// GPX: two trkseg in one trk make a single track. NMEA: the RMC and GGA sentences describe one
    /// fix and give one waypoint, with 4807.038 N read as 48 degrees 7.038 minutes = 48.1173. OSM:
    /// a way becomes a track and its nodes are not waypoints. ITN: each line is a route point with
    /// values scaled by 100000, so -12000 is -0.12. ASC runs longitude, latitude, name; the CSV
    /// header puts latitude first.
    /// </summary>
    [Theory]
    [InlineData("a.gpx", 1, 1, 1, 51.5007, -0.1246, "<gpx xmlns=\"http://www.topografix.com/GPX/1/1\"><wpt lat=\"51.5007\" lon=\"-0.1246\"><ele>12</ele><name>Tower</name></wpt>"
        + "<rte><name>R</name><rtept lat=\"51\" lon=\"-0.5\"/><rtept lat=\"51.1\" lon=\"-0.4\"/></rte>"
        + "<trk><name>T</name><trkseg><trkpt lat=\"50\" lon=\"8\"><time>2020-01-02T03:04:05Z</time></trkpt></trkseg><trkseg><trkpt lat=\"50.1\" lon=\"8.1\"/></trkseg></trk></gpx>")]
    [InlineData("a.kml", 1, 1, 0, 51.5007, -0.1246, Kml)]
    [InlineData("a.nmea", 1, 0, 0, 48.1173, 11.516667, "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A\n"
        + "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47")]
    [InlineData("a.osm", 0, 0, 1, 51.5, -0.1, "<osm version=\"0.6\"><node id=\"1\" lat=\"51.5\" lon=\"-0.1\"/><node id=\"2\" lat=\"51.6\" lon=\"-0.2\"/>"
        + "<way id=\"10\"><nd ref=\"1\"/><nd ref=\"2\"/><tag k=\"name\" v=\"High Street\"/></way></osm>")]
    [InlineData("a.itn", 0, 1, 0, 51.5, -0.12, "-12000|5150000|London|4|\n1234567|9999999|Far|2|")]
    [InlineData("a.asc", 2, 0, 0, 51.5, -0.12, "-0.12,51.5,\"Home\"\n2.29,48.86,\"Paris\"")]
    [InlineData("a.csv", 1, 0, 0, 51.5, -0.12, "name,description,latitude,longitude\nHome,My house,51.5,-0.12")]
    [InlineData("a.tcx", 0, 0, 1, 50.1, 8.6, "<TrainingCenterDatabase xmlns=\"http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v2\"><Activities><Activity><Lap><Track>"
        + "<Trackpoint><Time>2013-07-28T18:00:55Z</Time><Position><LatitudeDegrees>50.1</LatitudeDegrees><LongitudeDegrees>8.6</LongitudeDegrees></Position><AltitudeMeters>100</AltitudeMeters></Trackpoint>"
        + "</Track></Lap></Activity></Activities></TrainingCenterDatabase>")]
    [InlineData("a.loc", 1, 0, 0, 47.1, 8.2, "<loc version=\"1.0\"><waypoint><name id=\"GC1\">Cache One</name><coord lat=\"47.1\" lon=\"8.2\"/><link text=\"Details\">http://example/gc1</link></waypoint></loc>")]
    public void ReadsEachFormat(string filename, int waypoints, int routes, int tracks, double latitude, double longitude, string content)
    {
        GeoDocument document = Parse(filename, content);

        // Waypoints are counted across all categories.
        Assert.Equal(waypoints, document.WaypointCategorieList.Sum(c => c.WaypointList.Count));
        Assert.Equal(routes, document.RouteList.Count);
        Assert.Equal(tracks, document.TrackList.Count);
        // Compared to 5 decimal places.
        Assert.Equal(latitude, FirstWaypoint(document).Latitude, 5);
        Assert.Equal(longitude, FirstWaypoint(document).Longitude, 5);
    }

    [Fact]
    public void ReadsTheDetailsOfEachFormat()
    {
        // Points of both segments are joined into one track in file order; a point without ele
        // gets altitude 0.
        GeoDocument gpx = Parse("a.gpx", "<gpx xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><name>T</name><trkseg>"
            + "<trkpt lat=\"50\" lon=\"8\"><ele>7.5</ele><time>2020-01-02T03:04:05Z</time></trkpt><trkpt lat=\"50.1\" lon=\"8.1\"><ele>9</ele></trkpt></trkseg>"
            + "<trkseg><trkpt lat=\"50.2\" lon=\"8.2\"><time>2020-01-02T04:04:05.5+01:00</time></trkpt></trkseg></trk></gpx>");
        GeoTrack track = gpx.TrackList.Single();
        Assert.Equal(new[] { 50, 50.1, 50.2 }, track.RoutePoints.Select(p => p.Latitude));
        Assert.Equal(new[] { 7.5, 9, 0 }, track.RoutePoints.Select(p => p.Altitude));
        Assert.Equal(new System.DateTime(2020, 1, 2, 3, 4, 5), track.RoutePoints[0].Date.ToUniversalTime());
        // The +01:00 offset is applied: 04:04:05.5+01:00 is 03:04:05.5 UTC.
        Assert.Equal(new System.DateTime(2020, 1, 2, 3, 4, 5, 500), track.RoutePoints[2].Date.ToUniversalTime());

        // 1234567 gives 12.34567, -9999999 gives -99.99999, 5 gives 0.00005 and -42 gives
        // -0.00042; the non-numeric line is skipped, leaving three points, and the third field
        // becomes the description.
        GeoDocument itn = Parse("a.itn", "-12000|5150000|London|4|\n1234567|-9999999|Far|2|\n5|-42|Near|2|\nno number|here|x|");
        Assert.Equal(new[] { -0.12, 12.34567, 0.00005 }, itn.RouteList[0].RoutePoints.Select(p => p.Longitude));
        Assert.Equal(new[] { 51.5, -99.99999, -0.00042 }, itn.RouteList[0].RoutePoints.Select(p => p.Latitude));
        Assert.Equal("London", itn.RouteList[0].RoutePoints[0].Description);

        // The way refers to node 3, which does not exist; it is skipped and the rest keep
        // reference order, 2 then 1.
        GeoDocument osm = Parse("a.osm", "<osm><node id=\"1\" lat=\"51.5\" lon=\"-0.1\"/><node id=\"2\" lat=\"51.6\" lon=\"-0.2\"/>"
            + "<way id=\"10\"><nd ref=\"2\"/><nd ref=\"3\"/><nd ref=\"1\"/><tag k=\"name\" v=\"High Street\"/></way></osm>");
        // The way's id becomes the track name and its name tag the description.
        Assert.Equal("10", osm.TrackList[0].Name);
        Assert.Equal("High Street", osm.TrackList[0].Description);
        Assert.Equal(new[] { 51.6, 51.5 }, osm.TrackList[0].RoutePoints.Select(p => p.Latitude));

        GeoDocument loc = Parse("a.loc", "<loc><waypoint><name>Cache One</name><coord lat=\"47.1\" lon=\"8.2\"/><link>http://example/gc1</link></waypoint></loc>");
        // Waypoints from LOC go into the category Geocache, with the link URL as description.
        Assert.Equal("Geocache", loc.WaypointCategorieList.Single().Category);
        Assert.Equal("http://example/gc1", loc.WaypointCategorieList[0].WaypointList[0].Description);
    }

    [Fact]
    public void ReadsTheKmlInsideAKmz()
    {
        var zip = new MemoryStream();
        // leaveOpen true keeps the memory stream usable after the archive is disposed, which
        // writes the zip's central directory.
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        {
            using (var writer = new StreamWriter(archive.CreateEntry("files/readme.txt").Open())) writer.Write("not kml");
            // The non-KML entry comes first, so the reader must search for the first entry ending
            // in .kml rather than take entry zero.
            using (var writer = new StreamWriter(archive.CreateEntry("doc.kml").Open())) writer.Write(Kml);
        }
        // Rewound so the parser reads from the start.
        zip.Position = 0;

        // The upper-case extension still selects the KMZ parser.
        GeoDocument document = ParserFactory.Parse("trip.KMZ", zip);

        GeoWaypoint tower = document.WaypointCategorieList.Single().WaypointList.Single();
        Assert.Equal(("Tower", "old", 51.5007, -0.1246, 12d), (tower.Name, tower.Description, tower.Latitude, tower.Longitude, tower.Altitude));
        Assert.Equal(new[] { 8, 8.1 }, document.RouteList.Single().RoutePoints.Select(p => p.Longitude));
    }

    /// <summary>
    /// GeoWaypoint takes longitude first; Hidden, the middle point of R and the whole route Off are
    /// unselected.
    /// </summary>
    static GeoDocument SampleDocument()
    {
        var document = new GeoDocument();
        document.AddWaypointToCategory(new GeoWaypoint(-0.1246, 51.5007) { Name = "Tower", Description = "old", Altitude = 12 }, "Sights");
        document.AddWaypointToCategory(new GeoWaypoint(2.2945, 48.8584) { Name = "Hidden", Selected = false }, "Sights");
        document.AddWaypointToCategory(new GeoWaypoint(13.4, 52.5) { Name = "Berlin" }, "Cities");
        var route = new GeoRoute { Name = "R" };
        route.RoutePoints.AddRange(new[] { new GeoWaypoint(8, 50), new GeoWaypoint(8.05, 50.05) { Selected = false }, new GeoWaypoint(8.1, 50.1) });
        document.RouteList.Add(route);
        document.RouteList.Add(new GeoRoute { Name = "Off", Selected = false, RoutePoints = { new GeoWaypoint(1, 1), new GeoWaypoint(2, 2) } });
        var track = new GeoTrack { Name = "T" };
        track.RoutePoints.AddRange(new[] { new GeoWaypoint(9, 47), new GeoWaypoint(9.1, 47.1) });
        document.TrackList.Add(track);
        return document;
    }

    [Theory]
    [InlineData("kml", "a.kml")]
    [InlineData("gpx", "a.gpx")]
    public void WritesSelectedItemsThatReadBack(string format, string filename)
    {
        // Written, then read back through the parser matching the extension.
        GeoDocument read = ParserFactory.Parse(filename, new MemoryStream(Export(SampleDocument(), format)));

        var waypoints = read.WaypointCategorieList.SelectMany(c => c.WaypointList).ToList();
        // The unselected Hidden is left out; Tower and Berlin come from two categories.
        Assert.Equal(new[] { "Tower", "Berlin" }, waypoints.Select(w => w.Name));
        Assert.Equal((51.5007, -0.1246, 12d, "old"), (waypoints[0].Latitude, waypoints[0].Longitude, waypoints[0].Altitude, waypoints[0].Description));
        var lines = read.RouteList.Concat(read.TrackList).ToList();
        // The unselected route Off is dropped, and GPX brings R back as a route and T as a track.
        Assert.Equal(new[] { "R", "T" }, lines.Select(r => r.Name));
        // The unselected middle point 50.05 of R is not written.
        Assert.Equal(new[] { 50, 50.1 }, lines[0].RoutePoints.Select(p => p.Latitude));
        Assert.Equal(new[] { 9, 9.1 }, lines[1].RoutePoints.Select(p => p.Longitude));
    }

    [Fact]
    public void WritesGpxElementsInTheSchemasOrder()
    {
        string gpx = Encoding.UTF8.GetString(Export(SampleDocument(), "gpx"));

        Assert.DoesNotContain("Specified", gpx);
        // Inside wpt the children follow the GPX schema order ele, time, name, desc, type, the
        // category is written as type, and a time is written though the sample sets none.
        Assert.Matches("<wpt lat=\"51.5007\" lon=\"-0.1246\">\\s*<ele>12</ele>\\s*<time>[^<]+</time>\\s*<name>Tower</name>\\s*<desc>old</desc>\\s*<type>Sights</type>", gpx);
    }

    [Fact]
    public void WritesPointFormats()
    {
        // One longitude,latitude,name line per selected waypoint; removing carriage returns makes
        // the check independent of line endings.
        Assert.Equal("-0.1246,51.5007,Tower\n13.4,52.5,Berlin\n", Encoding.UTF8.GetString(Export(SampleDocument(), "garmin_poi_loader")).Replace("\r", ""));

        GeoDocument asc = ParserFactory.Parse("a.asc", new MemoryStream(Export(SampleDocument(), "tom_tom_asc")));
        // Berlin has no description, so it reads back as empty.
        Assert.Equal(new[] { "old", "" }, asc.WaypointCategorieList[0].WaypointList.Select(w => w.Description));
        Assert.Equal(new[] { 52.5 }, asc.WaypointCategorieList[0].WaypointList.Skip(1).Select(w => w.Latitude));

        var ov2 = new BinaryReader(new MemoryStream(Export(SampleDocument(), "ov2")));
        // Each OV2 record starts with type byte 2.
        Assert.Equal(2, ov2.ReadByte());
        // The length is 1 type byte + 4 length + 4 longitude + 4 latitude = 13, plus the name and
        // its zero byte: 19 for Tower.
        Assert.Equal(13 + "Tower".Length + 1, ov2.ReadInt32());
        // Coordinates are stored times 100000 as little-endian integers: -0.1246 gives -12460 and
        // 51.5007 gives 5150070, longitude first.
        Assert.Equal((-12460, 5150070), (ov2.ReadInt32(), ov2.ReadInt32()));
        Assert.Equal("Tower\0", Encoding.ASCII.GetString(ov2.ReadBytes(6)));
        // The next record, Berlin, starts right after Tower's zero byte.
        Assert.Equal(2, ov2.ReadByte());
    }

    [Fact]
    public void WritesGeoJsonInLongitudeLatitudeOrder()
    {
        GeoDocument document = SampleDocument();
        // An unnamed single-point track; the expected features below hold no third LineString for
        // it.
        document.TrackList.Add(new GeoTrack { RoutePoints = { new GeoWaypoint(1, 1) } });
        JObject json = JObject.Parse(Encoding.UTF8.GetString(Export(document, "json")));

        var features = json["features"].ToList();
        Assert.Equal("FeatureCollection", (string)json["type"]);
        // Lines come first (route R, then track T), then the two selected waypoints; Off and
        // Hidden are absent.
        Assert.Equal(new[] { "LineString", "LineString", "Point", "Point" }, features.Select(f => (string)f["geometry"]["type"]));
        // Positions are longitude, latitude, altitude with altitude 0 written; R's unselected
        // middle point is left out.
        Assert.Equal("[[8.0,50.0,0.0],[8.1,50.1,0.0]]", features[0]["geometry"]["coordinates"].ToString(Newtonsoft.Json.Formatting.None));
        Assert.Equal("[-0.1246,51.5007,12.0]", features[2]["geometry"]["coordinates"].ToString(Newtonsoft.Json.Formatting.None));
        Assert.Equal("Sights", (string)features[2]["properties"]["category"]);
    }

    [Fact]
    public void WritesTheMapsGeoJsonWithIdentifiersAndColours()
    {
        GeoDocument document = SampleDocument();
        var stream = new MemoryStream();
        ExporterFactory.InternalMapExport(document, stream);

        var properties = JObject.Parse(Encoding.UTF8.GetString(stream.ToArray()))["features"].Select(f => f["properties"]).ToList();
        // The map export tags each line with its object's Identifier and gives R and T different
        // colours.
        Assert.Equal(document.RouteList[0].Identifier, (string)properties[0]["ident"]);
        Assert.NotEqual((string)properties[0]["color"], (string)properties[1]["color"]);
        // For waypoints the category property holds the category's Identifier, not its name, and
        // the two categories get different colours.
        Assert.Equal(document.WaypointCategorieList[0].Identifier, (string)properties[2]["category"]);
        Assert.NotEqual((string)properties[2]["color"], (string)properties[3]["color"]);
    }

    [Fact]
    public void ListsTheFormatsAndTheirExtensions()
    {
        Assert.Equal(new[] { "kml", "kmz", "gpx", "nmea", "osm", "itn", "asc", "csv", "tcx", "loc" }, ParserFactory.getAvailableFormats().Select(f => f.Fileextension));
        Assert.Equal(new[] { "kml", "gpx", "garmin_poi_loader", "json", "tom_tom_asc", "ov2" }, ExporterFactory.getAvailableFormats().Select(f => f.Id));
        // An id that is not an export format, such as osm, gives an empty extension.
        Assert.Equal("csv", ExporterFactory.getFileExtension("garmin_poi_loader"));
        Assert.Equal("", ExporterFactory.getFileExtension("osm"));
        // An extension without a parser throws InvalidOperationException.
        Assert.Throws<System.InvalidOperationException>(() => Parse("a.txt", ""));
    }
}
