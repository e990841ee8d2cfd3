/*
 * An ordered list of waypoints with derived figures: distance from GeoMath, the total point count
 * and the count of selected points.
 */
using Obvaria.GeoLibrary.Calculation;
using System.Collections.Generic;

namespace Obvaria.GeoLibrary.GeoObjects
{
    public class GeoRoute : BaseObject
    {

        /// <summary>
        /// Rewritten by each read of the matching property.
        /// </summary>
        protected double distance;
        protected int routepointcount;
        public GeoRoute()
        {
            RoutePoints = new List<GeoWaypoint>();
            distance = 0d;
            routepointcount = 0;
        }


        public List<GeoWaypoint> RoutePoints { get; set; }
        public double Distance
        {
            get
            {
                // measured at each read: the points and their selection can change
                distance = GeoMath.Length(RoutePoints);
                return distance;
            }
        }
        public int Routepointcount
        {
            get
            {
                // Counts every point, selected or not; Selectedpoints counts only the selected
                // ones.
                routepointcount = RoutePoints.Count;
                return routepointcount;
            }
        }

        /// <summary>
        /// Example: five points with two deselected give Routepointcount 5 and Selectedpoints 3.
        /// </summary>
        public int Selectedpoints
        {
            get
            {
                int x = 0;
                foreach (var point in RoutePoints)
                {
                    if (point.Selected)
                    {
                        x++;
                    }
                }
                return x;
            }
        }
    }

   
}
