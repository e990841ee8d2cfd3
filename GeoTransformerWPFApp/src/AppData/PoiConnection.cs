/*
 * Fetches Poi data from remote HTTP functions: an overview of groupings and areas, the Pois for
 * one name, the available search tags, and Pois along a route. Each request creates its own
 * HttpClient, sets an x-functions-key header, POSTs to the endpoint and deserializes the reply
 * with Json.NET into the types declared here. The name lookup and the route search send the email
 * and key from the stored license record through the CheckLicense singleton. Only the overview
 * call throws on a non-success status; the other calls return an empty result instead.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace GeoTransformerWPFApp.AppData
{
    /// <summary>
    /// GroupingArea, AreaPois and PoiTag nest in the same way as the overview reply: each grouping
    /// lists areas, and each area lists PoiTag entries.
    /// </summary>
    public struct GroupingArea
    {
        public string Grouping { get; set; }
        public List<AreaPois> AreaPois { get; set; }
    }
    public struct AreaPois
    {
        public string Area { get; set; }
        public List<PoiTag> Poilist { get; set; }
    }

    public struct PoiTag
    {
        public string Poiname { get; set; }
        public string Upperpoiname { get; set; }
        public string Timestring { get; set; }
        public string Poipartitionkey { get; set; }
        public string Area { get; set; }
        public string Grouping { get; set; }
    }

    /// <summary>
    /// A tag and its description, as returned by GetSearchAtRouteTags.
    /// </summary>
    public struct SearchTag
    {
        public string Tag { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Holds no instance state; each method builds its own client, and only the static endpoint
    /// settings are shared.
    /// </summary>
    class PoiConnection
    {

        private static readonly NLog.Logger sLogger = NLog.LogManager.GetCurrentClassLogger();

        private static readonly string POI_OVERVIEW_URL = "https://poi-service.example/api/PoiOverviewFunction";
        private static readonly string POI_OVERVIEW_KEY = "";

        private static readonly string POI_URL = "https://poi-service.example/api/PoiFunction";
        private static readonly string POI_KEY = "";

        private static readonly string SEARCH_AT_ROUTE_URL = "https://poi-service.example/api/SearchAtRouteFunction";
        private static readonly string SEARCH_AT_ROUTE_KEY = "<search-at-route-function-key>";

        private static readonly string SEARCH_AT_ROUTE_TAG_URL = "https://poi-service.example/api/SearchAtRouteTags";
        private static readonly string SEARCH_AT_ROUTE_TAG_KEY = "<search-at-route-tags-function-key>";


        /// <summary>
        /// Loads the overview of all availaible pois
        /// </summary>
        /// <returns></returns>
        public async Task<List<GroupingArea>> GetPoiOverview()
        {
            // Goes to the server on every call; no local copy is kept.
            return await GetPoiOverviewFromUrl();
        }

        private void GetPoiOverviewFromCache()
        {

        }

        /// <summary>
        /// Loads the overview of all availaible pois from the server
        /// </summary>
        /// <returns></returns>
        private async Task<List<GroupingArea>> GetPoiOverviewFromUrl()
        {
            List<GroupingArea> poiOverviewContent = new List<GroupingArea>();

            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("x-functions-key", POI_OVERVIEW_KEY);

            // Posts with no body. On success the list is replaced by whatever the JSON yields, and
            // on failure the method throws, so the initial empty list is never returned.
            HttpResponseMessage response = await httpClient.PostAsync(ServerAddress.Of(POI_OVERVIEW_URL), null);

            if (response.IsSuccessStatusCode)
            {
                poiOverviewContent = JsonConvert.DeserializeObject<List<GroupingArea>>(response.Content.ReadAsStringAsync().Result);
            }
            else
            {
                throw new Exception("Oops, something went wrong during loading POI Overview: " + response.StatusCode + " Please try again later");
            }

            return poiOverviewContent;
        }

        public async Task<PoiResponseContent> GetPois(string poiname)
        {
            return await GetPoisFromUrl(poiname);
        }

        /// <summary>
        /// Loads the pois of the given name from the server, without a local cache
        /// </summary>
        /// <param name="poiname"></param>
        /// <returns></returns>
        private async Task<PoiResponseContent> GetPoisFromUrl(string poiname)
        {
            PoiResponseContent resultContent = new PoiResponseContent();

            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("x-functions-key", POI_KEY);

            // Each property access runs GetActualLicenseStatus, which means a separate file read.
            // The server receives whatever email and key are stored, even if they have not been
            // validated.
            var poiParameter = new
            {
                Poiname = poiname,
                Email = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus().License.Email,
                Licensekey = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus().License.Licensekey
            };

            String json = JsonConvert.SerializeObject(poiParameter);

            HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

            HttpResponseMessage response = await httpClient.PostAsync(ServerAddress.Of(POI_URL), content);

            // On a non-success status the empty PoiResponseContent built above is returned, with
            // an empty Message, a count of 0 and an empty Poilist, rather than throwing.
            if (response.IsSuccessStatusCode)
            {
                String resultJson = response.Content.ReadAsStringAsync().Result;
                resultContent = JsonConvert.DeserializeObject<PoiResponseContent>(resultJson);
            }

            return resultContent;
        }

        /// <summary>
        /// Gets the List of all availaible search tags -> search at route
        /// </summary>
        /// <returns></returns>
        public async Task<List<SearchTag>> GetSearchAtRouteTags()
        {
            List<SearchTag> searchTagList = new List<SearchTag>();

            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("x-functions-key", SEARCH_AT_ROUTE_TAG_KEY);

            // Serializes to {}, so the POST carries an empty JSON object as its body.
            var emptyJson = new { };

            var json = JsonConvert.SerializeObject(emptyJson);

            HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

            HttpResponseMessage response = await httpClient.PostAsync(ServerAddress.Of(SEARCH_AT_ROUTE_TAG_URL), content);

            // A non-success status leaves the empty list. A reply without Searchtags yields null
            // here.
            if (response.IsSuccessStatusCode)
            {
                SearchtagsResponseContent resultContent = JsonConvert.DeserializeObject<SearchtagsResponseContent>(response.Content.ReadAsStringAsync().Result);
                searchTagList = resultContent.Searchtags;
            }

            return searchTagList;
        }

        /// <summary>
        /// Gets Pois at a part of a route
        /// </summary>
        /// <param name="hash6List"></param>
        /// <param name="poi"></param>
        /// <returns></returns>
        public async Task<PoiResponseContent> SearchAtRoute(List<string> hash6List, String poi)
        {
            // Sends hash6List in batches of 20 and merges the replies. For example, 45 entries
            // give three requests of 20, 20 and 5; if the second fails, its part is skipped and
            // the other two still merge. An empty list sends no request and returns the empty
            // result.
            PoiResponseContent resultContent = new PoiResponseContent();

            // The same GUID goes with every batch of this call.
            string identifier = Guid.NewGuid().ToString();
            IEnumerable<List<string>> overallhashlist = SplitList<string>(hash6List, 20); //20 per request

            foreach (var hashlist in overallhashlist)
            {
                HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Add("x-functions-key", SEARCH_AT_ROUTE_KEY);

                var controlParameter = new
                {
                    Identifier = identifier,
                    Poi = poi,
                    Email = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus().License.Email,
                    Licensekey = CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus().License.Licensekey,
                    Hash6list = hashlist
                };

                String json = JsonConvert.SerializeObject(controlParameter);

                HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await httpClient.PostAsync(ServerAddress.Of(SEARCH_AT_ROUTE_URL), content);

                if (response.IsSuccessStatusCode)
                {
                    PoiResponseContent resultContentPart = JsonConvert.DeserializeObject<PoiResponseContent>(response.Content.ReadAsStringAsync().Result);
                    // Counts are summed and Pois appended, but Message is overwritten, so it ends
                    // up holding the message of the last successful batch.
                    resultContent.Message = resultContentPart.Message;
                    resultContent.Fullresultcount = resultContent.Fullresultcount + resultContentPart.Fullresultcount;
                    resultContent.Poilist.AddRange(resultContentPart.Poilist);
                }
                httpClient.Dispose();
            }

            return resultContent;
        }

        /// <summary>
        /// Lazily yields consecutive slices of at most nSize items, each copied by GetRange; 7
        /// items with nSize 3 give slices of 3, 3 and 1. nSize must be positive, or the loop does
        /// not advance.
        /// </summary>
        private static IEnumerable<List<T>> SplitList<T>(List<T> locations, int nSize = 10)
        {
            for (int i = 0; i < locations.Count; i += nSize)
            {
                yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
            }
        }
    }

    /// <summary>
    /// The constructor defaults give a usable empty result, which SearchAtRoute relies on when it
    /// adds counts and appends to Poilist.
    /// </summary>
    class PoiResponseContent
    {
        public PoiResponseContent()
        {
            Message = "";
            Fullresultcount = 0;
            Poilist = new List<Poi>();
        }
        public int Fullresultcount { get; set; }
        public string Message { get; set; }
        public List<Poi> Poilist { get; set; }
    }


    /// <summary>
    /// Reply wrapper around the list of search tags.
    /// </summary>
    class SearchtagsResponseContent
    {
        public List<SearchTag> Searchtags { get; set; }
    }


}
