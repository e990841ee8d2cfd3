/*
 * Thins a waypoint sequence by deselecting points that lie almost on the path between their
 * selected neighbours. For each selected point it finds the next two selected points and compares
 * the direct distance from the first to the third with the way through the middle point. If the
 * difference is at most 0.5 percent of the shortest of the three legs, the middle point's Selected
 * flag is cleared. Waypoints are never removed: the returned list holds the same objects with
 * changed flags, and Counter reports how many were deselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obvaria.GeoLibrary.Calculation;
using Obvaria.GeoLibrary.GeoObjects;
using NLog;

namespace Obvaria.GeoLibrary.Utils
{
    public class RouteSweeper
    {
        public struct SweepWaypointsReturn
        {
            public List<GeoWaypoint> SweepWaypoints { get; set; }
            public int Counter { get; set; }
        }

        public static SweepWaypointsReturn SweepWaypoints(List<GeoWaypoint> geoWaypoints, bool onlyonce)
        {
            // Copies the list but not the waypoints, so clearing Selected here also changes the
            // caller's objects.
            List<GeoWaypoint> returnwaypoints = geoWaypoints.ToList();
            int counter = 0;

            for (int i = 0; i < returnwaypoints.Count; i++)
            {
                if (returnwaypoints[i].Selected)
                {
                    int nextindex = -1;
                    int middleindex = -1;
                    middleindex = GetNextSelectedWaypoint(returnwaypoints, i);
                    // Fewer than two selected points after i leaves no triple, and the whole sweep
                    // ends.
                    if (middleindex == -1)
                        break;

                    nextindex = GetNextSelectedWaypoint(returnwaypoints, middleindex);
                    if (nextindex == -1)
                        break;

                    double directdistance = GeoMath.Distance(returnwaypoints[i], returnwaypoints[nextindex]);
                    double middledistance = GeoMath.Distance(returnwaypoints[i], returnwaypoints[middleindex]);
                    double onedistance = GeoMath.Distance(returnwaypoints[middleindex], returnwaypoints[nextindex]);

                    // The absolute gap between the direct leg and the sum of the two legs through
                    // the middle point.
                    double checkdistance = directdistance - middledistance - onedistance;

                    if (checkdistance < 0)
                        checkdistance *= -1;

                    double minimumdistance = System.Math.Min(System.Math.Min(directdistance, middledistance), onedistance); 
                    // With a direct leg of 100, legs of 50 and 50.1 through the middle, the gap is
                    // 0.1 and the threshold is 50 × 0.5 / 100 = 0.25, so the middle point is
                    // deselected.
                    double sweepdistance = (minimumdistance * 0.5) / 100;

                    if (checkdistance <= sweepdistance)
                    {
                        returnwaypoints[middleindex].Selected = false;
                        counter++;

                        // Stepping back makes the loop examine the same start point again with its
                        // next two selected points, so runs of nearly collinear points are thinned
                        // in one call; with onlyonce the sweep moves on after one deselection.
                        if (onlyonce == false)
                            i--;
                    }
                }
            }

            return new SweepWaypointsReturn(){SweepWaypoints = returnwaypoints, Counter = counter};
        }

        /// <summary>
        /// Returns the index of the first selected waypoint after startindex, or -1 if there is
        /// none.
        /// </summary>
        protected static int GetNextSelectedWaypoint(List<GeoWaypoint> waypoints, int startindex)
        {
            int nextindex = -1;
            for (int i = startindex+1; i < waypoints.Count; i++)
            {
                if (waypoints[i].Selected)
                {
                    nextindex = i;
                    break;
                }
            }
            return nextindex;
        }
    }
}
