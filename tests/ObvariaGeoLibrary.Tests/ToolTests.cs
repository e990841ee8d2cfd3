/*
 * Tests for the library's tools: joining and sweeping routes, sorting and transforming documents,
 * geohash encoding, route distance, a document's centre and bounding box, and mapping address CSV
 * rows. Routes are built from (longitude, latitude) pairs; unselected points and items are left
 * out of distances, centres and boxes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using Obvaria.GeoLibrary.CSV;
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.Math;
using Obvaria.GeoLibrary.Utils;
using Xunit;

public class ToolTests
{
    // points as (longitude, latitude)
    static GeoRoute Route(params (double, double)[] points)
    {
        var route = new GeoRoute();
        route.RoutePoints.AddRange(points.Select(p => new GeoWaypoint(p.Item1, p.Item2)));
        return route;
    }

    [Fact]
    public void RouteBuilderJoinsPiecesAndLeavesOutRoundabouts()
    {
        GeoRoute first = Route((0, 0), (0.01, 0));
        GeoRoute touching = Route((0.01, 0), (0.02, 0));
        // The 0.0015-degree gap from touching (about 167 m at the equator) is still bridged.
        GeoRoute afterGap = Route((0.0215, 0), (0.03, 0));
        GeoRoute reversed = Route((0.04, 0), (0.03, 0));
        GeoRoute far = Route((5, 5), (5.01, 5));
        // Starts and ends at the same point, and is absent from the result.
        GeoRoute roundabout = Route((1, 1), (1.001, 1), (1, 1));

        // first, touching, afterGap and reversed chain together; far is too far to join anything.
        List<GeoRoute> routes = RouteBuilder.GetGeoRouteFromRoutes(new List<GeoRoute> { first, touching, afterGap, reversed, far, roundabout });

        Assert.Equal(2, routes.Count);
        // The piece that joins nothing comes back as the same object.
        Assert.Same(far, routes[1]);
        // joined end to end, with reversed pieces turned round: the points run in one direction
        double[] longitudes = routes[0].RoutePoints.Select(p => p.Longitude).ToArray();
        // The joined route runs from 0.04 down to 0; shared end points appear twice, once from
        // each piece.
        Assert.Equal(new[] { 0.04, 0.03, 0.03, 0.0215, 0.02, 0.01, 0.01, 0 }, longitudes);
        // the pieces themselves keep their order
        Assert.Equal(new[] { 0.0215, 0.03 }, afterGap.RoutePoints.Select(p => p.Longitude));
    }

    [Fact]
    public void RouteSweeperUnselectsPointsOnAStraightLine()
    {
        // Points 1 and 2 lie on the straight line from 0 to 3; point 4 turns north.
        GeoRoute route = Route((0, 0), (0.001, 0), (0.002, 0), (0.003, 0), (0.003, 0.002));

        RouteSweeper.SweepWaypointsReturn all = RouteSweeper.SweepWaypoints(route.RoutePoints, false);

        // Counter is the number of points unselected.
        Assert.Equal(2, all.Counter);
        Assert.Equal(new[] { true, false, false, true, true }, all.SweepWaypoints.Select(p => p.Selected));

        GeoRoute again = Route((0, 0), (0.001, 0), (0.002, 0), (0.003, 0), (0.003, 0.002));
        RouteSweeper.SweepWaypointsReturn once = RouteSweeper.SweepWaypoints(again.RoutePoints, true);
        Assert.Equal(1, once.Counter);
        // With true only point 1 is unselected and point 2 stays selected.
        Assert.Equal(new[] { true, false, true, true, true }, once.SweepWaypoints.Select(p => p.Selected));
    }

    [Fact]
    public void SorterAndTransformerReshapeDocuments()
    {
        var points = new List<GeoWaypoint> { new GeoWaypoint(3, 1), new GeoWaypoint(1, 3), new GeoWaypoint(2, 2) };
        // Both sorts order the same three points ascending by the chosen coordinate.
        Assert.Equal(new double[] { 1, 2, 3 }, GeoObjectSorter.sortByLatitude(points).Select(p => p.Latitude));
        Assert.Equal(new double[] { 1, 2, 3 }, GeoObjectSorter.sortByLongitude(points).Select(p => p.Longitude));

        var document = new GeoDocument();
        document.RouteList.Add(Route((1, 1), (2, 2)));
        document.TrackList.Add(new GeoTrack { RoutePoints = { new GeoWaypoint(3, 3) } });
        document.AddWaypointToDefaultCategory(new GeoWaypoint(4, 4));
        document.RouteList[0].RoutePoints[1].Selected = false;

        // Track points come before route points, unselected ones included, and waypoints are left
        // out.
        Assert.Equal(new double[] { 3, 1, 2 }, GeoObjectTransformer.transformTracksAndroutesToWaypoints(document).Select(p => p.Longitude));
        GeoWaypoint unselected = Assert.Single(GeoObjectTransformer.transformTracksAndroutesToNotSelectedWaypoints(document));
        Assert.Equal(2, unselected.Longitude);
        // The returned copy of the unselected point (2, 2) is marked as selected.
        Assert.True(unselected.Selected);
        GeoDocument lines = GeoObjectTransformer.GetOnlyTracksAndRoutes(document);
        // Keeps the route and the track and drops every waypoint category.
        Assert.Equal((1, 1, 0), (lines.RouteList.Count, lines.TrackList.Count, lines.WaypointCategorieList.Count));
        GeoDocument waypoints = GeoObjectTransformer.GetOnlyWaypoints(document);
        Assert.Equal((0, 0, 1), (waypoints.RouteList.Count, waypoints.TrackList.Count, waypoints.WaypointCategorieList.Count));
    }

    [Fact]
    public void GeoHashEncodesARoutesPointsOnce()
    {
        // The first two points lie 0.00001 degrees apart.
        GeoRoute route = Route((10.40744, 57.64911), (10.40745, 57.64912), (-0.1246, 51.5007));

        // Latitude is the first argument; 11 characters give a cell of a few centimetres.
        Assert.Equal("u4pruydqqvj", new GeoHash().GetEncodedGeohash(57.64911, 10.40744, 11));
        // At the default precision of 6 the first two points share the cell u4pruy, which is
        // listed once.
        Assert.Equal(new[] { "u4pruy", "gcpuvp" }, new GeoHash().GetEncodedGeohashList(route.RoutePoints));
        // The waypoint overload takes both coordinates from the point.
        Assert.Equal("u4pr", new GeoHash().GetEncodedGeohash(route.RoutePoints[0], 4));
    }

    [Fact]
    public void MeasuresSelectedPointsOnly()
    {
        GeoRoute route = Route((0, 0), (0, 5), (0, 1), (1, 1));
        route.RoutePoints[1].Selected = false;

        // The unselected (0, 5) is skipped: 1 degree of latitude, (0,0) to (0,1), is about 111.195
        // km and 1 degree of longitude at latitude 1, (0,1) to (1,1), about 111.178 km.
        Assert.Equal(111.195 + 111.178, route.Distance, 1);
        // Routepointcount counts every point; Selectedpoints only the 3 selected.
        Assert.Equal(4, route.Routepointcount);
        Assert.Equal(3, route.Selectedpoints);
    }

    [Fact]
    public void FindsTheCentreAndBoundingBoxOfSelectedItems()
    {
        var document = new GeoDocument();
        document.AddWaypointToDefaultCategory(new GeoWaypoint(0, 10));
        document.AddWaypointToDefaultCategory(new GeoWaypoint(50, 50) { Selected = false });
        document.RouteList.Add(Route((10, 0), (10, 20)));
        document.TrackList.Add(new GeoTrack { Selected = false, RoutePoints = { new GeoWaypoint(-40, -40) } });

        // Only the waypoint (0,10) and the route's points (10,0) and (10,20) count; a plain
        // average would give latitude 10 and longitude 6.67, and the expected values differ from
        // it in the second decimal.
        GeoWaypoint centre = document.GetCenter();
        Assert.Equal(10.03, centre.Latitude, 2);
        Assert.Equal(6.64, centre.Longitude, 2);
        var box = document.GetBoundingBox();
        // The box spans just the selected points, longitude 0 to 10 and latitude 0 to 20.
        Assert.Equal((0d, 0d, 10d, 20d), (box.Bottomleft.Longitude, box.Bottomleft.Latitude, box.Topright.Longitude, box.Topright.Latitude));
    }

    [Fact]
    public void ReadsAnAddressCsv()
    {
        var configuration = new AddressCSVConfiguration();
        // Culture and delimiter come from AddressCSVConfiguration; the rows have no header.
        var csvConfiguration = new CsvConfiguration(configuration.GetCultureInfo()) { Delimiter = configuration.GetDelimiter(), HasHeaderRecord = false };
        using var csv = new CsvReader(new StringReader("51.5,-0.12,Home,My house,Main Street,1a,SW1A,London,UK\n"), csvConfiguration);
        // The class map binds fields by position: latitude, longitude, name, description, street,
        // house number, postal code, city, country.
        csv.Context.RegisterClassMap(configuration.GetMapping());

        AddressCSV address = csv.GetRecords<AddressCSV>().Single();

        Assert.Equal((51.5, -0.12, "Home", "My house"), (address.Latitude, address.Longitutde, address.Name, address.Description));
        Assert.Equal(("Main Street", "1a", "SW1A", "London", "UK"), (address.Street, address.Housenumber, address.Postalcode, address.City, address.Country));
    }
}
