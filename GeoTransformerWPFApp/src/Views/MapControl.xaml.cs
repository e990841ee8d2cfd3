/*
 * Shows an OpenStreetMap tile map and draws the bound GeoViewModel's waypoints, routes and tracks
 * on it as Mapsui memory layers, and lets the user split a route or track at a clicked point. When
 * the DataContext is set, the control subscribes to the model's PropertyChanged, RouteChanged and
 * GeoWaypointChanged events. Those handlers find the affected layers by their CategoryTag or
 * LineStringTag and rebuild them through the Draw and Create methods. Colors are cached per
 * category name and per line identifier, so a rebuilt layer keeps its color. In cut mode, a click
 * on a line point reaches Map_Info, which calls SplitTrackOrRoute to deactivate the original line
 * and add two new halves through the model.
 */
using BruTile.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.IO;
using Mapsui.UI.Wpf;
using Mapsui.Providers;
using Mapsui.Layers;
using Mapsui.Projection;
using Mapsui.Utilities;
using Mapsui.Geometries;
using Mapsui.Widgets;
using Mapsui;
using System.Net.Http;
using Obvaria.GeoLibrary.GeoObjects;
using System.Collections.Concurrent;
using Mapsui.Styles;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Obvaria.GeoLibrary.Calculation;
using GeoTransformerWPFApp.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using GeoTransformerWPFApp.Resources;
using System.Windows.Input;
using Mapsui.UI;
using System.Resources;
using NLog;

namespace GeoTransformerWPFApp.Views
{
    /// <summary>
    /// Interaction logic for MapControl.xaml
    /// </summary>
    public partial class MapControl : UserControl
    {
        /// <summary>
        /// Class-wide NLog logger that receives the Trace and Debug messages written below.
        /// </summary>
        private static readonly Logger sLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// NONE means map clicks do nothing special; CUT makes a click on a route or track point
        /// split that line, as checked in Map_Info.
        /// </summary>
        private enum EDIT_MODUS_LIST { NONE, CUT };
        /// <summary>
        /// Palette cycled by GetNextColor; each entry is passed to Mapsui's Color.FromString in
        /// CreateLineStringLayer, so it must be a name that method understands.
        /// </summary>
        private readonly string[] COLORS = { "Blue", "Brown", "Red", "Black", "Cyan", "Green" };
        /// <summary>
        /// Remembers the palette color given to each route or track identifier, so redrawing a line
        /// after a change keeps its color.
        /// </summary>
        private Dictionary<string, string> LineStringColor = new Dictionary<string, string>();
        /// <summary>
        /// Remembers the random color given to each waypoint category, keyed by category name
        /// rather than category identifier.
        /// </summary>
        private Dictionary<string, Mapsui.Styles.Color> WaypointColors = new Dictionary<string, Mapsui.Styles.Color>();
        /// <summary>
        /// Set by LineStringCut_Click and reset to NONE by Map_Info after a successful cut.
        /// </summary>
        private EDIT_MODUS_LIST EDIT_MODUS = EDIT_MODUS_LIST.NONE;
        /// <summary>
        /// Index of the next palette entry; it wraps to 0 after the last one, so with six colors
        /// the seventh new line is "Blue" again.
        /// </summary>
        private int colorCounter = 0;

        /// <summary>
        /// Compared with PropertyChangedEventArgs.PropertyName in Model_PropertyChanged, so these
        /// must match the strings the view model raises exactly.
        /// </summary>
        private readonly string ROUTES_PROPERTY = "Routes";
        private readonly string WAYPOINTS_PROPERTY = "GeoWaypoints";
        private readonly string TRACKS_PROPERTY = "Tracks";
        /// <summary>
        /// Stored in LineStringTag.Routetype and in each point feature's "routetype" field; every
        /// branch below tests only for TYPE_ROUTE, so any other value is handled as a track.
        /// </summary>
        private readonly int TYPE_ROUTE = 1;
        private readonly int TYPE_TRACK = 2;

        /// <summary>
        /// Serialises Model_PropertyChanged, so two notifications cannot interleave their removal
        /// and re-adding of layers.
        /// </summary>
        private readonly Object lockobject = new Object();

        /// <summary>
        /// ctor
        /// </summary>
        public MapControl()
        {
            // Must run first so that MyMapControl from the XAML exists before its Map is used
            // below.
            InitializeComponent();

            string applicationName = "GeoTransformer-Desktop";
            // The tile source sends every tile request through this client; the User-Agent header
            // identifies the application to the OpenStreetMap tile servers.
            var httpClient = new System.Net.Http.HttpClient();
            httpClient.DefaultRequestHeaders.Add("User-Agent", applicationName);

            var osmAttribution = new BruTile.Attribution("© OpenStreetMap contributors", "https://www.openstreetmap.org/copyright");
            // BruTile fills {z}/{x}/{y} from the GlobalSphericalMercator schema and rotates {s}
            // over a, b and c, so the map works in spherical mercator units, which is why every
            // coordinate below goes through SphericalMercator.FromLonLat.
            var tileLayer = new Mapsui.Layers.TileLayer(new HttpClientTileSource(httpClient, new BruTile.Predefined.GlobalSphericalMercator(), "https://{s}.tile.openstreetmap.org/{z}/{x}/{y}.png", new[] { "a", "b", "c" }, null, "OpenStreetMap", null, osmAttribution))
            {
                Name = "OpenStreetMap",
            };

            // Added before any data layer, so it sits at the bottom and the routes, tracks and
            // waypoints added later are drawn over it.
            MyMapControl.Map.Layers.Add(tileLayer);

            // Model events are wired when the DataContext arrives, because the GeoViewModel is not
            // available yet in the constructor.
            this.DataContextChanged += MapControl_DataContextChanged;
            // Clicks are reported through Map.Info; the line layers are registered in
            // Map.InfoLayers by DrawRoutes and DrawTracks, and Map_Info reads the fields of their
            // point features.
            MyMapControl.Map.Info += Map_Info;
        }

        private void LineStringCut_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; the indeterminate null state is treated as checked and
            // enters cut mode.
            if ((sender as ToggleButton).IsChecked ?? true)
            {
                sLogger.Debug("is checked");
                EDIT_MODUS = EDIT_MODUS_LIST.CUT;
                // Builds the scissors cursor from the resource bytes, so the user can see that cut
                // mode is on.
                this.Cursor = new Cursor(new MemoryStream(CursorRessource.scissor_open));
            }
            else
            {
                sLogger.Debug("is not checked");
                EDIT_MODUS = EDIT_MODUS_LIST.NONE;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            MyMapControl.ZoomIn();
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            MyMapControl.ZoomOut();
        }

        /// <summary>
        /// Declared async void because it is an event handler; the await only shows the
        /// confirmation after the cut has been made.
        /// </summary>
        private async void Map_Info(object sender, MapInfoEventArgs e)
        {
            // Feature is null when the click hit no feature, and nothing happens then.
            var feature = e.MapInfo.Feature;
            if (feature != null)
            {
                // Only point geometries are cut targets; the line feature of a route layer has
                // LINESTRING text and is ignored here, as is any click made outside cut mode.
                if (feature.Geometry.AsText().StartsWith("POINT") && EDIT_MODUS.Equals(EDIT_MODUS_LIST.CUT))
                {
                    sLogger.Debug("starting to cut linestring");
                    // These three fields are written by CreateLineStringLayer and name the clicked
                    // waypoint, its line, and whether that line is a route or a track.
                    string identifier = (string)feature["identifier"];
                    string routeidentifier = (string)feature["routeidentifier"];
                    int routetype = (int)feature["routetype"];

                    // SplitTrackOrRoute returns false for a line that is already inactive; cut
                    // mode then stays on and no dialog is shown.
                    if (SplitTrackOrRoute(routetype, routeidentifier, identifier))
                    {
                        // Setting IsChecked from code does not raise Click, so LineStringCut_Click
                        // does not run; the mode and cursor are therefore reset by hand below.
                        toggleCut.IsChecked = false;
                        // switch to selection mode
                        EDIT_MODUS = EDIT_MODUS_LIST.NONE;
                        this.Cursor = Cursors.Arrow;
                        // show info
                        await DialogManager.ShowMessageAsync(App.Current.MainWindow as MetroWindow, Text.info, Text.linestring_cutted);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a line at the waypoint whose Identifier matches, so the cut point ends the first
        /// half and starts the second. For points A, B, C, D, E cut at C, "Name (1/2)" gets A, B, C
        /// and "Name (2/2)" gets C, D, E. The original model is set inactive rather than removed.
        /// Returns true only if the line was active and has been split.
        /// </summary>
        private bool SplitTrackOrRoute(int routetype, string routeidentifier, string waypointidentifier)
        {
            bool ret = false;

            // Only an active line is split; the Active flag is cleared below, so the same original
            // line cannot be cut twice.
            if (IsRouteOrTrackActive(routeidentifier, routetype))
            {
                // Read only; both halves are built from new GeoWaypoint objects and do not share
                // the original points.
                List<GeoWaypoint> originWayPoints;

                GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;

                // disable track/route
                if (routetype == TYPE_ROUTE)
                {
                    // get route to cut
                    originWayPoints = geoViewModel.Routes.First(t => t.Identifier.Equals(routeidentifier)).RoutePoints;
                    // disable route
                    geoViewModel.Routes.First(t => t.Identifier.Equals(routeidentifier)).Active = false;
                }
                else
                {
                    // get track list node to cut
                    originWayPoints = geoViewModel.Tracks.First(t => t.Identifier.Equals(routeidentifier)).RoutePoints;
                    // disable track
                    geoViewModel.Tracks.First(t => t.Identifier.Equals(routeidentifier)).Active = false;
                }

                // collect first new waypointlist
                List<GeoWaypoint> list1 = new List<GeoWaypoint>();
                // collect second new waypointlist
                List<GeoWaypoint> list2 = new List<GeoWaypoint>();

                // Declared outside the loop so that the second loop can carry on from the cut
                // position.
                int i = 0;
                for (; i < originWayPoints.Count; i++)
                {
                    // Identifier is not among the copied properties, so the copies do not carry
                    // the original identifiers.
                    var point = new GeoWaypoint
                    {
                        Altitude = originWayPoints[i].Altitude,
                        Date = originWayPoints[i].Date,
                        Description = originWayPoints[i].Description,
                        Extensions = originWayPoints[i].Extensions,
                        Latitude = originWayPoints[i].Latitude,
                        Longitude = originWayPoints[i].Longitude,
                        Name = originWayPoints[i].Name,
                        Selected = originWayPoints[i].Selected,
                    };

                    list1.Add(point);

                    // The same new instance is placed in both lists, which puts the cut point at
                    // the end of the first half and at the start of the second.
                    if (originWayPoints[i].Identifier.Equals(waypointidentifier))
                    {
                        // add this waypoint as first point in 2. list
                        list2.Add(point);
                        // After the break, i indexes the cut point. If no identifier matches, the
                        // loop ends with i equal to Count, list1 gets every point and list2 stays
                        // empty.
                        break;
                    }
                }

                // the cut point is already the second list's first point
                for(i++; i<originWayPoints.Count; i++)
                {
                    // Builds the same field copy as the first loop for each point after the cut;
                    // these points go only into the second half.
                    var point = new GeoWaypoint
                    {
                        Altitude = originWayPoints[i].Altitude,
                        Date = originWayPoints[i].Date,
                        Description = originWayPoints[i].Description,
                        Extensions = originWayPoints[i].Extensions,
                        Latitude = originWayPoints[i].Latitude,
                        Longitude = originWayPoints[i].Longitude,
                        Name = originWayPoints[i].Name,
                        Selected = originWayPoints[i].Selected,
                    };

                    list2.Add(point);
                }

                // Both halves are marked Selected, so DrawRoutes or DrawTracks will enable their
                // layers. The name gets a suffix, so "Hike" becomes "Hike (1/2)" and "Hike (2/2)";
                // date and description are taken from the original.
                if (routetype == TYPE_ROUTE)
                {
                    // This lookup by identifier already succeeded in IsRouteOrTrackActive, so the
                    // original model is found here as well.
                    GeoRouteModel originRoute = geoViewModel.Routes.First(t => t.Identifier.Equals(routeidentifier));
                    geoViewModel.AddNewRoute(new GeoRoute { Date = originRoute.Date, Selected = true, Description = originRoute.Description, Name = originRoute.Name + " (1/2)", RoutePoints = list1 });
                    geoViewModel.AddNewRoute(new GeoRoute { Date = originRoute.Date, Selected = true, Description = originRoute.Description, Name = originRoute.Name + " (2/2)", RoutePoints = list2 });                    
                }
                else
                {
                    GeoTrackModel originRoute = geoViewModel.Tracks.First(t => t.Identifier.Equals(routeidentifier));
                    geoViewModel.AddNewTrack(new GeoTrack { Date = originRoute.Date, Selected = true, Description = originRoute.Description, Name = originRoute.Name + " (1/2)", RoutePoints = list1 });
                    geoViewModel.AddNewTrack(new GeoTrack { Date = originRoute.Date, Selected = true, Description = originRoute.Description, Name = originRoute.Name + " (2/2)", RoutePoints = list2 });
                }

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Looks the model up by identifier in Routes or Tracks, depending on routetype, and
        /// returns its Active flag; LINQ First throws InvalidOperationException when no model has
        /// that identifier.
        /// </summary>
        private bool IsRouteOrTrackActive(string routeidentifier, int routetype)
        {
            bool ret = false;

            GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;

            if (routetype == TYPE_ROUTE)
            {
                ret = geoViewModel.Routes.First(t => t.Identifier.Equals(routeidentifier)).Active;
            }
            else
            {
                ret = geoViewModel.Tracks.First(t => t.Identifier.Equals(routeidentifier)).Active;
            }

            return ret;
        }

        /// <summary>
        /// sets the Map center to coordinates
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        public void SetCenterCoordinates(double latitude, double longitude)
        {
            // FromLonLat takes the longitude first and converts degrees into the spherical
            // mercator units used by the tile layer.
            var center = SphericalMercator.FromLonLat(longitude, latitude);
            // hackaround
            MyMapControl.Map.NavigateTo(4);
            // The resolution call just before this sets the zoom level, so the centring happens at
            // that zoom rather than at whatever zoom was current.
            MyMapControl.Map.NavigateTo(center);
        }

        // on datacontext changed
        private void MapControl_DataContextChanged(object s, DependencyPropertyChangedEventArgs e)
        {
            // Runs on each DataContext change and subscribes the three handlers on the new model;
            // those handlers drive all later redraws.
            GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;
            geoViewModel.PropertyChanged += Model_PropertyChanged;
            geoViewModel.RouteChanged += Model_RouteChanged;
            geoViewModel.GeoWaypointChanged += Model_GeoWaypointChanged;
        }

        private void Model_GeoWaypointChanged(object sender, GeoWaypointChangedEventArgs e)
        {
            sLogger.Trace("entering Model_GeoWaypointChanged");

            // Single requires exactly one category with the identifier from the event; the
            // category's current WaypointList is used for the rebuilt layer.
            WaypointCategory category = ((GeoViewModel)this.DataContext).GeoDoc.WaypointCategorieList.Single(t => t.Identifier.Equals(e.Categoryidentifier));

            // The old layer is found through its CategoryTag, and Single requires exactly one such
            // layer to exist.
            ILayer geoLayer = MyMapControl.Map.Layers.Single(t =>  (t.Tag != null) &&
                                                                    (t.Tag is CategoryTag) &&
                                                                    ((CategoryTag)t.Tag).Categoryidentifier.Equals(e.Categoryidentifier));

            // The whole category layer is rebuilt rather than patched, so changes to selection or
            // position all show up. The new layer is appended, which moves the category above the
            // other layers.
            MyMapControl.Map.Layers.Remove(geoLayer);

            DrawPointLayerByCategory(category);
        }

        private void Model_RouteChanged(object sender, GeoRouteChangedEventArgs e)
        {
            sLogger.Trace("entering Model_RouteChanged");

            GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;

            // Waypoint layers are never registered in InfoLayers, but line layers are in both
            // collections, so both removals below are needed to stop clicks from reaching the
            // stale points.
            ILayer geoLayer = GetLineStringLayerByIdentifier(e.Identifier);

            MyMapControl.Map.Layers.Remove(geoLayer);
            MyMapControl.Map.InfoLayers.Remove(geoLayer);

            // Rebuilds from the GeoDoc lists rather than from the view model's Routes and Tracks.
            // The single item is wrapped in a list so that DrawRoutes and DrawTracks can be
            // reused, and the cached color keeps the line's look unchanged.
            if (e.Routetype == TYPE_ROUTE)
            {
                GeoRoute routeItem = geoViewModel.GeoDoc.RouteList.Single(t => t.Identifier.Equals(e.Identifier));

                List<GeoRoute> routes = new List<GeoRoute>();
                routes.Add(routeItem);

                DrawRoutes(routes);
            }
            else
            {
                GeoTrack trackItem = geoViewModel.GeoDoc.TrackList.Single(t => t.Identifier.Equals(e.Identifier));

                List<GeoTrack> tracks = new List<GeoTrack>();
                tracks.Add(trackItem);
                DrawTracks(tracks);
            }
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            sLogger.Trace("entering Model_PropertyChanged");
            // The lock covers the layer rebuild and the bounding-box navigation as one step.
            lock (lockobject)
            {
                // hackaround
                MyMapControl.Map.NavigateTo(0.0, 0.0);

                GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;

                // PropertyName tells which collection was replaced. Each branch removes only that
                // kind of layer, chosen by tag type and Routetype, and then redraws the whole
                // collection. Any other property name goes straight to the bounding-box step.
                if (e.PropertyName.Equals(ROUTES_PROPERTY))
                {
                    // ToList makes a copy of the matches first, so removing from Layers does not
                    // change the sequence that is being enumerated.
                    var layersToRemove = MyMapControl.Map.Layers.Where(t => (t.Tag != null) && (t.Tag is LineStringTag) && (((LineStringTag)t.Tag).Routetype == TYPE_ROUTE)).ToList();

                    foreach (var layer in layersToRemove)
                    {
                        MyMapControl.Map.Layers.Remove(layer);
                        MyMapControl.Map.InfoLayers.Remove(layer);
                    }
                    // draw all routes
                    DrawAllRoutes();
                }
                else if (e.PropertyName.Equals(WAYPOINTS_PROPERTY))
                {
                    // Waypoint layers are not in InfoLayers, so they are removed from Layers only.
                    var layersToRemove = MyMapControl.Map.Layers.Where(t => (t.Tag != null) && (t.Tag is CategoryTag)).ToList();

                    foreach (var layer in layersToRemove)
                    {
                        MyMapControl.Map.Layers.Remove(layer);
                    }
                    // draw all waypoints
                    DrawAllWaypoints();
                }
                else if (e.PropertyName.Equals(TRACKS_PROPERTY))
                {
                    var layersToRemove = MyMapControl.Map.Layers.Where(t => (t.Tag != null) && (t.Tag is LineStringTag) && (((LineStringTag)t.Tag).Routetype == TYPE_TRACK)).ToList();

                    foreach (var layer in layersToRemove)
                    {
                        MyMapControl.Map.Layers.Remove(layer);
                        MyMapControl.Map.InfoLayers.Remove(layer);
                    }
                    // draw all tracks
                    DrawAllTracks();
                }

                // Runs for every notification, including other property names, and zooms the map
                // to the whole document. Any exception from computing or applying the box is
                // logged as a warning instead of being passed on.
                try
                {
                    // calculate bounding box
                    Obvaria.GeoLibrary.Calculation.BoundingBox bb = geoViewModel.GeoDoc.GetBoundingBox();
                    // The bottom-left corner becomes the minimum and the top-right corner the
                    // maximum of the mercator box, with each converted on its own.
                    var geomin = SphericalMercator.FromLonLat(bb.Bottomleft.Longitude, bb.Bottomleft.Latitude);
                    var geomax = SphericalMercator.FromLonLat(bb.Topright.Longitude, bb.Topright.Latitude);
                    var rect = new Mapsui.Geometries.BoundingBox(geomin, geomax);
                    MyMapControl.Map.NavigateTo(rect);
                }
                catch (Exception ex)
                {
                    sLogger.Warn("Bounding Box " + ex.Message);
                }
            }
        }

        // draw all routes
        private void DrawAllRoutes()
        {
            GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;
            // draw routes
            DrawRoutes(geoViewModel.GeoDoc.RouteList);
        }

        // draw all tracks
        private void DrawAllTracks()
        {
            GeoViewModel geoViewModel = (GeoViewModel)this.DataContext;
            // draw tracks
            DrawTracks(geoViewModel.GeoDoc.TrackList);
        }
        
        /// <summary>
        /// draws all Waypoints on map by creating layers for each category
        /// </summary>
        private void DrawAllWaypoints()
        {
            sLogger.Trace("entering DrawAllWaypoints");

            // One layer per category, even for a category with no selected waypoints, which gets
            // an empty layer.
            foreach (WaypointCategory category in ((GeoViewModel)this.DataContext).GeoDoc.WaypointCategorieList)
            {
                DrawPointLayerByCategory(category);
            }
        }

        /// <summary>
        /// create layer for one waypoint category
        /// </summary>
        /// <param name="waypointCategory"></param>
        private void DrawPointLayerByCategory(WaypointCategory waypointCategory)
        {
            sLogger.Trace("entering DrawPointLayerByCategory");

            // create layer with points
            ILayer layer = CreatePointLayer(waypointCategory.Category, waypointCategory.Identifier, waypointCategory.WaypointList);
            // Appended at the end of Layers, so it is drawn above the tile layer and the earlier
            // layers.
            MyMapControl.Map.Layers.Add(layer);
        }

        /// <summary>
        /// draws all routes on map
        /// </summary>
        private void DrawRoutes(List<GeoRoute> geoRoutes)
        {
            sLogger.Trace("entering DrawRoutes");

            foreach (GeoRoute route in geoRoutes)
            {
                ILayer linestringlayer = CreateLineStringLayer(route.Identifier, route.Name, TYPE_ROUTE, route.RoutePoints);
                // Unselected routes are still added, but as hidden layers, so
                // GetLineStringLayerByIdentifier can find them later.
                linestringlayer.Enabled = route.Selected;

                MyMapControl.Map.Layers.Add(linestringlayer);
                // add to info layer
                MyMapControl.Map.InfoLayers.Add(linestringlayer);
            }
        }

        /// <summary>
        /// draws all tracks on map
        /// </summary>
        private void DrawTracks(List<GeoTrack> geoTrack)
        {
            sLogger.Trace("entering DrawTracks");

            foreach (GeoTrack track in geoTrack)
            {
                ILayer linestringlayer = CreateLineStringLayer(track.Identifier, track.Name, TYPE_TRACK, track.RoutePoints);
                // As with routes, an unselected track gets a hidden layer instead of no layer.
                linestringlayer.Enabled = track.Selected;

                MyMapControl.Map.Layers.Add(linestringlayer);
                // add to info layer
                MyMapControl.Map.InfoLayers.Add(linestringlayer);
            }
        }

        private ILayer GetLineStringLayerByIdentifier(string identifier)
        {
            // Matches only on LineStringTag.Routeidentifier and ignores whether the layer is a
            // route or a track; Single throws unless exactly one such layer exists.
            return MyMapControl.Map.Layers.Single(t => (t.Tag != null) && (t.Tag is LineStringTag) && ((LineStringTag)t.Tag).Routeidentifier.Equals(identifier));
        }

        /// <summary>
        /// creates point layer with symbols and return it
        /// </summary>
        /// <param name="category"></param>
        /// <param name="categoryidentifier"></param>
        /// <param name="geoWaypoints"></param>
        /// <returns></returns>
        protected ILayer CreatePointLayer(string category, string categoryidentifier, List<GeoWaypoint> geoWaypoints)
        {
            List<IFeature> features = new List<IFeature>();

            foreach (var waypoint in geoWaypoints)
            {
                // show only selected ones
                if (waypoint.Selected)
                {
                    var feature = new Feature();
                    // Longitude first; converts the degrees into the map's spherical mercator
                    // units.
                    var point = SphericalMercator.FromLonLat(waypoint.Longitude, waypoint.Latitude);

                    feature.Geometry = point;
                    feature["name"] = waypoint.Name;
                    feature["identifier"] = waypoint.Identifier;

                    // Draws the waypoint name to the lower left of the symbol, offset by 10 and
                    // 10, and shows it only at resolutions up to 5, which means when zoomed in.
                    feature.Styles.Add(new Mapsui.Styles.LabelStyle
                    {
                        Text = waypoint.Name,
                        MaxVisible = 5,
                        HorizontalAlignment = LabelStyle.HorizontalAlignmentEnum.Left,
                        VerticalAlignment = LabelStyle.VerticalAlignmentEnum.Bottom,
                        Offset = new Offset(10, 10),
                    });
                    features.Add(feature);
                }
            }

            var provider = new MemoryProvider(features);

            // The CategoryTag is how the handlers find this layer again. The layer Style draws the
            // colored symbol for every feature, and the per-feature label is added on top of it.
            var layer = new MemoryLayer
            {
                Tag = new CategoryTag
                {
                    Categoryidentifier = categoryidentifier
                },
                DataSource = provider,
                Name = category,
                Style = GetStyleForPoint(category)
            };

            return layer;
        }

        protected Mapsui.Styles.IStyle GetStyleForPoint(string category)
        {
            // Placeholder only; both the lookup and the catch branch replace it.
            Mapsui.Styles.Color color = new Mapsui.Styles.Color(0, 0, 0, 255);

            try
            {
                sLogger.Trace("looking for color for waypoint category " + category);

                // try to get color for category
                color = WaypointColors[category];
            }
            catch (KeyNotFoundException)
            {
                // not found, so create random color
                Random random = new Random();
                // Next(256) gives 0 to 255 for each channel, with alpha fixed at 255 (opaque). The
                // color is stored, so a category such as "Parking" keeps its first random color on
                // every redraw.
                color = new Mapsui.Styles.Color(random.Next(256), random.Next(256), random.Next(256), 255);
                // add color for category
                WaypointColors.Add(category, color);
            }

            // One shared style for the layer: a filled symbol scaled to 0.4 of its default size.
            var style = new SymbolStyle
            {
                SymbolScale = 0.4,
                Fill = new Mapsui.Styles.Brush { Color = color },
            };

            return style;
        }


        /// <summary>
        /// creates linestring layer with points and return it
        /// </summary>
        /// <returns></returns>
        protected ILayer CreateLineStringLayer(string routeidentifier, string name, int routetype, List<GeoWaypoint> geoWaypoints)
        {
            // Only selected waypoints become vertices, so the drawn line skips unselected points
            // while every point still gets a marker.
            var lineString = new LineString();
            List<IFeature> features = new List<IFeature>();

            // Taken from the cache when the identifier is known, so a redrawn line keeps its
            // color.
            var color = GetNextColor(routeidentifier);

            // Selected points are filled and unselected points are drawn as hollow outlines of
            // width 2. Both kinds are hidden above resolution 6, which removes the markers when
            // zoomed out.
            IStyle layerStyleSelectedPoint = new SymbolStyle()
            {
                SymbolScale = 0.35,
                MaxVisible = 6,
                Fill = new Mapsui.Styles.Brush(Mapsui.Styles.Color.FromString(color)),
            };

            // layer style for unselected points
            IStyle layerStyleUnselectedPoint = new SymbolStyle()
            {
                SymbolScale = 0.35,
                MaxVisible = 6,
                Outline = new Pen
                {
                    Color = Mapsui.Styles.Color.FromString(color),
                    Width = 2,
                }
            };

            // Counts points so that every 30th one carries the line name: with 75 points, points
            // 30 and 60 are labelled, and a line with fewer than 30 points gets no label.
            int counter = 0;

            foreach (var waypoint in geoWaypoints)
            {
                // increment counter
                counter++;

                var point = SphericalMercator.FromLonLat(waypoint.Longitude, waypoint.Latitude);

                var feature = new Feature();

                feature.Geometry = point;
                // These fields are what Map_Info and SplitTrackOrRoute read to find the clicked
                // point and its line.
                feature["identifier"] = waypoint.Identifier;
                feature["routeidentifier"] = routeidentifier;
                feature["routetype"] = routetype;

                // set layer style
                if (waypoint.Selected)
                {
                    // Vertices are added in waypoint order, which gives the line its drawing
                    // order.
                    lineString.Vertices.Add(point);
                    feature.Styles.Add(layerStyleSelectedPoint);
                }
                else
                {
                    feature.Styles.Add(layerStyleUnselectedPoint);
                }

                if (counter == 30)
                {
                    // set style for name
                    feature.Styles.Add(new Mapsui.Styles.LabelStyle
                    {
                        Text = name,
                        MaxVisible = 8
                    });
                    counter = 0;
                }

                features.Add(feature);
            }

            // line style for lines
            var layerStyleSelectedLine = new VectorStyle
            {
                Fill = null,
                Outline = null,
                Line = { Color = Mapsui.Styles.Color.FromString(color), Width = 4 }
            };

            // feature for line
            var lineStringFeature = new Feature { Geometry = lineString };
            lineStringFeature.Styles.Add(layerStyleSelectedLine);

            // insert feature at position 0 to draw it first before other points
            features.Insert(0, lineStringFeature);

            var provider = new MemoryProvider(features);

            // The LineStringTag lets Model_RouteChanged and Model_PropertyChanged find and remove
            // this layer. Style is null, so the features are drawn only with the styles attached
            // to each one.
            var layer = new MemoryLayer
            {
                Tag = new LineStringTag
                {
                    Routeidentifier = routeidentifier,
                    Routetype = routetype,
                },
                DataSource = provider,
                Name = name,
                Style = null
            };

            return layer;
        }

        /// <summary>
        /// gets next color for LineString
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        protected string GetNextColor(string identifier)
        {
            // Both branches below assign this value, so it is never returned empty.
            string color = "";

            try
            {
                // try to get color for linestring
                color = LineStringColor[identifier];
            }
            catch (KeyNotFoundException)
            {
                // use next color
                color = COLORS[colorCounter];
                colorCounter++;
                // overflow
                if (colorCounter >= COLORS.Length)
                {
                    colorCounter = 0;
                }
                // add color linestring identifier
                LineStringColor.Add(identifier, color);
            }

            return color;
        }
    }

}
