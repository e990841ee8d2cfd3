/*
 * Reads waypoint elements from an XML file into a document, placing all of them in one category
 * named "Geocache".
 */
using System;
using System.Xml;
using Obvaria.GeoLibrary.GeoObjects;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace Obvaria.GeoLibrary.Geocaching
{
    class LocParser : IGeoParser
    {

        readonly CultureInfo cultureInfo = new CultureInfo("en-US", false);
        public GeoDocument ParseFile(Stream filestream, String filename)
        {

            XmlDocument docu = new XmlDocument();
            docu.Load(filestream);

            XmlNodeList nodes = docu.DocumentElement.GetElementsByTagName("waypoint");

            List<GeoWaypoint> waypoints = new List<GeoWaypoint>();

            foreach (XmlNode node in nodes)
            {
                
                string name = "";
                string desc = "";
                string lat = "";

                // A missing name or link child makes SelectSingleNode return null, so InnerText
                // throws and the field stays empty.
                try
                {
                    name = node.SelectSingleNode("name").InnerText;
                }
                catch (Exception) { }


                try
                {
                    // The link element's text serves as the description.
                    desc = node.SelectSingleNode("link").InnerText;
                }
                catch (Exception) { }

                // Coordinates come from the lat and lon attributes of coord; if either is missing
                // or unparsable, the whole waypoint is skipped.
                try
                {
                    lat = node.SelectSingleNode("coord").Attributes["lat"].Value;

                    // Example: coord lat="52.5" lon="13.4" gives latitude 52.5 and longitude 13.4;
                    // longitude is passed first to match the constructor.
                    GeoWaypoint waypoint = new GeoWaypoint(Double.Parse(node.SelectSingleNode("coord").Attributes["lon"].Value, cultureInfo), Double.Parse(lat, cultureInfo));
                    waypoint.Name = name;
                    waypoint.Description = desc;
                    waypoints.Add(waypoint);
                }
                catch (Exception) { }

            }

            GeoDocument geodocument = new GeoDocument();
            geodocument.AddWaypointsToCategory(waypoints, "Geocache");
            return geodocument;
        }
    }
}
