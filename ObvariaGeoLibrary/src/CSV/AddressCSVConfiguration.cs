/*
 * Bundles the settings for reading address CSV: the positional column map, a comma delimiter, and
 * en-GB culture, whose decimal separator is a point.
 */
using CsvHelper.Configuration;
using System.Globalization;

namespace Obvaria.GeoLibrary.CSV
{
    public class AddressCSVConfiguration
    {
        public ClassMap GetMapping()
        {
            return new AddressCSVMap();
        }

        public string GetDelimiter()
        {
            return ",";
        }

        public CultureInfo GetCultureInfo()
        {
            return CultureInfo.GetCultureInfo("en-GB");
        }
    }
}
