/*
 * Reads KML or KMZ, chosen by the file name's extension, into a new GeoDocument. Every placemark
 * in the tree is visited regardless of folder nesting. Point geometries become waypoints in the
 * default category, and LineString geometries become routes. Other geometries and the folder
 * structure are dropped.
 */
using Obvaria.GeoLibrary.GeoObjects;
using SharpKml.Base;
using SharpKml.Dom;
using SharpKml.Engine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obvaria.GeoLibrary.Kml
{
    class KmlParser : IGeoParser
    {

        GeoDocument IGeoParser.ParseFile(Stream filestream, string filename)
        {
            GeoDocument doc = new GeoDocument();
            Element root = null;

            // Any other extension leaves root null, so an empty document is returned.
            string fileextension = DocumentIdentifier.GetFileExtension(filename);

            if (fileextension.Equals(DocumentIdentifier.KML))
            {
                // The whole stream is read into one string before parsing.
                string content = new StreamReader(filestream).ReadToEnd();

                Parser parser = new Parser();
                parser.ParseString(content, false);
                // If the parsed root is not a Kml element, the cast yields null and the result is
                // an empty document.
                root = parser.Root as SharpKml.Dom.Kml;
            }
            else if (fileextension.Equals(DocumentIdentifier.KMZ))
            {
                using (var kmz = KmzFile.Open(filestream))
                {
                    var kmlFile = kmz.GetDefaultKmlFile();
                    root = kmlFile.Root as SharpKml.Dom.Kml;
                }
            }


            List<GeoWaypoint> wplist = new List<GeoWaypoint>();
            List<GeoRoute> routelist = new List<GeoRoute>();

            if (root != null)
            {
                // Flatten yields the root and all descendants, so placemarks inside nested folders
                // and documents are found.
                foreach (var placemark in root.Flatten().OfType<Placemark>())
                {
                    var point = placemark.Geometry as Point;

                    if (point != null)
                    {
                        //it is a poi
                        var wp = new GeoWaypoint(point.Coordinate.Longitude, point.Coordinate.Latitude);
                        // Altitude is copied only when the KML supplies one; otherwise the
                        // waypoint keeps its default.
                        if (point.Coordinate.Altitude.HasValue)
                        {
                            wp.Altitude = point.Coordinate.Altitude.Value;
                        }
                        wp.Name = placemark.Name;
                        if (placemark.Description != null)
                        {
                            wp.Description = placemark.Description.Text;
                        }
                        wplist.Add(wp);
                    }
                    else
                    {
                        //it is a route
                        var lineString = placemark.Geometry as LineString;
                        // A placemark with neither a Point nor a LineString, such as a polygon, is
                        // skipped.
                        if (lineString != null)
                        {

                            CoordinateCollection cclist = lineString.Coordinates;
                            var wpList = new List<GeoWaypoint>();
                            foreach (Vector vpoint in cclist)
                            {
                                // Line coordinates keep only longitude and latitude. Their
                                // altitudes are discarded.
                                var wp = new GeoWaypoint(vpoint.Longitude, vpoint.Latitude);
                                wpList.Add(wp);
                            }

                            var route = new GeoRoute();
                            route.Name = placemark.Name;
                            if (placemark.Description != null)
                            {
                                route.Description = placemark.Description.Text;
                            }
                            route.RoutePoints = wpList;

                            routelist.Add(route);
                        }
                    }
                }
            }

            foreach (GeoWaypoint wp in wplist)
            {
                // Imported points are not split into categories; all of them go to the default
                // category in file order.
                doc.AddWaypointToDefaultCategory(wp);
            }

            // Every line becomes a route and TrackList is left untouched. Lines the exporter wrote
            // from tracks are therefore read back as routes.
            doc.RouteList = routelist;

            return doc;
        }
    }
}
