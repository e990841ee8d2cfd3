/*
 * Defines extra data that can be attached to geo objects through their Extensions list: a postal
 * address, and an object id with a network for OpenstreetMapExtension.
 */
namespace Obvaria.GeoLibrary.Extension
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to this library.
    /// </summary>
    class AddressExtension : GeoObjects.Extension
    {
        public string Street{
            get; set;
        }
        public string Housenumber
        {
            get; set;
        }

        public string Postalcode
        {
            get; set;
        }

        public string City
        {
            get; set;
        }

        public string Country
        {
            get; set;
        }

    }

    public class OpenstreetMapExtension: GeoObjects.Extension
    {
        public long Objectid
        {
            get; set;
        }
        public string Network
        {
            get; set;
        }
    }
}
