/*
 * Loads GPX XML from a stream and turns its wpt, trk and rte elements into a GeoDocument.
 * Standalone waypoints go into the document's default category, each trk becomes one GeoTrack
 * whose segments are concatenated, and each rte becomes one GeoRoute. A namespace prefix bound to
 * the root element's namespace lets the XPath queries find child elements whatever namespace the
 * file declares. For track segments and routes, GetExistingElements probes the first point once
 * and the resulting ExistingElements flags decide which optional fields GetGeoWaypoint reads for
 * every point in that group.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Xml;
using System.Globalization;
using System.IO;

namespace Obvaria.GeoLibrary.GPX
{
    internal class GPXParser : IGeoParser
    {
        /// <summary>
        /// Coordinates and elevations are parsed with this culture, whose decimal separator is a
        /// dot, so "51.5" reads as 51.5 regardless of the machine's locale.
        /// </summary>
        IFormatProvider format = new CultureInfo("en-GB", false);

        public GeoDocument ParseFile(Stream filestream, string filename)
        {
            GeoDocument geoDocument = new GeoDocument();


            XmlDocument doc = new XmlDocument();
            doc.Load(filestream);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            // The prefix is bound to whatever namespace the root declares, so name, trkseg and the
            // other child lookups match without hard-coding one schema namespace.
            nsmgr.AddNamespace("myprefix", doc.DocumentElement.NamespaceURI);

            // GetElementsByTagName matches wpt at any depth but not trkpt or rtept, so only
            // standalone waypoints are collected here.
            XmlNodeList listOfWpt = doc.DocumentElement.GetElementsByTagName("wpt");

            // Standalone waypoints are not probed; every optional field is attempted for each one,
            // and a missing one is simply swallowed by the try blocks in GetGeoWaypoint.
            ExistingElements ex = new ExistingElements() { Name = true, Description = true, Altitude = true, ZuluTime = true };

            foreach (XmlNode wptNode in listOfWpt)
            {
                GeoWaypoint geoWaypoint = GetGeoWaypoint(wptNode, nsmgr, ex);

                geoDocument.AddWaypointToDefaultCategory(geoWaypoint);
            }
            // Tracks
            XmlNodeList listOfTrk = doc.DocumentElement.GetElementsByTagName("trk");
            foreach (XmlNode trkNode in listOfTrk)
            {
                GeoTrack geoTrack = new GeoTrack();
                try
                {
                    // A trk without a name element makes SelectSingleNode return null, and the
                    // resulting exception is caught so the track keeps its default name; track
                    // descriptions are not read.
                    geoTrack.Name = trkNode.SelectSingleNode("myprefix:name", nsmgr).InnerText;

                }
                catch (Exception)
                {

                }
                foreach (XmlNode trksegNode in trkNode.SelectNodes("myprefix:trkseg", nsmgr))
                {
                    XmlNodeList pts = trksegNode.SelectNodes("myprefix:trkpt", nsmgr);
                    // The flags come from the first point only. If that point lacks ele, no point
                    // in the segment gets an altitude. For an empty segment pts[0] is null, every
                    // probe fails inside its try, all flags are false and the loop below adds
                    // nothing.
                    ExistingElements exels = GetExistingElements(pts[0], nsmgr);
                    foreach (XmlNode trkptNode in pts)
                    {
                        GeoWaypoint geoWaypoint = GetGeoWaypoint(trkptNode, nsmgr, exels);
                        geoTrack.RoutePoints.Add(geoWaypoint);
                    }
                }

                geoDocument.TrackList.Add(geoTrack);
            }
            // Routes
            XmlNodeList listOfRte = doc.DocumentElement.GetElementsByTagName("rte");
            foreach (XmlNode rteNode in listOfRte) // Routes
            {

                GeoRoute georoute = new GeoRoute();
                try
                {
                    georoute.Name = rteNode.SelectSingleNode("myprefix:name", nsmgr).InnerText;
                }
                catch (Exception)
                {

                }
                XmlNodeList pts = rteNode.SelectNodes("myprefix:rtept", nsmgr);
                // Same first-point probing as for track segments, applied to the whole route at
                // once.
                ExistingElements exels = GetExistingElements(pts[0], nsmgr);
                foreach (XmlNode wptNode in pts)
                {
                    GeoWaypoint geoWaypoint = GetGeoWaypoint(wptNode, nsmgr, exels);
                    georoute.RoutePoints.Add(geoWaypoint);
                }
                geoDocument.RouteList.Add(georoute);
            }

            return geoDocument;
        }

        /// <summary>
        /// Reports which optional child elements the given point has by trying to read each one and
        /// setting its flag only if no exception was thrown. Time counts as present only when it
        /// reads as an XML date and time (fractional seconds and an offset included).
        /// </summary>
        private ExistingElements GetExistingElements(XmlNode wptNode, XmlNamespaceManager mgr)
        {
            ExistingElements existingElements;
            existingElements = new ExistingElements();

            try
            {
                string name = wptNode.SelectSingleNode("myprefix:name", mgr).InnerText;
                existingElements.Name = true;
            }
            catch (Exception)
            {

            }
            try
            {

                string description = wptNode.SelectSingleNode("myprefix:desc", mgr).InnerText;
                existingElements.Description = true;
            }
            catch (Exception)
            {

            }
            try
            {
                string ele = wptNode.SelectSingleNode("myprefix:ele", mgr).InnerText;
                existingElements.Altitude = true;
            }
            catch (Exception)
            {

            }
            try
            {
                 DateTime zulutime = XmlConvert.ToDateTime(wptNode.SelectSingleNode("myprefix:time", mgr).InnerText, XmlDateTimeSerializationMode.Local);
                existingElements.ZuluTime = true;
            }
            catch (Exception)
            {

            }
            return existingElements;
        }

        /// <summary>
        /// Builds one waypoint from a wpt, trkpt or rtept node, reading name, description,
        /// elevation and time only when the matching flag is set. Latitude and longitude are always
        /// read: a missing or unparsable attribute makes the indexer return null or Parse throw,
        /// and the value falls back to 0.
        /// </summary>
        private GeoWaypoint GetGeoWaypoint(XmlNode wptNode, XmlNamespaceManager mgr, ExistingElements exEl)
        {
            GeoWaypoint geoWaypoint = new GeoWaypoint();
            if (exEl.Name == true)
            {
                try
                {
                    geoWaypoint.Name = wptNode.SelectSingleNode("myprefix:name", mgr).InnerText;
                }
                catch (Exception)
                {

                }
            }
            if (exEl.Description == true)
            {
                try
                {
                    geoWaypoint.Description = wptNode.SelectSingleNode("myprefix:desc", mgr).InnerText;
                }
                catch (Exception)
                {

                }
            }
            try
            {

                string lat = wptNode.Attributes["lat"].Value;
                geoWaypoint.Latitude = double.Parse(lat, format);
            }
            catch (Exception)
            {
                geoWaypoint.Latitude = 0;
            }
            try
            {
                string lon = wptNode.Attributes["lon"].Value;
                geoWaypoint.Longitude = double.Parse(lon, format);
            }
            catch (Exception)
            {
                geoWaypoint.Longitude = 0;
            }
            if (exEl.Altitude == true)
            {
                try
                {
                    string ele = wptNode.SelectSingleNode("myprefix:ele", mgr).InnerText;
                    geoWaypoint.Altitude = double.Parse(ele, format);
                }
                catch (Exception)
                {
                    // An unparsable elevation becomes 0, which cannot be told apart from a real
                    // sea-level reading.
                    geoWaypoint.Altitude = 0;
                }
            }
            if (exEl.ZuluTime == true)
            {
                try
                {
                    DateTime zulutime = XmlConvert.ToDateTime(wptNode.SelectSingleNode("myprefix:time", mgr).InnerText, XmlDateTimeSerializationMode.Local);
                    geoWaypoint.Date = zulutime;
                }
                catch (Exception)
                {
                    // A time element that exists but is no XML date and time is replaced by the
                    // current local time at parse time; if the flag is false, Date keeps its
                    // default.
                    geoWaypoint.Date = DateTime.Now;
                }
            }

            return geoWaypoint;
        }
    }

    /// <summary>
    /// Per-group record of which optional elements the first point carries; as a struct it is
    /// copied into each GetGeoWaypoint call.
    /// </summary>
    struct ExistingElements
    {
        public bool Name { get; set; }
        public bool Description { get; set; }
        public bool Altitude { get; set; }
        public bool ZuluTime { get; set; }

    }
}
