/*
 * Tags of the map's layers, by which MapControl finds the layer of a waypoint category or of a
 * route or track again.
 */
namespace GeoTransformerWPFApp.Views
{
    class CategoryTag
    {
        public string Categoryidentifier { get; set; }
    }

    class LineStringTag
    {
        public string Routeidentifier { get; set; }
        public int Routetype { get; set; }
    }
}
