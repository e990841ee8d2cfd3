/*
 * Joins route segments into longer routes by chaining ends that lie close together.
 * GetGeoRouteFromRoutes drops routes whose first and last points coincide, then runs merge passes
 * with a growing tolerance until one route is left. Each pass keys the routes by Identifier, takes
 * one as a seed, and folds in every other route that can be joined at its nearest pair of end
 * points, then removes all routes it used. TryToCombineRoutes reports a failed join by throwing
 * RouteException, which GetSingleGeoRoute catches and skips. Tolerances are in whatever unit
 * GeoMath.Distance returns.
 */
using System.Collections.Generic;
using System.Linq;
using Obvaria.GeoLibrary.Calculation;
using Obvaria.GeoLibrary.GeoObjects;
using NLog;

namespace Obvaria.GeoLibrary.Utils
{
    public class RouteBuilder
    {
        private static readonly Logger sLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Carries the merged route along with the identifiers of every input route folded into it,
        /// so the pass can remove them from the pending set.
        /// </summary>
        private struct NewSingleRoute
        {
            public GeoRoute GeoRoute { get; set; }

            public List<string> RouteIdentifier { get; set; }
        }

        public static List<GeoRoute> GetGeoRouteFromRoutes(List<GeoRoute> geoRoutes)
        {
            // Starts at zero, so the first pass joins only routes whose end points coincide
            // exactly.
            double maxentfernung = 0.0d;
            List<GeoRoute> returnlist = new List<GeoRoute>();
            foreach (var geoRoute in geoRoutes)
            {
                //Ignoriere RoundAbouts
                if (!IsRoundAbout(geoRoute))
                    returnlist.Add(geoRoute);
            }

            // The tolerance takes the values 0, 0.1, 0.2 and 0.30000000000000004, which is still
            // at most 0.31; the next value, 0.4, ends the loop, so there are at most four passes.
            while (maxentfernung <= 0.31)
            {
                returnlist = GetSingleGeoRoutes(returnlist, maxentfernung);
                maxentfernung += 0.1;

                // Empty input never reaches a count of 1, so it runs all four passes and returns
                // an empty list.
                if (returnlist.Count == 1)
                    break;
            }

            
            return returnlist;
        }

        private static List<GeoRoute> GetSingleGeoRoutes(List<GeoRoute> geoRoutes, double maxdistance)
        {
            List<GeoRoute> returnList = new List<GeoRoute>();

            // A duplicate Identifier makes Dictionary.Add throw ArgumentException, so identifiers
            // must be unique within a pass.
            Dictionary<string, GeoRoute> pairs = GetDictionaryFromRouteList(geoRoutes);

            while (pairs.Count != 0)
            {
                GeoRoute firstItem = pairs.First().Value;
                pairs.Remove(firstItem.Identifier);

                // The candidate list is taken after removing the seed but before merging; the
                // routes used are removed from pairs only after the merge returns.
                List<GeoRoute> remainingRoutes = GetRoutesFromDictionary(pairs);

                // A route that fits only after a later candidate has been joined is not retried in
                // this pass; the next, wider pass gets another chance.
                var singlegeoRoute = GetSingleGeoRoute(firstItem, remainingRoutes, maxdistance);

                returnList.Add(singlegeoRoute.GeoRoute);

                foreach (var singleroute in singlegeoRoute.RouteIdentifier)
                {
                    pairs.Remove(singleroute);
                }
            }

            return returnList;
        }

        private static NewSingleRoute GetSingleGeoRoute(GeoRoute route, List<GeoRoute> geoRoutes, double maxdistance)
        {
            NewSingleRoute newsingleRoute = new NewSingleRoute();
            newsingleRoute.GeoRoute = route;
            // The seed's identifier is recorded so the set of used routes is complete.
            newsingleRoute.RouteIdentifier = new List<string> {route.Identifier};

            foreach (var geoRoute in geoRoutes)
            {
                try
                {
                    // Each successful join replaces the accumulated route, so later candidates are
                    // tested against the grown route's new ends.
                    newsingleRoute.GeoRoute = TryToCombineRoutes(newsingleRoute.GeoRoute, geoRoute, maxdistance);
                    newsingleRoute.RouteIdentifier.Add(geoRoute.Identifier);
                }
                catch (RouteException)
                {
                    // nothing to do, because combining does not fit within the maximum distance
                }
            }

            return newsingleRoute;
        }

        /// <summary>
        /// Measures the four end-to-end distances and joins at the pair that is strictly smallest
        /// and within maxdistance, reversing route 1 where needed so the join points meet;
        /// otherwise it throws RouteException. With maxdistance 0 and distances 0, 5, 8, 12, the
        /// first case wins and the result is reversed route 1 followed by route 2. A tie for the
        /// smallest distance fails every case and throws. An empty RoutePoints list makes First
        /// throw InvalidOperationException, which is not caught as a failed join.
        /// </summary>
        private static GeoRoute TryToCombineRoutes(GeoRoute geoRoute1, GeoRoute geoRoute2, double maxdistance)
        {
            GeoRoute newRoute = new GeoRoute();

            GeoWaypoint route1First = geoRoute1.RoutePoints.First();
            GeoWaypoint route1Last = geoRoute1.RoutePoints.Last();

            GeoWaypoint route2First = geoRoute2.RoutePoints.First();
            GeoWaypoint route2Last = geoRoute2.RoutePoints.Last();

            double distancev1 = GeoMath.Distance(route1First, route2First);
            double distancev2 = GeoMath.Distance(route1First, route2Last);
            double distancev3 = GeoMath.Distance(route1Last, route2First);
            double distancev4 = GeoMath.Distance(route1Last, route2Last);

            if (distancev1 <= maxdistance && IsV1Min(distancev1, distancev2, distancev3, distancev4))
            {
                // Nodes: 1.First & 2.First ==> Reverse(1) + 2
                List<GeoWaypoint> reversedRoute1 = new List<GeoWaypoint>(geoRoute1.RoutePoints);
                // Reverses a copy so the input route's own point order is not changed.
                reversedRoute1.Reverse();
                newRoute.RoutePoints.AddRange(reversedRoute1);
                // Both end points of the join are kept, so a coinciding point appears twice in a
                // row in the result.
                newRoute.RoutePoints.AddRange(geoRoute2.RoutePoints);
            }
            else if (distancev2 <= maxdistance && IsV1Min(distancev2, distancev1, distancev3, distancev4))
            {
                // Nodes: 1.First & 2.Last ==> 2 + 1
                newRoute.RoutePoints.AddRange(geoRoute2.RoutePoints);
                newRoute.RoutePoints.AddRange(geoRoute1.RoutePoints);
            }
            else if (distancev3 <= maxdistance && IsV1Min(distancev3, distancev1, distancev2, distancev4))
            {
                // Nodes: 1.Last & 2.First ==> 1 + 2
                newRoute.RoutePoints.AddRange(geoRoute1.RoutePoints);
                newRoute.RoutePoints.AddRange(geoRoute2.RoutePoints);
            }
            else if (distancev4 <= maxdistance && IsV1Min(distancev4, distancev1, distancev2, distancev3))
            {
                // Nodes: 1.Last & 2.Last ==> 2 + Reverse(1)
                List<GeoWaypoint> reversedRoute1 = new List<GeoWaypoint>(geoRoute1.RoutePoints);
                reversedRoute1.Reverse();
                newRoute.RoutePoints.AddRange(geoRoute2.RoutePoints);
                newRoute.RoutePoints.AddRange(reversedRoute1);
            }
            else
                throw new RouteException();

            return newRoute;
        }

        /// <summary>
        /// Uses Add, so a repeated Identifier throws instead of overwriting.
        /// </summary>
        private static Dictionary<string, GeoRoute> GetDictionaryFromRouteList(List<GeoRoute> geoRoutes)
        {
            Dictionary<string, GeoRoute> returndictionary = new Dictionary<string, GeoRoute>();

            foreach (var geoRoute in geoRoutes)
            {
                returndictionary.Add(geoRoute.Identifier, geoRoute);
            }

            return returndictionary;
        }

        private static List<GeoRoute> GetRoutesFromDictionary(Dictionary<string, GeoRoute> pairs)
        {
            List<GeoRoute> returnList = new List<GeoRoute>();

            foreach (var pair in pairs)
            {
                returnList.Add(pair.Value);
            }

            return returnList;
        }
        
        /// <summary>
        /// Comparisons are strict, so equal distances make every candidate fail; e.g. 2, 2, 5, 7
        /// gives false for both 2s.
        /// </summary>
        private static bool IsV1Min(double v1, double v2, double v3, double v4)
        {
            bool ismin = false;

            if (v1 < v2 && v1 < v3 && v1 < v4)
                ismin = true;

            return ismin;
        }
        
        /// <summary>
        /// Only an exact zero distance counts, so a single-point route counts too and is dropped
        /// from the result.
        /// </summary>
        private static bool IsRoundAbout(GeoRoute geoRoute)
        {
            
            if (GeoMath.Distance(geoRoute.RoutePoints.First(), geoRoute.RoutePoints.Last()) == 0)
                return true;
            else
                return false;
        }
    }

    
    /// <summary>
    /// Carries no data and serves only to signal that two routes cannot be joined.
    /// </summary>
    public class RouteException: System.Exception
    {
    }
}
