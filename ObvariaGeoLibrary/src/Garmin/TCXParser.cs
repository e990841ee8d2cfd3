/*
 * Builds a document from a TCX XML file. Each Track element becomes a GeoTrack whose points come
 * from its Trackpoint children, each with a position, an optional altitude and a timestamp. A
 * point that fails to parse is dropped, and a bad timestamp only leaves the point's date at its
 * default.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Obvaria.GeoLibrary.Garmin
{
    class TCXParser : IGeoParser
    {
        readonly CultureInfo cultureInfo = new CultureInfo("en-US", false);

        public GeoDocument ParseFile(Stream filestream, string filename)
        {
            GeoDocument geodocument = new GeoDocument();
            XmlDocument docu = new XmlDocument();
            docu.Load(filestream);

            //zuerst die Elemente aus  der Quelldatei holen
            XmlNodeList nodes_trks = docu.DocumentElement.GetElementsByTagName("Track");

            // GetElementsByTagName searches all depths by exact, case-sensitive name, and every
            // Track yields a GeoTrack, even one with no usable points.
            foreach (XmlNode node_trk in nodes_trks)
            {
                GeoTrack geotrack = new GeoTrack();

                foreach (XmlNode node_trkpt in node_trk.ChildNodes)
                {

                    
                    // Only direct children named Trackpoint, in any letter case, count; all other
                    // children are passed over.
                    if (node_trkpt.Name.ToLower().Equals("trackpoint"))
                    {
                        try
                        {
                            //GPS Einzelpunkt

                            string alt = node_trkpt["AltitudeMeters"]?.InnerText;
                            // A missing Position or coordinate element throws
                            // NullReferenceException, and the outer catch then skips this point; a
                            // missing altitude just keeps 0.
                            XmlElement pos = node_trkpt["Position"];
                            string lng = pos["LongitudeDegrees"].InnerText;
                            string lat = pos["LatitudeDegrees"].InnerText;

                            // The constructor takes longitude first, matching the argument order
                            // here.
                            var geo = new GeoWaypoint(Double.Parse(lng, cultureInfo), Double.Parse(lat, cultureInfo));
                            if (alt != null)
                                geo.Altitude = Double.Parse(alt, cultureInfo);
                            DateTime d = new DateTime();
                            try
                            {
                                // Example: "2013-07-28T18:00:55Z" splits into "2013-07-28" and
                                // "18:00:55" once the Z is trimmed, giving 28 July 2013 at
                                // 18:00:55; any fractional seconds are ignored.
                                string[] timestamp = node_trkpt["Time"].InnerText.Split('T');

                                String datum = timestamp[0].Replace('T',' ').Trim();
                                String time = timestamp[1].Replace('Z', ' ').Trim();

                                //2013-07-28 18:00:55
                                int year = Int32.Parse(datum.Substring(0, 4));
                                int day = int.Parse(datum.Substring(8, 2));
                                int month = int.Parse(datum.Substring(5, 2));

                                int hour = Int32.Parse(time.Substring(0, 2));
                                int minute = Int32.Parse(time.Substring(3, 2));
                                int second = Int32.Parse(time.Substring(6, 2));
                                d=new DateTime(year, month, day, hour, minute, second);
                            }catch(Exception)
                            {

                            }
                            // If the time is absent or malformed, d stays at DateTime's default, 1
                            // January of year 1.
                            geo.Date = d;

                            geotrack.RoutePoints.Add(geo);
                        }
                        catch (Exception)
                        {
                        }

                    }
                }

                geodocument.TrackList.Add(geotrack);
            }

            return geodocument;
        }
    }
}
