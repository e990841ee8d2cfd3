/*
 * Computes great-circle distances in kilometres with the haversine formula and sums them along the
 * selected points of a route or track. Points whose Selected flag is false are skipped, and a
 * two-point distance involving one of them counts as 0.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Collections.Generic;

namespace Obvaria.GeoLibrary.Calculation
{
    class GeoMath
    {
        public static double Distance(GeoWaypoint wp1, GeoWaypoint wp2)
        {
            // Both ends must be selected. Length filters before calling this, so this check only
            // matters for direct callers.
            if (wp1.Selected && wp2.Selected)
            {
                return Distance(wp1.Latitude, wp1.Longitude, wp2.Latitude, wp2.Longitude);
            }

            return 0;
        }

        public static double Length(GeoTrack tr)
        {
            return Length(tr.RoutePoints);
        }

        public static double Length(GeoRoute gr)
        {
            return Length(gr.RoutePoints);
        }

        public static double Length(List<GeoWaypoint> routePoints)
        {
            double distance = 0;

            // Filtering first means an unselected point is bridged rather than breaking the line.
            // For A (selected), B (not selected) and C (selected), the result is the distance A to
            // C.
            List<GeoWaypoint> selectedWPList = routePoints.FindAll(t => t.Selected);

            for (int i = 0; i < selectedWPList.Count; i++)
            {
                try
                {
                    // On the last index, i + 1 is past the end. The list indexer throws
                    // ArgumentOutOfRangeException, which is swallowed, so that step adds nothing.
                    // An empty list or a single selected point therefore yields 0.
                    distance += Distance(selectedWPList[i], selectedWPList[i + 1]);
                }
                catch (ArgumentOutOfRangeException) { }

            }

            return distance;
        }

        private static double Distance(double Latitude1, double Longitude1, double Latitude2, double Longitude2)
        {
            double R = 6371; // (Mean) radius of the Earth in km
            double lat = toRadian(Latitude2 - Latitude1); //Convert to radians
            double lon = toRadian(Longitude2 - Longitude1); //Convert to radians
            double a =
                System.Math.Sin(lat / 2) * System.Math.Sin(lat / 2) +
                System.Math.Cos(toRadian(Latitude1)) * System.Math.Cos(toRadian(Latitude2)) *
                System.Math.Sin(lon / 2) * System.Math.Sin(lon / 2);
            // Rounding can push sqrt(a) slightly above 1. The clamp keeps Asin from returning NaN
            // for near-antipodal points.
            double c = 2 * System.Math.Asin(System.Math.Min(1, System.Math.Sqrt(a)));
            double distance = R * c;

            return distance;
        }

        /// <summary>Converts numeric degrees to radians</summary>
        private static double toRadian(double val)
        {
            return (System.Math.PI / 180) * val;
        }

    }//end of class
}//end of namespace
