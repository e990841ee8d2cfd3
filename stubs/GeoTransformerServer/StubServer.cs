// Stand-in for the program's online services, which can't be had here: the licence check (it
// always refuses), the POI service (overview, POIs by name, search tags, search at route) from
// pois.json, and the update feed from update.xml. It listens on http://127.0.0.1:5080 unless
// --urls says otherwise; GEOTRANSFORMER_SERVER points the program at it.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Geohash;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

public class StubServer
{
    public static void Main(string[] args)
    {
        Create(args).Run();
    }

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null)
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        }
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        string folder = AppContext.BaseDirectory;
        JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "pois.json")));
        JsonArray poisets = data["Poisets"].AsArray();
        JsonNode searchtags = data["Searchtags"];

        app.MapPost("/api/GeoTransformerLicenseCheck", () =>
            Results.Json(new { Valid = false, Message = "This licence key is not valid.", Until = DateTime.MinValue }));

        app.MapPost("/api/PoiOverviewFunction", () =>
            Results.Json(poisets.GroupBy(set => (string)set["Grouping"]).Select(grouping => new
            {
                Grouping = grouping.Key,
                AreaPois = grouping.GroupBy(set => (string)set["Area"]).Select(area => new
                {
                    Area = area.Key,
                    Poilist = area.Select(set => new
                    {
                        Poiname = (string)set["Poiname"],
                        Upperpoiname = (string)set["Upperpoiname"],
                        Timestring = (string)set["Timestring"],
                        Poipartitionkey = (string)set["Poipartitionkey"],
                        Area = area.Key,
                        Grouping = grouping.Key
                    })
                })
            })));

        app.MapPost("/api/PoiFunction", (JsonObject request) =>
        {
            var pois = poisets.Where(set => (string)set["Poiname"] == (string)request["Poiname"]).SelectMany(set => set["Pois"].AsArray()).ToList();
            return Results.Json(new { Fullresultcount = pois.Count, Message = "", Poilist = pois });
        });

        app.MapPost("/api/SearchAtRouteTags", () => Results.Json(new { Searchtags = searchtags }));

        app.MapPost("/api/SearchAtRouteFunction", (JsonObject request) =>
        {
            var hashes = request["Hash6list"].AsArray().Select(hash => (string)hash).ToHashSet();
            var geohasher = new Geohasher();
            var pois = poisets.Where(set => (string)set["Tag"] == (string)request["Poi"])
                .SelectMany(set => set["Pois"].AsArray())
                .Where(poi => hashes.Contains(geohasher.Encode((double)poi["Latitude"], (double)poi["Longitutde"], 6)))
                .ToList();
            return Results.Json(new { Fullresultcount = pois.Count, Message = "", Poilist = pois });
        });

        app.MapGet("/update/geotransformer_update.xml", () =>
            Results.Text(File.ReadAllText(Path.Combine(folder, "update.xml")), "application/xml"));

        return app;
    }
}
