/*
 * Writes selected waypoints as consecutive binary POI records to the stream, then closes it. Each
 * record holds a type byte, the record length as a 32-bit integer, longitude and latitude as
 * 32-bit integers in hundred-thousandths of a degree, the name's characters and a zero byte.
 * BinaryWriter writes the integers little-endian.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.IO;
using System.Text;

namespace Obvaria.GeoLibrary.TomTom
{
    class Ov2Exporter : IGeoExporter
    {

        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            // Each waypoint is converted to a complete record first, then written in one call.
            foreach (GeoWaypoint wpt in geodocument.GetAllSelectedWaypoints())
            {
                if (wpt.Selected)
                {
                    BinaryWriter bw = new BinaryWriter(filestream, Encoding.Default);
                    bw.Write(getBinaryPlacemark(wpt));
                }
            }

            filestream.Close();
        }

        private const byte poiRecordType = 0x02;
        private const byte trailingZero = 0x00;

        private byte[] getBinaryPlacemark(GeoWaypoint pl)
        {
            // Example: latitude 52.123456 becomes 5212345.6, which rounds to 5212346. Math.Round
            // here rounds exact midpoints to even.
            int llat = (int)System.Math.Round((pl.Latitude * 100000), 0);
            int llong = (int)System.Math.Round((pl.Longitude * 100000), 0);

            string name = pl.Name;
            // Names of 64 characters or more are cut to 63, so name plus terminator is at most 64.
            // A null name is written as empty.
            if (name != null && name.Length >= 64)
            {
                name = name.Substring(0, 63);
            }
            else if (name == null)
            {
                name = "";
            }
            // 13 bytes + length of name + trailing 0
            int length = 13 + (name.Length + 1);

            // Example: the name "Home" gives a length of 13 + 5 = 18. That is 1 type byte, 4
            // length bytes, 4 longitude bytes, 4 latitude bytes, 4 name characters and the zero
            // byte.
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms, Encoding.Default);
            bw.Write(poiRecordType);
            bw.Write(length);
            // Longitude is written before latitude.
            bw.Write(llong);
            bw.Write(llat);
            bw.Write(name.ToCharArray());
            bw.Write(trailingZero);
            byte[] line = ms.ToArray();
            ms.Close();

            return line;
        }



    }
}
