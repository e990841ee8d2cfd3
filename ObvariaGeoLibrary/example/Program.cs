// Reads a geo file, chosen by its extension, and writes it in another format:
//   dotnet run --project ObvariaGeoLibrary/example -- INPUT FORMAT_ID OUTPUT
using System;
using System.IO;
using System.Linq;
using Obvaria.GeoLibrary;
using Obvaria.GeoLibrary.GeoObjects;

if (args.Length != 3)
{
    Console.Error.WriteLine("usage: Example INPUT FORMAT_ID OUTPUT; format ids: "
        + string.Join(", ", ExporterFactory.getAvailableFormats().Select(f => f.Id)));
    return 1;
}

GeoDocument document;
using (Stream input = File.OpenRead(args[0]))
{
    document = ParserFactory.Parse(args[0], input);
}
Console.WriteLine($"waypoints: {document.WaypointCategorieList.Sum(c => c.WaypointList.Count)}, "
    + $"routes: {document.RouteList.Count}, tracks: {document.TrackList.Count}");

using (Stream output = File.Create(args[2]))
{
    ExporterFactory.Export(document, output, args[1]);
}
Console.WriteLine($"written as {args[1]} to {args[2]}");
return 0;
