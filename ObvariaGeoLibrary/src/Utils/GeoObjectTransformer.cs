/*
 * Flattens a document's tracks and routes into one waypoint list and splits a document into one
 * with only tracks and routes or only waypoint categories. transformTracksAndroutesToWaypoints
 * lists all track points first, then all route points, in list order. The split documents reuse
 * the original's list objects, so changes made through either document show in both.
 */
using System.Collections.Generic;
using Obvaria.GeoLibrary.GeoObjects;

namespace Obvaria.GeoLibrary.Utils
{
    public class GeoObjectTransformer
    {
        public static List<GeoWaypoint> transformToWaypoints(GeoRoute route)
        {
            // Returns the route's own list, not a copy; the callers below copy its references into
            // a new list with AddRange.
            return route.RoutePoints;
        }

        public static List<GeoWaypoint> transformTracksAndroutesToWaypoints(GeoDocument document)
        {
            List<GeoWaypoint> returnlist = new List<GeoWaypoint>();

            // Each GeoTrack is passed where a GeoRoute is expected, so track points come from
            // RoutePoints.
            foreach (GeoTrack geoTrack in document.TrackList)
            {
                returnlist.AddRange(transformToWaypoints(geoTrack));
            }

            foreach (var geoRoute in document.RouteList)
            {
                returnlist.AddRange(transformToWaypoints(geoRoute));
            }

            return returnlist;
        }

        public static List<GeoWaypoint> transformTracksAndroutesToNotSelectedWaypoints(GeoDocument document)
        {
            List<GeoWaypoint> returnWaypoints = transformTracksAndroutesToWaypoints(document);
            List<GeoWaypoint> returnNotSelectedWaypoints = new List<GeoWaypoint>();
            foreach (GeoWaypoint geoWaypoint in returnWaypoints)
            {
                // Besides filtering, this sets Selected on every returned waypoint in the source
                // document, so a second call on the same document returns an empty list.
                if (geoWaypoint.Selected == false)
                {
                    geoWaypoint.Selected = true;
                    returnNotSelectedWaypoints.Add(geoWaypoint);
                }
            }

            return returnNotSelectedWaypoints;
        }

        public static GeoDocument GetOnlyTracksAndRoutes(GeoDocument document)
        {
            GeoDocument newdoc = new GeoDocument();
            // Assigns the same list objects rather than copies.
            newdoc.TrackList = document.TrackList;
            newdoc.RouteList = document.RouteList;
            return newdoc;
        }

        public static GeoDocument GetOnlyWaypoints(GeoDocument document)
        {
            GeoDocument newdoc = new GeoDocument();
            newdoc.WaypointCategorieList = document.WaypointCategorieList;
            return newdoc;
        }
    }
}
