/*
 * Implements the export interface for OSM XML; the call throws NotImplementedException.
 */
using Obvaria.GeoLibrary.GeoObjects;
using System.IO;

namespace Obvaria.GeoLibrary.OSM
{
    class OSMXMLExporter : IGeoExporter
    {
        void IGeoExporter.Export(GeoDocument geodocument, Stream filestream)
        {
            throw new System.NotImplementedException();
        }
    }
}
