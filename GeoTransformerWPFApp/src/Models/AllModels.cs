/*
 * The list screen's DataContext: the GeoViewModel that the other screens share, and the POI
 * model with the search tags.
 */
namespace GeoTransformerWPFApp.Models
{
    class AllModels
    {
        public GeoViewModel Geomodel { get; set; }
        public PoiModel Poimodel { get; set; } = new PoiModel();
    }
}
