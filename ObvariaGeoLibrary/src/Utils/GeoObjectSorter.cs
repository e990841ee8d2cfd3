/*
 * Returns new lists of the same waypoints in ascending latitude or longitude; OrderBy is stable,
 * so equal values keep their input order, and the input list is left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Obvaria.GeoLibrary.GeoObjects;

namespace Obvaria.GeoLibrary.Utils
{
    public class GeoObjectSorter
    {
        public static List<GeoWaypoint> sortByLatitude(List<GeoWaypoint> geoWaypoints)
        {
            return geoWaypoints.OrderBy(o => o.Latitude).ToList();
        }

        public static List<GeoWaypoint> sortByLongitude(List<GeoWaypoint> geoWaypoints)
        {
            return geoWaypoints.OrderBy(o => o.Longitude).ToList();
        }
    }
}
