/*
 * Contract for readers that build a GeoDocument from a stream and a file name.
 */
using System.IO;

namespace Obvaria.GeoLibrary.GeoObjects
{
    interface IGeoParser
    {
        GeoDocument ParseFile(Stream filestream, string filename);

    }
}
