/*
 * Converts a GeoDocument into a KML tree and serializes it to the given stream, then closes the
 * stream. Each selected waypoint category becomes a named folder of point placemarks for its
 * selected waypoints. Selected routes and tracks become line placemarks in one shared unnamed
 * folder. Each line gets an inline style whose colour comes from an eight-entry palette, cycled by
 * a counter kept on the instance.
 */
using Obvaria.GeoLibrary.GeoObjects;
using SharpKml.Base;
using SharpKml.Dom;
using System.Collections.Generic;
using System.IO;

namespace Obvaria.GeoLibrary.Kml
{
    class KmlExporter : IGeoExporter
    {
        /// <summary>
        /// This index into Colors persists between Export calls on the same instance, so colours
        /// continue where the previous export stopped.
        /// </summary>
        private int counter;

        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            SharpKml.Dom.Kml kml = GetKmlForExport(geodocument);
            Serializer serializer = new Serializer();
            serializer.Serialize(kml, filestream);
            // The exporter closes the caller's stream, so nothing more can be written to it
            // afterwards.
            filestream.Close();
        }

        private SharpKml.Dom.Kml GetKmlForExport(GeoDocument geodocument)
        {
            SharpKml.Dom.Kml kml = new SharpKml.Dom.Kml();
            Document document = new Document();

            foreach (WaypointCategory category in geodocument.WaypointCategorieList)
            {
                if (category.Selected)
                {
                    Folder folder = new Folder();
                    folder.Name = category.Category;

                    foreach (GeoWaypoint wp in category.WaypointList)
                    {
                        if (wp.Selected)
                        {
                            var point = new Point();
                            // The SharpKml Vector is given latitude, longitude and altitude, in
                            // that order.
                            point.Coordinate = new Vector(wp.Latitude, wp.Longitude, wp.Altitude);

                            var placemark = new Placemark();
                            placemark.Name = wp.Name;
                            placemark.Description = new Description() { Text = wp.Description };
                            placemark.Geometry = point;
                            folder.AddFeature(placemark);
                        }
                    }

                    document.AddFeature(folder);
                }
            }

            // The folder is added when any route or track exists, even if none is selected. In
            // that case the output contains an empty folder.
            if (geodocument.RouteList.Count > 0 || geodocument.TrackList.Count > 0)
            {
                Folder routefolder = new Folder();

                foreach (GeoRoute route in geodocument.RouteList)
                {
                    if (route.Selected)
                    {
                        routefolder.AddFeature(GetLinePlacemark(route.Name, route.Description, route.RoutePoints));
                    }
                }

                // Tracks are appended after all routes, so routes take the earlier palette
                // colours.
                foreach (GeoTrack track in geodocument.TrackList)
                {
                    if (track.Selected)
                    {
                        routefolder.AddFeature(GetLinePlacemark(track.Name, track.Description, track.RoutePoints));
                    }
                }

                document.AddFeature(routefolder);
            }

            kml.Feature = document;
            return kml;
        }

        private Placemark GetLinePlacemark(string name, string description, List<GeoWaypoint> routePoints)
        {
            var lineString = new LineString();
            var coordinates = new CoordinateCollection();

            // Unselected points are dropped from the line. A line can therefore end up with fewer
            // than two coordinates.
            foreach (GeoWaypoint wp in routePoints)
            {
                if (wp.Selected)
                {
                    coordinates.Add(new Vector(wp.Latitude, wp.Longitude, wp.Altitude));
                }
            }
            lineString.Coordinates = coordinates;

            var placemark = new Placemark();
            placemark.Name = name;
            placemark.Description = new Description() { Text = description };
            placemark.Geometry = lineString;
            // Every placemark gets its own style, which advances the shared colour counter by one.
            placemark.AddStyle(GetStyle());

            return placemark;
        }

        private Style GetStyle()
        {
            var lineStyle = new LineStyle();
            lineStyle.Color = Color32.Parse(getKmlColorCode());
            lineStyle.Width = 6;

            return new Style() { Line = lineStyle };
        }

        private string getKmlColorCode()
        {
            // The index wraps after the last entry. With eight colours, the ninth line reuses the
            // first colour.
            if (counter > Colors.Length - 1)
            {
                counter = 0;
            }

            string color = Colors[counter];
            counter++;
            return color;
        }

        /// <summary>
        /// This is an instance field initializer, so it is set before any method runs, even though
        /// it is declared after use.
        /// </summary>
        private readonly string[] Colors = new string[] { "ff0000ff", "ff00ffff", "ffff0000", "ff00ff00", "ff800080", "ff0080ff", "ff336699", "ffff00ff" };
    }
}
