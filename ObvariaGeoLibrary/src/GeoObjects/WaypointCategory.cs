/*
 * A named group of waypoints; Category is the string GeoDocument matches when filing a waypoint,
 * and it defaults to "UNDEFINED".
 */
using Obvaria.GeoLibrary.Calculation;
using System.Collections.Generic;

namespace Obvaria.GeoLibrary.GeoObjects
{
    public class WaypointCategory : BaseObject
    {
        public WaypointCategory()
        {
            WaypointList = new List<GeoWaypoint>();
            Category = "UNDEFINED";
        }

        public List<GeoWaypoint> WaypointList { get; set; }

        public string Category { get; set; }
    }
}
