/*
 * Lists the POI groups held by the PoiModel in the AllModels DataContext and loads one POI set on
 * request. The groups are fetched whenever the control becomes visible while the list is still
 * empty, so a failed or empty load is tried again the next time it is shown. A button's Tag names
 * a set, whose POIs become GeoWaypoints in a PoiLoadedRoutedEventArgs; this is raised as the
 * bubbling LoadedPoisEvent, with the set's name as the category. Errors in either step appear in a
 * dialog over the main window.
 */
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Models;
using GeoTransformerWPFApp.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Obvaria.GeoLibrary.GeoObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GeoTransformerWPFApp.Views
{
    /// <summary>
    /// Browses the POI service's groups and loads one POI set, which MainWindow adds to the
    /// document through LoadedPoisEvent.
    /// </summary>
    public partial class PoiOverviewControl : UserControl
    {
        public static readonly RoutedEvent LoadedPoisEvent = EventManager.RegisterRoutedEvent("LoadedPois", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PoiOverviewControl));

        public PoiOverviewControl()
        {
            InitializeComponent();
            // IsVisibleChanged also fires when the control is hidden, which is why the handler
            // tests IsVisible.
            this.IsVisibleChanged += PoiOverviewControl_IsVisibleChanged;
        }

        private async void PoiOverviewControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PoiModel model = (DataContext as AllModels).Poimodel;
            if (this.IsVisible && model.PoiGroups.Count == 0)
            {
                try
                {
                    await model.LoadPoiOverview();
                }
                catch (Exception ex)
                {
                    await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.error_occured, ex.Message);
                }
            }
        }

        private async void btnLoadPois_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow metroWindow = Application.Current.MainWindow as MetroWindow;
            string poiname = (string)(sender as Button).Tag;
            ProgressDialogController progressDialog = await DialogManager.ShowProgressAsync(metroWindow, poiname, Text.please_wait);
            progressDialog.SetIndeterminate();
            try
            {
                PoiResponseContent result = await new PoiConnection().GetPois(poiname);
                await progressDialog.CloseAsync();
                // An empty list shows a message and raises no event, so nothing is added to the
                // document.
                if (result.Poilist.Count == 0)
                {
                    await DialogManager.ShowMessageAsync(metroWindow, Text.info_from_server, Text.no_result_found);
                    return;
                }
                var routedEventArgs = new PoiLoadedRoutedEventArgs();
                routedEventArgs.RoutedEvent = LoadedPoisEvent;
                routedEventArgs.Source = this;
                // Longitutde is spelled as in the service's answer; the stub server reads the same
                // key when it matches positions.
                routedEventArgs.GeoWaypoints = result.Poilist.Select(poi => new GeoWaypoint() { Latitude = poi.Latitude, Longitude = poi.Longitutde, Description = poi.Description, Name = poi.Name }).ToList();
                routedEventArgs.Poicategory = poiname;
                RaiseEvent(routedEventArgs);
            }
            catch (Exception ex)
            {
                // If the failure comes after the progress dialog was already closed, it is not
                // closed a second time.
                if (progressDialog.IsOpen)
                {
                    await progressDialog.CloseAsync();
                }
                await DialogManager.ShowMessageAsync(metroWindow, Text.error_occured, ex.Message);
            }
        }
    }

    /// <summary>
    /// POIs to add to the document, in the category Poicategory.
    /// </summary>
    public class PoiLoadedRoutedEventArgs : RoutedEventArgs
    {
        public List<GeoWaypoint> GeoWaypoints { get; set; }
        public string Poicategory { get; set; }
    }
}
