/*
 * Turns a document into a GeoJSON FeatureCollection. Selected routes and tracks become LineString
 * features built from their selected points, and selected waypoints become Point features.
 * GetFeature and the two virtual property builders shape each feature, so GeoJsonMapExporter can
 * swap in other properties while reusing the traversal. The color helpers share a counter kept on
 * the instance, so colors carry on across Export calls on the same object.
 */
using GeoJSON.Net.Feature;
using GeoJSON.Net.Geometry;
using Obvaria.GeoLibrary.GeoObjects;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Obvaria.GeoLibrary.GeoJson
{
    class GeoJsonExporter : IGeoExporter
    {

        /// <summary>
        /// Nine color names handed out in turn by GetColorCode; the tenth request wraps back to
        /// "red".
        /// </summary>
        private readonly string[] Colors = new[] { "red", "black", "green", "blue", "orange", "brown", "yellow", "purple", "pink" };
        private Dictionary<string, string> ColorsIdentifier = new Dictionary<string, string>();

        private int counter = 0;
        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            List<Feature> featurelist = new List<Feature>();


            // Order matters for the map exporter: routes, then tracks, then waypoint categories
            // draw from one color cycle, so two routes and a track take red, black and green, and
            // the first category gets blue.
            foreach (var route in geodocument.RouteList)
            {
                if (route.Selected)
                {
                    Feature featureRoute = GetFeature(route);
                    if (featureRoute != null)
                        featurelist.Add(featureRoute);
                }
            }

            foreach (var track in geodocument.TrackList)
            {
                if (track.Selected)
                {
                    // GeoTrack derives from GeoRoute, so the same builder serves tracks; a null
                    // result means too few selected points.
                    Feature featureTrack = GetFeature(track);
                    if (featureTrack != null)
                        featurelist.Add(featureTrack);
                }
            }

            // Each waypoint is filtered by its own Selected flag and tagged with the category it
            // sits in.
            foreach (var category in geodocument.WaypointCategorieList)
            {
                foreach (var waypoint in category.WaypointList)
                {
                    if (waypoint.Selected)
                    {
                        // Position takes latitude first, while the serialized coordinates follow
                        // GeoJSON's longitude, latitude, altitude order.
                        Position position = new Position(waypoint.Latitude, waypoint.Longitude, waypoint.Altitude);

                        var properties = GetPropsForWaypoint(waypoint, category);
                        Feature feature = new Feature(new Point(position), properties);

                        featurelist.Add(feature);
                    }
                }
            }


            string stringJson = JsonConvert.SerializeObject(new FeatureCollection(featurelist));

            StreamWriter writer = new StreamWriter(filestream);
            writer.Write(stringJson);
            writer.Flush();
            // Closing the writer closes the stream too, so the caller gets a closed stream back.
            writer.Close();
            filestream.Close();
        }

        /// <summary>
        /// Unselected points are left out of the line, so a route with two of its three points
        /// selected yields a line with two vertices.
        /// </summary>
        protected Feature GetFeature(GeoRoute geoRoute)
        {
            var positions = new List<Position>();
            foreach (var waypoint in geoRoute.RoutePoints)
            {
                if (waypoint.Selected)
                {
                    Position position = new Position(waypoint.Latitude, waypoint.Longitude, waypoint.Altitude);

                    positions.Add(position);
                }
            }

            // a line needs two selected points; with fewer there is no feature to write
            if (positions.Count < 2)
                return null;

            var lineString = new LineString(positions);

            Dictionary<string, object> props = GetPropsForRoute(geoRoute);

            return new Feature(lineString, props);
        }

        protected virtual Dictionary<string, object> GetPropsForRoute(GeoRoute geoRoute)
        {
            var props = new Dictionary<string, object>()
            {
                { "name" , geoRoute.Name},
                { "description" , geoRoute.Description}
            };
            return props;
        }

        protected virtual Dictionary<string, object> GetPropsForWaypoint(GeoWaypoint gp, WaypointCategory category)
        {
            var props = new Dictionary<string, object>()
            {
                { "name" , gp.Name},
                { "description" , gp.Description},
                { "category" , category.Category}
            };
            return props;
        }


        /// <summary>
        /// Cycles through Colors: with counter at 9 it resets to 0 and returns "red", leaving
        /// counter at 1.
        /// </summary>
        protected string GetColorCode()
        {
            if (counter > Colors.Length - 1)
            {
                counter = 0;
            }
            var code = Colors[counter];
            counter++;

            return code;
        }

        /// <summary>
        /// Returns the color first given to this identifier, or takes the next one from the cycle
        /// and stores it.
        /// </summary>
        protected string GetColorCode(string identifier)
        {
            string color = "";
            if (ColorsIdentifier.ContainsKey(identifier))
            {
                ColorsIdentifier.TryGetValue(identifier, out color);
            }
            else
            {
                color = GetColorCode();
                ColorsIdentifier.Add(identifier, color);
            }


            return color;

        }



    }


    class GeoJsonMapExporter : GeoJsonExporter
    {
        /// <summary>
        /// Each route or track takes the next color in the cycle, whatever its identifier.
        /// </summary>
        protected override Dictionary<string, object> GetPropsForRoute(GeoRoute geoRoute)
        {

            var props = new Dictionary<string, object>()
            {
                { "name" , geoRoute.Name},
                { "ident" , geoRoute.Identifier},
                { "color" , GetColorCode()}
            };


            return props;
        }

        /// <summary>
        /// Waypoints are colored by category identifier, so all points of one category share a
        /// color; the category property holds that identifier, not the category name.
        /// </summary>
        protected override Dictionary<string, object> GetPropsForWaypoint(GeoWaypoint gp, WaypointCategory category)
        {

            var props = new Dictionary<string, object>()
            {
                { "name" , gp.Name},
                { "ident" , gp.Identifier},
                { "category" , category.Identifier},
                { "color" , GetColorCode(category.Identifier)}

            };


            return props;
        }
    }
}
