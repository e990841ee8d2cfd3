/*
 * Integration tests for the desktop program. A shared fixture runs a local web server and points
 * the program's service clients at it through GEOTRANSFORMER_SERVER, while XDG_DATA_HOME moves its
 * application data into a fresh temporary folder. ServiceTests use that fixture to exercise the
 * licence check, the POI overview, tags and route search, and how failures leave models as they
 * were. ModelTests need no server and check the licence date rules and how GeoViewModel mirrors a
 * GeoDocument and writes changes back to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Models;
using Microsoft.AspNetCore.Builder;
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.Math;
using Xunit;

// Starts the services' stand-in on a free local port, points the program at it, and keeps the
// program's application data in a folder of its own.
public class ServerFixture : IAsyncLifetime
{
    private WebApplication server;

    public async Task InitializeAsync()
    {
        // Set before anything reads the data folder, so info.dat and other program data land in a
        // new temporary directory; the licence test checks the folder lies under it.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        // Port 0 lets the operating system pick any free port.
        server = StubServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
        await server.StartAsync();
        // Read only after StartAsync, so the address carries the port actually bound; every
        // service call in the tests goes here.
        Environment.SetEnvironmentVariable("GEOTRANSFORMER_SERVER", server.Urls.First());
    }

    public async Task DisposeAsync()
    {
        await server.StopAsync();
    }
}

/// <summary>
/// Test classes tagged with this name share one ServerFixture and don't run in parallel with each
/// other, which matters because one test rewrites the process-wide server variable.
/// </summary>
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}

[Collection("server")]
public class ServiceTests
{
    [Fact]
    public async Task TheLicenceServiceLeavesNoFullVersion()
    {
        // Unreadable stored licence data must leave the program in trial mode.
        File.WriteAllText(LocalAppData.GetFullPathForFile("info.dat"), "not json");
        Assert.True(CheckLicense.GetCheckLicenseInstance().GetActualLicenseStatus().Trialversion);

        LicenseCheckResult result = await CheckLicense.GetCheckLicenseInstance().IsLicenseKeyValidAtServer("someone@example.org", "ABCD-1234");

        Assert.False(result.Valid);
        var account = new AccountModel();
        // A new AccountModel shows the address and key just sent, yet still no full version after
        // the refusal.
        Assert.Equal(("someone@example.org", "ABCD-1234", false, true), (account.Email, account.Licensekey, account.Fullversion, account.Trialversion));
        Assert.StartsWith(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), LocalAppData.GetLocalAppDataFolder());
    }

    [Fact]
    public async Task PoiModelLoadsTheOverviewAndTheSearchTags()
    {
        var model = new PoiModel();

        await model.LoadPoiOverview();
        await model.LoadSearchTags();

        GroupingArea europe = Assert.Single(model.PoiGroups);
        Assert.Equal(new[] { "United Kingdom", "Germany" }, europe.AreaPois.Select(a => a.Area));
        Assert.Equal(new[] { "uk_fuel", "uk_camping" }, europe.AreaPois[0].Poilist.Select(p => p.Poiname));
        Assert.Equal(new[] { "camping", "fuel" }, model.SearchTags.Select(t => t.Tag));
    }

    [Fact]
    public async Task GetsAPoiSetByName()
    {
        PoiResponseContent result = await new PoiConnection().GetPois("uk_camping");

        Poi poi = Assert.Single(result.Poilist);
        Assert.Equal(("Green Park Camp", 51.502, -0.142, "London"), (poi.Name, poi.Latitude, poi.Longitutde, poi.City));
        // An unknown set name yields an empty list, not an exception.
        Assert.Empty((await new PoiConnection().GetPois("nowhere")).Poilist);
    }

    [Fact]
    public async Task SearchesPoisAlongARoute()
    {
        // a route through London, its cells sent 20 to a request
        var route = Enumerable.Range(0, 50).Select(i => new GeoWaypoint(-0.30 + i * 0.008, 51.501)).ToList();
        // Fifty points 0.008 degrees apart span longitudes -0.30 to 0.092; at precision 6 they
        // give more than 20 cells, so the search takes several requests.
        List<string> hashes = new GeoHash().GetEncodedGeohashList(route, 6);

        PoiResponseContent fuel = await new PoiConnection().SearchAtRoute(hashes, "fuel");

        Assert.True(hashes.Count > 20);
        Assert.Equal(new[] { "Victoria Fuel" }, fuel.Poilist.Select(p => p.Name));
        Assert.Equal(1, fuel.Fullresultcount);
        // The first five cells alone hold no match.
        Assert.Empty((await new PoiConnection().SearchAtRoute(hashes.Take(5).ToList(), "fuel")).Poilist);
    }

    [Fact]
    public async Task AServiceErrorLeavesTheModelAsItWas()
    {
        var model = new PoiModel();
        await model.LoadPoiOverview();
        string server = Environment.GetEnvironmentVariable("GEOTRANSFORMER_SERVER");
        // Requests now go to a path the server does not serve, so each call fails.
        Environment.SetEnvironmentVariable("GEOTRANSFORMER_SERVER", server + "/missing");
        try
        {
            // ThrowsAsync<Exception> passes only for exactly Exception, not a subclass.
            await Assert.ThrowsAsync<Exception>(() => model.LoadPoiOverview());
            // The group from the earlier successful load survives the failed reload.
            Assert.Single(model.PoiGroups);
            // GetPois reports the failed request as an empty list instead of throwing.
            Assert.Empty((await new PoiConnection().GetPois("uk_fuel")).Poilist);
            await model.LoadSearchTags();
            // LoadSearchTags swallows its failure too and leaves the tag list empty.
            Assert.Empty(model.SearchTags);
        }
        finally
        {
            // Restored even when an assertion fails, so later tests in the collection still reach
            // the server.
            Environment.SetEnvironmentVariable("GEOTRANSFORMER_SERVER", server);
        }
    }
}

public class ModelTests
{
    [Fact]
    public void LicenceRulesForTrialAndFullVersion()
    {
        // A start 30 days ago is still a valid trial; 32 days ago is neither trial nor full. A
        // true IsValidkey with ValidUntil ahead gives a full version whatever the start, while a
        // past ValidUntil or a false IsValidkey leaves it invalid.
        var trial = new LicenseStatus(new Licensedata { Starttime = DateTime.Now.AddDays(-30) });
        Assert.Equal((true, false, true), (trial.Trialversion, trial.Fullversion, trial.Valid));
        var trialOver = new LicenseStatus(new Licensedata { Starttime = DateTime.Now.AddDays(-32) });
        Assert.Equal((false, false, false), (trialOver.Trialversion, trialOver.Fullversion, trialOver.Valid));
        var full = new LicenseStatus(new Licensedata { Starttime = DateTime.Now.AddDays(-400), IsValidkey = true, ValidUntil = DateTime.Now.AddDays(1) });
        Assert.Equal((false, true, true), (full.Trialversion, full.Fullversion, full.Valid));
        var lapsed = new LicenseStatus(new Licensedata { Starttime = DateTime.Now.AddDays(-400), IsValidkey = true, ValidUntil = DateTime.Now.AddDays(-1) });
        Assert.False(lapsed.Valid);
        var refused = new LicenseStatus(new Licensedata { Starttime = DateTime.Now.AddDays(-400), IsValidkey = false, ValidUntil = DateTime.Now.AddDays(1) });
        Assert.False(refused.Valid);
    }

    /// <summary>
    /// One waypoint in category Sights, one two-point route and one single-point track, in any mix.
    /// </summary>
    static GeoDocument Document(bool waypoints, bool routes)
    {
        var document = new GeoDocument();
        if (waypoints)
        {
            document.AddWaypointToCategory(new GeoWaypoint(1, 2) { Name = "A" }, "Sights");
        }
        if (routes)
        {
            document.RouteList.Add(new GeoRoute { Name = "R", RoutePoints = { new GeoWaypoint(1, 1), new GeoWaypoint(2, 2) } });
            document.TrackList.Add(new GeoTrack { Name = "T", RoutePoints = { new GeoWaypoint(3, 3) } });
        }
        return document;
    }

    [Fact]
    public void OffersTheFormatsThatHoldTheDocument()
    {
        var model = new GeoViewModel();
        var changed = new List<string>();
        model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

        model.GeoDoc = Document(true, false);
        // Waypoints alone allow all six export formats; any route or track narrows them to kml,
        // gpx and json, even with waypoints present, and an empty document offers none.
        Assert.Equal(new[] { "kml", "gpx", "garmin_poi_loader", "json", "tom_tom_asc", "ov2" }, model.Formatdescriptions.Select(f => f.Id));
        model.GeoDoc = Document(false, true);
        Assert.Equal(new[] { "kml", "gpx", "json" }, model.Formatdescriptions.Select(f => f.Id));
        model.GeoDoc = Document(true, true);
        Assert.Equal(new[] { "kml", "gpx", "json" }, model.Formatdescriptions.Select(f => f.Id));
        model.GeoDoc = Document(false, false);
        Assert.Empty(model.Formatdescriptions);
        // The first GeoDoc assignment raises these four notifications in this order.
        Assert.Equal(new[] { "Routes", "Tracks", "GeoWaypoints", "Formatdescriptions" }, changed.Take(4));
    }

    [Fact]
    public void WritesSelectionAndNamesBackToTheDocument()
    {
        var model = new GeoViewModel { GeoDoc = Document(true, true) };
        GeoDocument document = model.GeoDoc;
        var routeChanges = new List<int>();
        var waypointChanges = new List<string>();
        model.RouteChanged += (s, e) => routeChanges.Add(e.Routetype);
        model.GeoWaypointChanged += (s, e) => waypointChanges.Add(e.Identifier);

        // Both waypoint edits raise GeoWaypointChanged carrying the waypoint's Identifier.
        model.Waypoints[0].Active = false;
        model.Waypoints[0].Gridname = "Renamed";
        model.Routes[0].Gridname = "Route 1";
        model.Tracks[0].Active = false;
        // The new track is appended to the document's TrackList, so its row becomes Tracks[1].
        model.AddNewTrack(new GeoTrack { Name = "New" });
        model.Tracks[1].Gridname = "Newer";

        GeoWaypoint waypoint = document.WaypointCategorieList[0].WaypointList[0];
        Assert.Equal((false, "Renamed"), (waypoint.Selected, waypoint.Name));
        Assert.Equal(new[] { waypoint.Identifier, waypoint.Identifier }, waypointChanges);
        Assert.Equal(("Route 1", true), (document.RouteList[0].Name, document.RouteList[0].Selected));
        Assert.False(document.TrackList[0].Selected);
        Assert.Equal("Newer", document.TrackList[1].Name);
        // The route rename reports Routetype 1 and the track edits report 2.
        Assert.Equal(new[] { 1, 2, 2 }, routeChanges);
    }
}
