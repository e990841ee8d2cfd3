/*
 * Holds a geo dataset as three lists: waypoint categories, routes and tracks. Waypoints are added
 * through AddWaypoint, which files each one under a category named by a string and creates that
 * category on first use. The selection flags on categories, routes, tracks and points decide what
 * GetAllSelectedWaypoints, GetCenter and GetBoundingBox pass on, and the last two hand the
 * gathered points to PolygonMath.
 */
using Obvaria.GeoLibrary.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obvaria.GeoLibrary.GeoObjects
{
    public class GeoDocument : BaseObject
    {
        /// <summary>
        /// Category name used by the ToDefaultCategory methods; it is matched as an ordinary
        /// string, so AddWaypointToCategory(w, "DEFAULT") lands in the same category.
        /// </summary>
        readonly string DEFAULT_WAYPOINT_CATEGORY = "DEFAULT";

        public GeoDocument()
        {
            WaypointCategorieList = new List<WaypointCategory>();
            RouteList = new List<GeoRoute>();
            TrackList = new List<GeoTrack>();
        }

        public List<WaypointCategory> WaypointCategorieList { get; set; }

        public List<GeoRoute> RouteList { get; set; }

        public List<GeoTrack> TrackList { get; set; }

        /// <summary>
        /// True only when all three lists are empty; a category holding no waypoints still counts
        /// as data.
        /// </summary>
        public bool Nodata
        {
            get
            {
                if (RouteList.Count == 0 && TrackList.Count == 0 && WaypointCategorieList.Count == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Tracks count as routes here.
        /// </summary>
        public bool ContainsRoutes
        {
            get
            {
                if (RouteList.Count != 0 || TrackList.Count != 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks categories, not waypoints, so one empty category makes this true.
        /// </summary>
        public bool ContainsWaypoints
        {
            get
            {
                if (WaypointCategorieList.Count != 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Adds in list order; an empty list adds nothing and creates no category.
        /// </summary>
        public void AddWaypointsToDefaultCategory(List<GeoWaypoint> geoWaypoints)
        {
            foreach (var geoWaypoint in geoWaypoints)
            {
                AddWaypoint(geoWaypoint, DEFAULT_WAYPOINT_CATEGORY);
            }
        }

        public void AddWaypointsToCategory(List<GeoWaypoint> geoWaypoints, string category)
        {

            foreach (var geoWaypoint in geoWaypoints)
            {
                AddWaypoint(geoWaypoint, category);
            }

        }

        public void AddWaypointToDefaultCategory(GeoWaypoint geoWaypoint)
        {
            AddWaypoint(geoWaypoint, DEFAULT_WAYPOINT_CATEGORY);

        }

        public void AddWaypointToCategory(GeoWaypoint geoWaypoint, string category)
        {
            AddWaypoint(geoWaypoint, category);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Example: with no categories, adding w1 under
        /// "DEFAULT" creates that category holding w1; adding w2 under "DEFAULT" then finds it and
        /// appends, while "default" would create a second category.
        /// </summary>
        private void AddWaypoint(GeoWaypoint geoWaypoint, string category)
        {
            try
            {
                var waypointcategory = WaypointCategorieList.Single(cat => cat.Category.Equals(category));
                waypointcategory.WaypointList.Add(geoWaypoint);
            }
            catch (InvalidOperationException)
            {
                // Single throws InvalidOperationException when no category matches, and this
                // branch then creates the category.
                var waypointcategory = new WaypointCategory();
                waypointcategory.Category = category;
                waypointcategory.WaypointList.Add(geoWaypoint);

                WaypointCategorieList.Add(waypointcategory);

            }
        }

        /// <summary>
        /// A waypoint is returned only when both it and its category are selected, in category
        /// order and then list order; the result is a new list, so adding to or removing from it
        /// does not change the categories.
        /// </summary>
        public List<GeoWaypoint> GetAllSelectedWaypoints()
        {
            List<GeoWaypoint> selectedWaypoints = new List<GeoWaypoint>();
            foreach (var waypointCategory in WaypointCategorieList)
            {
                if (waypointCategory.Selected)
                {
                    foreach (GeoWaypoint geo in waypointCategory.WaypointList)
                    {
                        if (geo.Selected)
                        {
                            selectedWaypoints.Add(geo);
                        }
                    }
                }
            }
            return selectedWaypoints;
        }


        /// <summary>
        /// Gathers selected waypoints, then the selected points of selected routes and of selected
        /// tracks; a point in an unselected route is left out even if the point itself is selected.
        /// </summary>
        public GeoWaypoint GetCenter()
        {

            List<GeoWaypoint> all_waypoints = new List<GeoWaypoint>();
            all_waypoints.AddRange(GetAllSelectedWaypoints());

            foreach (var geoRoute in RouteList)
            {
                if (geoRoute.Selected)
                {
                    foreach (GeoWaypoint waypoint in geoRoute.RoutePoints)
                    {
                        if (waypoint.Selected)
                        {
                            all_waypoints.Add(waypoint);
                        }
                    }
                }
            }

            foreach (var geotrack in TrackList)
            {
                if (geotrack.Selected)
                {
                    foreach (GeoWaypoint waypoint in geotrack.RoutePoints)
                    {
                        if (waypoint.Selected)
                        {
                            all_waypoints.Add(waypoint);
                        }
                    }
                }
            }

            return PolygonMath.GetCentralGeoCoordinate(all_waypoints);
        }

        /// <summary>
        /// Collects points by the same rules as GetCenter, so both work on the same set of points.
        /// </summary>
        public BoundingBox GetBoundingBox()
        {
            List<GeoWaypoint> all_waypoints = new List<GeoWaypoint>();
            all_waypoints.AddRange(GetAllSelectedWaypoints());

            foreach (var geoRoute in RouteList)
            {
                if (geoRoute.Selected)
                {
                    foreach (GeoWaypoint waypoint in geoRoute.RoutePoints)
                    {
                        if (waypoint.Selected)
                        {
                            all_waypoints.Add(waypoint);
                        }
                    }
                }
            }

            foreach (var geotrack in TrackList)
            {
                if (geotrack.Selected)
                {
                    foreach (GeoWaypoint waypoint in geotrack.RoutePoints)
                    {
                        if (waypoint.Selected)
                        {
                            all_waypoints.Add(waypoint);
                        }
                    }
                }
            }

            return PolygonMath.GetBoundingBox(all_waypoints);
        }







    }

}
