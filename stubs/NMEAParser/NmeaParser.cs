// Stand-in for Ghostware.NMEAParser, which no registry here serves: parses $GPGGA sentences into
// degrees; any other sentence raises UnknownTypeException.
using System;
using System.Globalization;
using Ghostware.NMEAParser.Exceptions;
using Ghostware.NMEAParser.NMEAMessages;

namespace Ghostware.NMEAParser
{
    public class NmeaParser
    {
        public NmeaMessage Parse(string sentence)
        {
            string[] fields = sentence.Split('*')[0].Split(',');
            if (fields[0] != "$GPGGA")
            {
                throw new UnknownTypeException();
            }
            return new GpggaMessage
            {
                Latitude = ToDegrees(fields[2], fields[3] == "S", 2),
                Longitude = ToDegrees(fields[4], fields[5] == "W", 3)
            };
        }

        // NMEA writes an angle as degrees followed by decimal minutes: ddmm.mmmm or dddmm.mmmm.
        private static double ToDegrees(string value, bool negative, int degreeDigits)
        {
            if (value.Length == 0)
            {
                return 0;
            }
            double degrees = double.Parse(value.Substring(0, degreeDigits), CultureInfo.InvariantCulture)
                + double.Parse(value.Substring(degreeDigits), CultureInfo.InvariantCulture) / 60;
            return negative ? -degrees : degrees;
        }
    }
}

namespace Ghostware.NMEAParser.NMEAMessages
{
    public abstract class NmeaMessage
    {
    }

    public class GpggaMessage : NmeaMessage
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Ghostware.NMEAParser.Exceptions
{
    public class UnknownTypeException : Exception
    {
    }
}
