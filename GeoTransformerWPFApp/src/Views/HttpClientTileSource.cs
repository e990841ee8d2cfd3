/*
 * A tile source that fetches each tile with the HttpClient it is given, so that the client's
 * headers, among them the User-Agent that the tile servers ask for, go with every request.
 */
using System.Collections.Generic;
using System.Net.Http;
using BruTile;
using BruTile.Cache;
using BruTile.Web;

namespace GeoTransformerWPFApp.Views
{
    class HttpClientTileSource : HttpTileSource
    {
        public HttpClientTileSource(HttpClient httpClient, ITileSchema tileSchema, string urlFormatter, IEnumerable<string> serverNodes = null,
            string apiKey = null, string name = null, IPersistentCache<byte[]> persistentCache = null, Attribution attribution = null)
            : base(tileSchema, urlFormatter, serverNodes, apiKey, name, persistentCache, uri => httpClient.GetByteArrayAsync(uri).Result, attribution)
        {
        }
    }
}
