/*
 * Holds one Poi as it is deserialized from the server replies in PoiConnection: coordinates, name,
 * description and postal address fields.
 */
namespace GeoTransformerWPFApp.AppData
{
    public class Poi
    {
        public double Latitude { get; set; }
        public double Longitutde { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Street { get; set; }
        public string Housenumber { get; set; }
        public string Postalcode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
