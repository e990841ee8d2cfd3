/*
 * Hosts a hamburger menu whose content is swapped between the home, map and export items, and
 * reacts to routed events that bubble up from child controls. The constructor sets up file logging
 * first, then builds the XAML, shows the home item, registers window-level handlers and finally
 * starts the update check. Each handler changes `HamburgerMenuControl.Content`. Two of them also
 * hand data to the map: coordinates to centre on, or loaded waypoints that are merged into the
 * shared `GeoViewModel` document.
 */
using AutoUpdaterDotNET;
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Models;
using GeoTransformerWPFApp.Views;
using MahApps.Metro.Controls;
using Obvaria.GeoLibrary.GeoObjects;
using NLog;
using NLog.Targets;
using System.Windows;
using System.Windows.Controls;

namespace GeoTransformerWPFApp
{
    public partial class MainWindow : MetroWindow
    {
        private static readonly NLog.Logger sLogger = LogManager.GetCurrentClassLogger();

        public MainWindow()
        {
            // Logging is configured before anything else so that the startup messages and
            // everything logged later in construction reach the file target.
            InitLogging();
            InitializeComponent();
            HamburgerMenuControl.Content = homeMenuItem;
            // Handlers are attached to the window itself, so these bubbling events are caught
            // whichever descendant control raises them.
            AddHandler(HomeControl.ShowMapEvent, new RoutedEventHandler(HomeControl_ShowMap));
            AddHandler(HomeControl.ShowExportEvent, new RoutedEventHandler(HomeControl_ShowExport));
            AddHandler(ExportControl.ShowHomeEvent, new RoutedEventHandler(ExportControl_ShowHome));
            AddHandler(PoiOverviewControl.LoadedPoisEvent, new RoutedEventHandler(PoiOverviewControl_LoadedPois));
            InitUpdater();
        }

        private void InitLogging()
        {
            var config = new NLog.Config.LoggingConfiguration();
            FileTarget logfile = new FileTarget("logfile")
            {
                FileName = LocalAppData.GetFullPathForFile("logfile.txt")
            };
            // The log file is archived once it grows past 1,000,000 bytes.
            logfile.ArchiveAboveSize = 1000000;
            // Messages from Info up to Fatal, from every logger ("*"), go to the file; Trace and
            // Debug are dropped.
            config.AddRule(LogLevel.Info, LogLevel.Fatal, logfile, "*");
            // Assigning the configuration replaces whatever NLog configuration was active before.
            LogManager.Configuration = config;

            sLogger.Info(" ################ Starting ################");
            sLogger.Info(" you are running version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            sLogger.Info("RELEASE MODE");
        }

        private void InitUpdater()
        {
            // Update state is kept in a JSON file under local app data, and users cannot skip an
            // offered version.
            AutoUpdater.PersistenceProvider = new JsonFilePersistenceProvider(LocalAppData.GetFullPathForFile("update.json"));
            AutoUpdater.ShowSkipButton = false;
            AutoUpdater.Start(ServerAddress.Of("https://www.geo-vendor.example/update/geotransformer_update.xml"));
        }

        private void HomeControl_ShowExport(object sender, RoutedEventArgs e)
        {
            HamburgerMenuControl.Content = exportMenuItem;
        }

        private void HomeControl_ShowMap(object sender, RoutedEventArgs e)
        {
            // Only `SetCoordinatesEventArgs` carries a position; plain `RoutedEventArgs`, as
            // `HomeControl` raises, switch to the map without recentring it.
            if (e is SetCoordinatesEventArgs arg)
            {
                mapControl.SetCenterCoordinates(arg.Latitude, arg.Longitude);
            }
            HamburgerMenuControl.Content = mapMenuItem;
        }

        private void ExportControl_ShowHome(object sender, RoutedEventArgs e)
        {
            HamburgerMenuControl.Content = homeMenuItem;
        }

        private void PoiOverviewControl_LoadedPois(object sender, RoutedEventArgs e)
        {
            // The direct cast requires this event to carry `PoiLoadedRoutedEventArgs`; any other
            // args type throws `InvalidCastException` here.
            var args = (PoiLoadedRoutedEventArgs)e;
            var model = (GeoViewModel)mapControl.DataContext;
            var geoDoc = model.GeoDoc;
            geoDoc.AddWaypointsToCategory(args.GeoWaypoints, args.Poicategory);
            // The same document is assigned back after adding the waypoints, so whatever the
            // `GeoDoc` setter does on assignment runs with the updated content.
            model.GeoDoc = geoDoc;
            HamburgerMenuControl.Content = mapMenuItem;
        }

        private void HamburgerMenuControl_OnItemClick(object sender, MahApps.Metro.Controls.ItemClickEventArgs e)
        {
            HamburgerMenuControl.Content = e.ClickedItem;
            // The pane is closed after a selection so the chosen content is not covered.
            HamburgerMenuControl.IsPaneOpen = false;
        }
    }

    /// <summary>
    /// Routed event args carrying a latitude/longitude pair, which `HomeControl_ShowMap` uses to
    /// centre the map; the constructor does not set `RoutedEvent`, so the raiser must.
    /// </summary>
    public class SetCoordinatesEventArgs : RoutedEventArgs
    {
        private readonly double lat;
        private readonly double lon;

        public double Longitude
        {
            get { return lon; }
        }

        public double Latitude
        {
            get { return lat; }
        }

        public SetCoordinatesEventArgs(double latitude, double longitude)
        {
            this.lat = latitude;
            this.lon = longitude;
        }
    }
}
