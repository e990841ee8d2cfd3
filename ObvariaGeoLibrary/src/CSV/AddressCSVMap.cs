/*
 * Binds AddressCSV properties to columns by position only, so header text is ignored and the nine
 * columns must come in exactly this order: coordinates, name, description, then address.
 */
using CsvHelper.Configuration;
using System;
using System.Linq;

namespace Obvaria.GeoLibrary.CSV
{
    public class AddressCSVMap : ClassMap<AddressCSV>
    {
        public AddressCSVMap()
        {

            Map(m => m.Latitude).Index(0);
            Map(m => m.Longitutde).Index(1);
            Map(m => m.Name).Index(2);
            Map(m => m.Description).Index(3);

            Map(m => m.Street).Index(4);
            Map(m => m.Housenumber).Index(5);
            Map(m => m.Postalcode).Index(6);
            Map(m => m.City).Index(7);
            Map(m => m.Country).Index(8);
        }
    }
}
