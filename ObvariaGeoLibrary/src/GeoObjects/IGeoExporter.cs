/*
 * Contract for writers that serialize a GeoDocument into a stream.
 */
using System.IO;

namespace Obvaria.GeoLibrary.GeoObjects
{
    interface IGeoExporter
    {
        void Export(GeoDocument geodocument, Stream filestream);
    }
}
