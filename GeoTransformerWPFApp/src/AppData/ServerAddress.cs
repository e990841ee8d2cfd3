/*
 * Points the online services at another server: the environment variable GEOTRANSFORMER_SERVER,
 * a base address such as http://127.0.0.1:5080, takes the place of each address's scheme and
 * host. Unset, the addresses in the code stay.
 */
using System;

namespace GeoTransformerWPFApp.AppData
{
    class ServerAddress
    {
        public static string Of(string url)
        {
            string server = Environment.GetEnvironmentVariable("GEOTRANSFORMER_SERVER");
            if (String.IsNullOrEmpty(server))
            {
                return url;
            }
            return server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }
}
