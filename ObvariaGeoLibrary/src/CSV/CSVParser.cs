/*
 * Reads plain CSV waypoints line by line into a document's default category, taking name,
 * description, latitude and longitude from the first four comma-separated fields.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Obvaria.GeoLibrary.CSV
{
    class CSVParser : IGeoParser
    {
        public GeoDocument ParseFile(Stream filestream, string filename)
        {
            // Fixing the separator to a point makes "47.5" parse as 47.5 whatever the machine's
            // culture is.
            var numberformatinfo = new NumberFormatInfo();
            numberformatinfo.NumberDecimalSeparator = ".";

            List<String> lines = LineParser.GetLines(filestream);
            GeoDocument geodocument = new GeoDocument();
            foreach (var line in lines)
            {
                // 0 = name
                // 1 = desc
                // 2 = lat
                // 3 = long


                try
                {
                    // Fields are split at every comma; a line with fewer than four fields or an
                    // unparsable coordinate throws, and the empty catch skips it, which also drops
                    // a header line such as "name,desc,lat,lon".
                    string[] splittedline = line.Split(',');

                    GeoWaypoint geo = new GeoWaypoint();
                    geo.Name = splittedline[0];
                    geo.Description = splittedline[1];
                    geo.Latitude = Double.Parse(splittedline[2], numberformatinfo);
                    geo.Longitude = Double.Parse(splittedline[3], numberformatinfo);

                    geodocument.AddWaypointToDefaultCategory(geo);
                }
                catch (Exception)
                {
                    
                }
            }
            return geodocument;
        }
    }
}
