/*
 * A single point with latitude, longitude and altitude, on top of the common object data.
 */
namespace Obvaria.GeoLibrary.GeoObjects {

   

    public class GeoWaypoint : BaseObject{
        public GeoWaypoint()
        {
            Extensions = new System.Collections.Generic.List<Extension>();
        }

        /// <summary>
        /// Longitude comes first; altitude starts at 0.
        /// </summary>
        public GeoWaypoint(double longitude, double latitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = 0;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        
      }

}
