/*
 * Derives a geographic centre and an axis-aligned bounding box from a list of waypoints. The
 * centre is found by turning each point into a unit vector on the sphere, averaging the vectors
 * and converting back to angles. The box is the min/max of longitude and latitude, stored as two
 * corner waypoints in BoundingBox.
 */
using System.Collections.Generic;
using System;
using Obvaria.GeoLibrary.GeoObjects;

namespace Obvaria.GeoLibrary.Calculation
{
    public class BoundingBox
    {
        public GeoWaypoint Bottomleft { get; set; }
        public GeoWaypoint Topright { get; set; }

    }

    /// <summary>
    /// A polygon calculator.
    /// </summary>
    public class PolygonMath
    {

        /// <summary>
        /// Calculates the central geo coordinate.
        /// </summary>
        /// <returns>The central geo coordinate.</returns>
        /// <param name="geoCoordinates">Geo coordinates.</param>
        public static GeoWaypoint GetCentralGeoCoordinate(IList<GeoWaypoint> geoCoordinates)
        {
            // A single point is returned as the same object. An empty list reaches the division
            // with total 0, giving 0/0 = NaN for every component and a NaN result.
            if (geoCoordinates.Count == 1)
            {
                return geoCoordinates[0];
            }

            double x = 0;
            double y = 0;
            double z = 0;

            // Averaging 3D vectors, rather than raw degrees, keeps points on either side of ±180°
            // longitude from averaging to the wrong side of the globe.
            foreach (GeoWaypoint geoCoordinate in geoCoordinates)
            {
                var latitude = geoCoordinate.Latitude * System.Math.PI / 180;
                var longitude = geoCoordinate.Longitude * System.Math.PI / 180;

                x += System.Math.Cos(latitude) * System.Math.Cos(longitude);
                y += System.Math.Cos(latitude) * System.Math.Sin(longitude);
                z += System.Math.Sin(latitude);
            }

            var total = geoCoordinates.Count;

            x = x / total;
            y = y / total;
            z = z / total;

            // Example: longitudes 0 and 90 at latitude 0 give x = 0.5, y = 0.5, z = 0. Atan2(0.5,
            // 0.5) is 45° longitude, and the latitude is 0°.
            var centralLongitude = System.Math.Atan2(y, x);
            var centralSquareRoot = System.Math.Sqrt(x * x + y * y);
            var centralLatitude = System.Math.Atan2(z, centralSquareRoot);

            // The constructor takes longitude first, then latitude, matching the other callers in
            // this library.
            return new GeoWaypoint(centralLongitude * 180 / System.Math.PI, centralLatitude * 180 / System.Math.PI);
        }

        /// <summary>
        /// Gets the bounding box of the list of Points
        /// </summary>
        /// <returns>The bounding box.</returns>
        /// <param name="geoCoordinates">Geo coordinates.</param>
        public static BoundingBox GetBoundingBox(IList<GeoWaypoint> geoCoordinates)
        {

            // Seeding with the first element avoids sentinel values, but it requires at least one
            // point: an empty list throws on index 0.
            double minX = geoCoordinates[0].Longitude;
            double minY = geoCoordinates[0].Latitude;
            double maxX = minX;
            double maxY = minY;

            foreach (GeoWaypoint geoCoordinate in geoCoordinates)
            {
                if (geoCoordinate.Longitude < minX) minX = geoCoordinate.Longitude;
                if (geoCoordinate.Longitude > maxX) maxX = geoCoordinate.Longitude;
                if (geoCoordinate.Latitude < minY) minY = geoCoordinate.Latitude;
                if (geoCoordinate.Latitude > maxY) maxY = geoCoordinate.Latitude;
            }

            // Bottomleft holds the minimum longitude and latitude; Topright holds the maximums.
            return new BoundingBox()
            {
                Bottomleft = new GeoWaypoint() { Longitude = minX, Latitude = minY },
                Topright = new GeoWaypoint() { Longitude = maxX, Latitude = maxY },
            };
        }

    }

}
