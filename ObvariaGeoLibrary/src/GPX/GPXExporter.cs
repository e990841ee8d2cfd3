/*
 * Builds a serializable GPX object graph from the selected routes, tracks and waypoint categories
 * of a GeoDocument and writes it to a stream as indented UTF-8 XML. Export fills routes and tracks
 * first, then appends waypoints category by category. All three kinds funnel through
 * getWptTypeCollection, which applies the per-waypoint Selected filter on top of the
 * container-level one. serialize closes both the writer and the caller's stream, so Export must be
 * the last use of that stream.
 */
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.GPX.gpx11;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Obvaria.GeoLibrary.GPX
{
    class GPXExporter : IGeoExporter
    {
        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            gpx gpx = new gpx();
            // Only items whose Selected flag is true reach the output; an empty document still
            // yields a valid gpx element with no children.
            gpx.rteCollection = GetRoutes(geodocument);
            gpx.trkCollection = GetTracks(geodocument);

            foreach (var category in geodocument.WaypointCategorieList)
            {
                if (category.Selected == true)
                {
                    // The category name becomes the type element of every waypoint in it, which is
                    // the only place category information survives in the output.
                    gpx.wptCollection.AddRange(getWptTypeCollection(category.WaypointList, category.Category));
                }

            }

            serialize(gpx, filestream);
        }
        /// <summary>
        /// Maps each selected route to an rte element, copying name and description and converting
        /// its points to rtept entries in their original order.
        /// </summary>
        protected rteTypeCollection GetRoutes(GeoDocument geodocument)
        {
            rteTypeCollection routes = new rteTypeCollection();

            foreach (var geoRoute in geodocument.RouteList)
            {
                if (geoRoute.Selected == true)
                {
                    rteType rte = new rteType();
                    rte.name = geoRoute.Name;
                    rte.desc = geoRoute.Description;
                    var wptCollection = getWptTypeCollection(geoRoute.RoutePoints);
                    rte.__rteptCollection = wptCollection;
                    routes.Add(rte);
                }
            }
            return routes;
        }
        /// <summary>
        /// Every selected track is written as exactly one trkseg holding all its points, so segment
        /// boundaries present on import are not kept on export.
        /// </summary>
        protected trkTypeCollection GetTracks(GeoDocument geodocument)
        {
            trkTypeCollection tracks = new trkTypeCollection();
            foreach (var geoTrack in geodocument.TrackList)
            {
                if (geoTrack.Selected == true)
                {
                    trkType trkType = new trkType();
                    trksegTypeCollection trksegCollection = new trksegTypeCollection();
                    trksegType trksegType = new trksegType();
                    var wptTypeCollection = getWptTypeCollection(geoTrack.RoutePoints);
                    trksegType.__trkptCollection = wptTypeCollection;
                    trksegCollection.Add(trksegType);
                    trkType.__trksegCollection = trksegCollection;
                    trkType.__name = geoTrack.Name;
                    trkType.__desc = geoTrack.Description;
                    tracks.Add(trkType);
                }
            }
            return tracks;
        }

        /// <summary>
        /// The optional category defaults to an empty string, so route and track points get an
        /// empty type element rather than none.
        /// </summary>
        protected wptTypeCollection getWptTypeCollection(List<GeoWaypoint> placemarks, string category = "")
        {
            wptTypeCollection wptTypeCollection = new wptTypeCollection();
            foreach (GeoWaypoint waypoint in placemarks)
            {
                if (waypoint.Selected == true)
                {
                    wptType wptType = new wptType();
                    // Time and elevation are always flagged as specified, so every point gets time
                    // and ele elements even when the source waypoint never had them set.
                    wptType.__timeSpecified = true;
                    wptType.__time = waypoint.Date;

                    // The double-to-decimal casts throw OverflowException for NaN, infinity or
                    // magnitudes beyond decimal's range, which aborts the whole export.
                    wptType.__lat = (decimal)waypoint.Latitude;
                    wptType.__lon = (decimal)waypoint.Longitude;
                    wptType.__latSpecified = true;
                    wptType.__lonSpecified = true;
                    wptType.__eleSpecified = true;
                    wptType.__ele = (decimal)waypoint.Altitude;
                    wptType.__name = waypoint.Name;
                    wptType.__desc = waypoint.Description;
                    wptType.__type = category;
                    wptTypeCollection.Add(wptType);
                }
            }
            return wptTypeCollection;
        }
        /// <summary>
        /// Serializes with the standard XmlSerializer; the caller's stream is closed here, so it
        /// cannot be reused or repositioned afterwards.
        /// </summary>
        protected void serialize(gpx gpx, Stream stream)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(gpx));

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Passing false omits the UTF-8 byte order mark at the start of the file.
            settings.Encoding = new UTF8Encoding(false);

            XmlWriter writer = XmlWriter.Create(stream, settings);


            serializer.Serialize(writer, gpx);

            // Flushing before Close makes sure buffered output reaches the stream before the
            // stream itself is closed.
            writer.Flush();
            writer.Close();

            stream.Close();
        }

    }
}
