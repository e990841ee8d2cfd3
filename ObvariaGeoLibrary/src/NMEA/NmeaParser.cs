/*
 * Splits an NMEA stream into lines and closes the stream before parsing. Each GPGGA fix becomes a
 * waypoint in the default category, in input order.
 */
using System.IO;
using Ghostware.NMEAParser;
using Obvaria.GeoLibrary.GeoObjects;

namespace Obvaria.GeoLibrary.NMEA
{
    class NMEAParser : IGeoParser
    {
        GeoDocument IGeoParser.ParseFile(Stream filestream, string filename)
        {
            var linelist = LineParser.GetLines(filestream);
            filestream.Close();

            var parser = new NmeaParser();

            GeoDocument doc = new GeoDocument();

            foreach (var line in linelist)
            {
                try
                {
                    // Unknown sentence types throw UnknownTypeException and are skipped. Any other
                    // exception from Parse propagates and aborts the whole import.
                    var nmeamessage = parser.Parse(line);

                    if (nmeamessage is Ghostware.NMEAParser.NMEAMessages.GpggaMessage)
                    {
                        Ghostware.NMEAParser.NMEAMessages.GpggaMessage gpgga = nmeamessage as Ghostware.NMEAParser.NMEAMessages.GpggaMessage;

                        // Only longitude and latitude are taken from the fix. Altitude and the
                        // remaining fields are not carried over.
                        var wp = new GeoWaypoint(gpgga.Longitude, gpgga.Latitude);
                        doc.AddWaypointToDefaultCategory(wp);

                    }

                }
                catch (Ghostware.NMEAParser.Exceptions.UnknownTypeException) { }
            }

            return doc;
        }

    }

}
