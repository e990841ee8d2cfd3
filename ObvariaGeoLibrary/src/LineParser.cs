/*
 * Reads a stream to its end and returns its lines without line terminators. The reader is not
 * disposed, so the caller closes the stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Obvaria.GeoLibrary
{
    class LineParser
    {
        public static List<string> GetLines(Stream stream)
        {
            List<string> zeilen = new List<string>();

            TextReader tr = new StreamReader(stream);

            string line;
            while ((line = tr.ReadLine()) != null)
            {
                zeilen.Add(line);
            }
            return zeilen;
        }
    }
}
