/*
 * Reads and writes TomTom text formats. ItnParser reads '|'-separated lines whose first two fields
 * hold longitude and latitude as integers scaled by 100000 and collects them into one route;
 * AscParser reads comma-separated decimal longitude, latitude and a quoted description into the
 * document's default waypoint category. Both name waypoints by a running count of accepted lines
 * and skip any line that fails to split or parse. AscExporter writes selected waypoints back in
 * the comma-separated layout AscParser reads.
 */
using System;
using Obvaria.GeoLibrary.GeoObjects;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

namespace Obvaria.GeoLibrary.TomTom
{
    class ItnParser : IGeoParser
    {

        public GeoDocument ParseFile(Stream filestream, string filename)
        {
            List<string> lines = LineParser.GetLines(filestream);
            // All lines are read into memory before closing, so the caller's stream is closed once
            // parsing returns.
            filestream.Close();

            GeoDocument geodocument = new GeoDocument();
            List<GeoWaypoint> geowaypoints = new List<GeoWaypoint>();

            int counter = 0;
            // A "." decimal separator makes the number parsing independent of the current culture.
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";

            foreach (var line in lines)
            {
                // For "1345000|5250000|Home|4|" the fields give longitude 13.45 and latitude 52.5
                // after getNumber divides by 100000; fields past the third are ignored.
                var columns = line.Split('|');
                // Any failure, such as fewer than three fields or a field without digits, drops
                // only that line.
                try
                {
                    string londdd = columns[0];
                    string latddd = columns[1];
                    string description = columns[2];


                    londdd = getNumber(londdd);
                    latddd = getNumber(latddd);

                    // Incremented after both numbers parse, so names run 1, 2, 3 over accepted
                    // lines with no gaps for skipped ones.
                    counter++;
                    GeoWaypoint geowaypoint = new GeoWaypoint();
                    geowaypoint.Description = description;
                    geowaypoint.Name = counter.ToString();
                    geowaypoint.Latitude = Convert.ToDouble(latddd, provider);
                    geowaypoint.Longitude = Convert.ToDouble(londdd, provider);
                    geowaypoints.Add(geowaypoint);


                }
                catch (Exception)
                {
                    continue;
                }
            }

            // Exactly one route is added per file, even an empty one when no line parsed.
            GeoRoute geoRoute = new GeoRoute();
            geoRoute.RoutePoints = geowaypoints;

            geodocument.RouteList.Add(geoRoute);


            return geodocument;
        }

        /// <summary>
        /// Takes the first run of an optional minus and digits, divides it by 100000 in decimal to
        /// avoid binary rounding, and prints it in invariant form, e.g. "-74512" gives "-0.74512";
        /// input without digits yields an empty match, so decimal.Parse throws FormatException,
        /// which ParseFile catches.
        /// </summary>
        private string getNumber(string input)
        {
            string number = Regex.Match(input, "-?[0-9]+").ToString();

            return (decimal.Parse(number, CultureInfo.InvariantCulture) / 100000).ToString(CultureInfo.InvariantCulture);
        }
    }

    class AscParser : IGeoParser
    {

        public GeoDocument ParseFile(Stream filestream, string filename)
        {
            List<string> lines = LineParser.GetLines(filestream);
            filestream.Close();

            GeoDocument geodocument = new GeoDocument();

            int counter = 0;
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";

            foreach (var line in lines)
            {
                // Only the first three fields are used, so a description holding a comma is cut:
                // 13.4,52.5,"Berlin, Mitte" gives the description Berlin once the quotes are
                // stripped.
                var columns = line.Split(',');
                try
                {
                    string londdd = columns[0];
                    string latddd = columns[1];
                    string description = columns[2];

                    // Removes every double quote, not just the surrounding pair.
                    description = description.Replace("\"", "");

                    counter++;
                    GeoWaypoint geowaypoint = new GeoWaypoint();
                    geowaypoint.Description = description;
                    geowaypoint.Name = counter.ToString();
                    geowaypoint.Latitude = Convert.ToDouble(latddd, provider);
                    geowaypoint.Longitude = Convert.ToDouble(londdd, provider);

                    // Points go into the default category, unlike ItnParser, which builds a route.
                    geodocument.AddWaypointToDefaultCategory(geowaypoint);


                }
                catch (Exception)
                {
                    continue;
                }
            }

            return geodocument;
        }
    }

    class AscExporter : IGeoExporter
    {
        /// <summary>
        /// en-US formatting writes doubles with a "." separator, matching what AscParser reads;
        /// false excludes user overrides of that culture.
        /// </summary>
        private readonly CultureInfo cultureInfo = new CultureInfo("en-US", false);

        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            var builder = new System.Text.StringBuilder();

            // Only waypoints with Selected set are written; each line is longitude first, then
            // latitude, then the description in quotes.
            foreach (var geowaypoint in geodocument.GetAllSelectedWaypoints())
            {
                if (geowaypoint.Selected)
                {
                    string longitude = geowaypoint.Longitude.ToString(cultureInfo);
                    string latitude = geowaypoint.Latitude.ToString(cultureInfo);

                    builder.Append(longitude);
                    builder.Append(",");
                    builder.Append(latitude);
                    // The description is wrapped in quotes without escaping, so embedded quotes
                    // are written as they are.
                    builder.Append(",\"");
                    builder.Append(geowaypoint.Description);
                    builder.Append("\"");
                    builder.Append(Environment.NewLine);

                }
            }

            // Disposing the writer and closing the stream leave the caller's stream closed after
            // export.
            StreamWriter stw = new StreamWriter(filestream);
            stw.Write(builder.ToString());
            stw.Flush();
            stw.Dispose();
            filestream.Close();
        }
    }
}
