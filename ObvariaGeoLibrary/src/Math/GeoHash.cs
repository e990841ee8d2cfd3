/*
 * Wraps a Geohasher to turn latitude and longitude into geohash strings at a chosen precision, 6
 * by default. The list overload encodes every route point and removes repeated hashes. Consecutive
 * nearby points fall into the same cell and so repeat.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System.Collections.Generic;
using System.Linq;

namespace Obvaria.GeoLibrary.Math
{
    public class GeoHash
    {
        Geohash.Geohasher hasher;

        public GeoHash()
        {
            hasher = new Geohash.Geohasher();
        }

        public string GetEncodedGeohash(GeoWaypoint wp, int precision = 6)
        {
            return hasher.Encode(wp.Latitude, wp.Longitude, precision);
        }

        public string GetEncodedGeohash(double latitude, double longitude, int precision = 6)
        {
            return hasher.Encode(latitude, longitude, precision);
        }

        /// <summary>
        /// The Selected flag is ignored here; all points are encoded.
        /// </summary>
        public List<string> GetEncodedGeohashList(List<GeoWaypoint> RoutePoints, int precision = 6)
        {
            List<string> hashArray = new List<string>();
            foreach (var wp in RoutePoints)
            {
                string hash = GetEncodedGeohash(wp, precision);
                hashArray.Add(hash);
            }
            // Removing duplicates makes the returned count at most the number of points. For
            // example, three points in the same cell give one hash.
            hashArray = hashArray.Distinct().ToList();

            return hashArray;
        }

    }
}
