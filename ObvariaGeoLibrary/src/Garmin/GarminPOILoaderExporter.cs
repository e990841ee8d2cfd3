/*
 * Writes each selected waypoint as one CSV line, with longitude first, then latitude and name, and
 * closes the caller's stream when done.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Obvaria.GeoLibrary.Garmin
{
    class GarminPOILoaderExporter : IGeoExporter
    {
        /// <summary>
        /// User overrides are off, so numbers always use a point, as in "8.5", and never a comma.
        /// </summary>
        readonly CultureInfo cultureInfo = new CultureInfo("en-US", false);
        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            StringBuilder lines = new StringBuilder();

            // Both the category and the waypoint must be selected; routes and tracks are not
            // written.
            foreach (GeoWaypoint geo in geodocument.GetAllSelectedWaypoints())
            {
                string l = geo.Longitude.ToString(cultureInfo);
                string lt = geo.Latitude.ToString(cultureInfo);

                lines.Append(l);
                lines.Append(",");
                lines.Append(lt);
                lines.Append(",");
                // a name with a comma, quote or line break is quoted, so it stays one field
                string name = geo.Name ?? "";
                if (name.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                    name = "\"" + name.Replace("\"", "\"\"") + "\"";
                lines.Append(name);
                lines.Append(Environment.NewLine);
            }
            // Disposing the writer and closing the stream leaves the caller's stream unusable
            // afterwards.
            StreamWriter writer = new StreamWriter(filestream);
            writer.Write(lines.ToString());
            writer.Flush();
            writer.Dispose();
            filestream.Close();

        }
    }
}
