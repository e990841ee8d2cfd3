/*
 * Lists the waypoints, tracks and routes held by the AllModels set as DataContext, and acts on
 * them from grid buttons and double-clicks. Each time the control becomes visible, it loads POI
 * search tags if none are loaded yet and refreshes the tab header counts. Route and track handlers
 * copy fields into new GeoTrack or GeoRoute objects, or sweep and unsweep route points while
 * keeping the view model route and the GeoDoc route in step. The route search runs as two clicks
 * in order: btnSearchAtRoute_Click stores the route's points in SelectedHash6Waypoints, then
 * btnTagSelect_Click geohashes them, queries the POI server and raises LoadedPoisEvent.
 * Double-clicks raise ShowMapEvent with a coordinate to center on.
 */
using GeoTransformerWPFApp.AppData;
using GeoTransformerWPFApp.Models;
using GeoTransformerWPFApp.Resources;
using GeoTransformerWPFApp.Views;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Obvaria.GeoLibrary.GeoObjects;
using Obvaria.GeoLibrary.Math;
using Obvaria.GeoLibrary.Utils;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GeoTransformerWPFApp.Views
{

	/// <summary>
	/// Interaction logic for ListOverviewControl.xaml
	/// </summary>
	public partial class ListOverviewControl : UserControl
	{
		private static readonly Logger sLogger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Geohash length passed to GetEncodedGeohashList when route points are encoded for the
		/// server search.
		/// </summary>
		private readonly int HASH_6 = 6;

		/// <summary>
		/// Shared between the two search clicks: btnSearchAtRoute_Click sets it to the chosen
		/// route's points, and btnTagSelect_Click encodes it. It stays empty until a route's search
		/// button has been clicked.
		/// </summary>
		private List<GeoWaypoint> SelectedHash6Waypoints = new List<GeoWaypoint>();
		private List<SearchTag> Searchtaglist = new List<SearchTag>();

		/// <summary>
		/// constructor
		/// </summary>
		public ListOverviewControl()
		{
			InitializeComponent();
			// Refreshing on every visibility change, rather than once at load, keeps the header
			// counts current after data changes made while the control was hidden.
			this.IsVisibleChanged += ListOverviewControl_IsVisibleChanged;
		}

		private void ListOverviewControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// IsVisibleChanged also fires when the control is hidden, so work is done only when it
			// becomes visible.
			if (this.IsVisible)
			{
				LoadSearchTags();
				UpdateTabHeader();
			}
		}

		/// <summary>
		/// clikable poi tags for search at route
		/// </summary>
		public List<SearchTag> Searchtags
		{
			get { return Searchtaglist; }
		}

		/// <summary>
		/// load searchtags
		/// </summary>
		private async void LoadSearchTags()
		{
			// Tags are requested only when the model has none, so showing the control again does
			// not reload them.
			PoiModel model = (DataContext as AllModels).Poimodel;
			if (model.SearchTags.Count == 0)
			{
				await model.LoadSearchTags();
			}
		}

		/// <summary>
		/// update headers
		/// </summary>
		private void UpdateTabHeader()
		{
			
			var geoDocument = (DataContext as AllModels).Geomodel.GeoDoc;
			// Waypoints are grouped by category, so the header total is summed over all
			// categories. For example, categories of 3 and 5 waypoints give "(8)".
			int i = 0;
			foreach(var wayptcat in geoDocument.WaypointCategorieList)
            {
				i+= wayptcat.WaypointList.Count;
			}
			waypointHeader.Header = Text.waypoints + " (" + i + ")";
			tracksHeader.Header = Text.tracks + " (" + geoDocument.TrackList.Count + ")";
			routesHeader.Header = Text.routes + " (" + geoDocument.RouteList.Count + ")";
		}

		/// <summary>
		/// convert route into track
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void convertRouteToTrack_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// With no route selected, CurrentItem is null. The property reads below then
				// throw, and the catch shows the error.
				GeoRouteModel selectedrm = routes.CurrentItem as GeoRouteModel;
				// The route's fields are copied into a new track and the route is left in place,
				// so the conversion adds a track rather than moving the item.
				GeoTrack geotrk = new GeoTrack()
				{
					Selected = selectedrm.Selected,
					RoutePoints = selectedrm.RoutePoints,
					Name = selectedrm.Name,
					Description = selectedrm.Description,
					Date = selectedrm.Date
				};
				(DataContext as AllModels).Geomodel.AddNewTrack(geotrk);
				await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.info, Text.converted_route_to_track);
				// The header is refreshed after the dialog is dismissed, so the track count
				// includes the new track.
				UpdateTabHeader();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// convert track into route
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void convertTrackToRoute_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				GeoTrackModel selectedtrk = tracks.CurrentItem as GeoTrackModel;
				GeoRoute georoute = new GeoRoute()
				{
					Selected = selectedtrk.Selected,
					RoutePoints = selectedtrk.RoutePoints,
					Name = selectedtrk.Name,
					Description = selectedtrk.Description,
					Date = selectedtrk.Date
				};
				(DataContext as AllModels).Geomodel.AddNewRoute(georoute);
				await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.info, Text.converted_track_into_route);
				UpdateTabHeader();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// sweep route reduce waypionts (just for display)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void sweepRoutePoints_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				GeoRouteModel selectedrm = routes.CurrentItem as GeoRouteModel;
				GeoViewModel geoviewmodel = (DataContext as AllModels).Geomodel;

				// The route is looked up again in the view model by Identifier. First throws when
				// there is no match, and that exception is reported by the catch.
				GeoRouteModel rm = geoviewmodel.Routes.First(i => i.Identifier == selectedrm.Identifier);
				RouteSweeper.SweepWaypointsReturn result = RouteSweeper.SweepWaypoints(rm.RoutePoints, false);
				rm.RoutePoints = result.SweepWaypoints;
				GeoDocument document = geoviewmodel.GeoDoc;
				// The document keeps its own route object, so its point list is cleared and
				// refilled with the swept points to match the view model route.
				document.RouteList.First(i => i.Identifier == selectedrm.Identifier).RoutePoints.Clear();
				document.RouteList.First(i => i.Identifier == selectedrm.Identifier).RoutePoints.AddRange(rm.RoutePoints);
				// Selection state is refreshed after the point list has been replaced.
				rm.UpdateWaypointsSelected();
				
				// Counter from the sweep result is filled into the localized result message.
				string msg = String.Format(Text.sweep_route_result, result.Counter.ToString());
				
				await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.info, msg);
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex);
				
			}
		}

		/// <summary>
		/// unsweep route reduce waypionts (just for display)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void unSweepRoutePoints_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				GeoRouteModel selectedrm = routes.CurrentItem as GeoRouteModel;
				GeoViewModel geoviewmodel = (DataContext as AllModels).Geomodel;

				GeoRouteModel rm = geoviewmodel.Routes.First(i => i.Identifier == selectedrm.Identifier);
				// Every point of the route is marked selected again, undoing what a sweep left
				// unselected for display.
				foreach (GeoWaypoint waypoint in rm.RoutePoints)
				{
					waypoint.Selected = true;
				}
				
				// A separate list is built before the document list is cleared, so the AddRange
				// source does not depend on the list being emptied.
				List<GeoWaypoint> routePoints = rm.RoutePoints.ToList();
				GeoDocument document = geoviewmodel.GeoDoc;
				document.RouteList.First(i => i.Identifier == selectedrm.Identifier).RoutePoints.Clear();
				document.RouteList.First(i => i.Identifier == selectedrm.Identifier).RoutePoints.AddRange(routePoints);
				rm.UpdateWaypointsSelected();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// click on tag at search at route
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void btnSearchAtRoute_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Each route row's button carries the route Identifier in its Tag, and that
				// Identifier is matched against the document routes.
				Button btn = sender as Button;
				if (btn != null)
				{
					// The popup is closed before PlacementTarget changes and then reopened, so it
					// appears at the button that was just clicked.
					Popup_SearchAtRouteTags.IsOpen = false;
					string tag = (string)btn.Tag;
					GeoRoute georoute = (DataContext as AllModels).Geomodel.GeoDoc.RouteList.First(t => t.Identifier.Equals(tag));
					SelectedHash6Waypoints = georoute.RoutePoints;

					Popup_SearchAtRouteTags.PlacementTarget = btn;
					Popup_SearchAtRouteTags.IsOpen = true;
				}
			}
			catch (Exception ex)
			{
				await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.error_occured, ex.Message);
			}
		}

		/// <summary>
		/// submit search at route
		/// call server api
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void btnTagSelect_Click(object sender, RoutedEventArgs e)
		{
			MetroWindow metroWindow = Application.Current.MainWindow as MetroWindow;
			// The progress dialog is opened before the try block so that the catch and the final
			// check after it can both close it.
			ProgressDialogController progressDialog = await DialogManager.ShowProgressAsync(metroWindow, Text.search_at_route, Text.please_wait);
			progressDialog.SetIndeterminate();
			try
			{
				Popup_SearchAtRouteTags.IsOpen = false;

				Button btn = sender as Button;
                if (btn != null)
                {
					string tag = (string)btn.Tag;
					// The points stored by the earlier route click are encoded into geohash
					// strings, and those are sent to the server with the chosen tag.
					List<string> hash6List = new GeoHash().GetEncodedGeohashList(SelectedHash6Waypoints, HASH_6);
					
					PoiConnection poiConnection = new PoiConnection();
					PoiResponseContent result = await poiConnection.SearchAtRoute(hash6List, tag);
					List<GeoWaypoint> geoWaypoints = new List<GeoWaypoint>();
					// Each returned POI becomes a GeoWaypoint carrying only position, name and
					// description.
					foreach (Poi poi in result.Poilist)
					{
						GeoWaypoint geowaypoint = new GeoWaypoint()
						{
							Latitude = poi.Latitude,
							Longitude = poi.Longitutde,
							Description = poi.Description,
							Name = poi.Name
						};
						geoWaypoints.Add(geowaypoint);
					}
					// The progress dialog is closed before any message dialog is shown. IsOpen is
					// checked because there are three places that may close it.
					if (progressDialog.IsOpen)
					{
						await progressDialog.CloseAsync();
					}
					// A non-empty server message is shown before the result dialog.
					if ((result.Message != null) && (!result.Message.Equals("")))
					{
						await DialogManager.ShowMessageAsync(metroWindow, Text.info_from_server, result.Message);
					}
					if (geoWaypoints.Count == 0)
					{
						await DialogManager.ShowMessageAsync(metroWindow, Text.info_from_server, Text.no_result_found);
					}
					else
					{
						// Shows the number of POIs returned next to the server's full count, for
						// example 20 returned out of 135 found.
						string message = String.Format(Text.found_results, geoWaypoints.Count.ToString(), result.Fullresultcount.ToString());
						await DialogManager.ShowMessageAsync(metroWindow, Text.info_from_server, message);
						// The results leave this control as a routed event, carrying the waypoints
						// and the tag as the POI category, for a listening element to handle.
						var routedEventArgs = new PoiLoadedRoutedEventArgs();
						routedEventArgs.RoutedEvent = PoiOverviewControl.LoadedPoisEvent;
						routedEventArgs.Source = this;
						routedEventArgs.GeoWaypoints = geoWaypoints;
						routedEventArgs.Poicategory = tag;
						RaiseEvent(routedEventArgs);
					}

				}
			}
			catch (Exception ex)
			{
				sLogger.Error("error searching pois at route " + ex.Message);
				if (progressDialog.IsOpen)
				{
					await progressDialog.CloseAsync();
				}
				await DialogManager.ShowMessageAsync(metroWindow, Text.error_occured, ex.Message);
			}
			
			// This covers the path where sender is not a Button: the try block then closes
			// nothing, and without this check the dialog would stay open.
			if (progressDialog.IsOpen)
			{
				await progressDialog.CloseAsync();
			}
		}

		/// <summary>
		/// select all checkbos routes is checked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAllRoutes_Checked(object sender, RoutedEventArgs e)
		{
			SetRoutesChecked(true);
		}

		/// <summary>
		/// select all checkbos routes is unchecked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAllRoutes_Unchecked(object sender, RoutedEventArgs e)
		{
			SetRoutesChecked(false);
		}

		/// <summary>
		/// set all checkboxes
		/// </summary>
		/// <param name="ischecked"></param>
		private void SetRoutesChecked(bool ischecked)
		{
			try
			{
				GeoViewModel viewmodel = (DataContext as AllModels).Geomodel;
				// A null DataContext throws on the cast above. That exception is only logged, so
				// the checkbox has no effect.
				if (viewmodel != null)
				{
					foreach (var route in viewmodel.Routes)
					{
						route.Active = ischecked;
					}
				}
			}
			catch (Exception ex)
			{
				sLogger.Error(ex.Message);
			}
		}

		/// <summary>
		/// select all checkbos waypoints is checked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAllWaypoints_Checked(object sender, RoutedEventArgs e)
		{
			SetWaypointsChecked(true);
		}

		/// <summary>
		/// select all checkbos waypoints is unchecked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAllWaypoints_Unchecked(object sender, RoutedEventArgs e)
		{
			SetWaypointsChecked(false);
		}

		/// <summary>
		/// set all checkboxes waypoints
		/// </summary>
		/// <param name="ischecked"></param>
		private void SetWaypointsChecked(bool ischecked)
		{
			try
			{
				GeoViewModel viewmodel = (DataContext as AllModels).Geomodel;
				if (viewmodel != null)
				{
					foreach (var waypoint in viewmodel.Waypoints)
					{
						waypoint.Active = ischecked;
					}
				}
			}
			catch (Exception ex)
			{
				sLogger.Error(ex.Message);
			}
		}

		/// <summary>
		/// center map at point
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Waypoints_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DataGrid dg = sender as DataGrid;
			// A double-click on a checkbox column is ignored, so toggling a checkbox does not also
			// move the map.
			if (dg.CurrentColumn is DataGridCheckBoxColumn)
			{
				return;
			}
			GeoWaypointModel selectedWaypoint = dg.SelectedItem as GeoWaypointModel;
			if (selectedWaypoint == null)
			{
				return;
			}
			// The map is centered on the waypoint's own coordinates through the ShowMapEvent
			// routed event.
			var routedEventArgs = new SetCoordinatesEventArgs(selectedWaypoint.Latitude, selectedWaypoint.Longitude);
			routedEventArgs.RoutedEvent = HomeControl.ShowMapEvent;
			routedEventArgs.Source = this;
			RaiseEvent(routedEventArgs);
		}

		/// <summary>
		/// center map at point
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Routes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DataGrid dg = sender as DataGrid;
			if (dg.CurrentColumn is DataGridCheckBoxColumn)
			{
				return;
			}
			GeoRouteModel selectedroute = dg.SelectedItem as GeoRouteModel;
			// A route without points has nothing to center on. Otherwise its first point is used
			// as the map center.
			if (selectedroute == null || selectedroute.RoutePoints == null || selectedroute.RoutePoints.Count == 0)
			{
				return;
			}
			var routedEventArgs = new SetCoordinatesEventArgs(selectedroute.RoutePoints[0].Latitude, selectedroute.RoutePoints[0].Longitude);
			routedEventArgs.RoutedEvent = HomeControl.ShowMapEvent;
			routedEventArgs.Source = this;
			RaiseEvent(routedEventArgs);
		}

		/// <summary>
		/// center map at point
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Tracks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			DataGrid dg = sender as DataGrid;
			if (dg.CurrentColumn is DataGridCheckBoxColumn)
			{
				return;
			}
			GeoTrackModel selectedtrack = dg.SelectedItem as GeoTrackModel;
			// Works the same way as for routes: a track without points is skipped, otherwise the
			// map is centered on its first point.
			if (selectedtrack == null || selectedtrack.RoutePoints == null || selectedtrack.RoutePoints.Count == 0)
			{
				return;
			}
			var routedEventArgs = new SetCoordinatesEventArgs(selectedtrack.RoutePoints[0].Latitude, selectedtrack.RoutePoints[0].Longitude);
			routedEventArgs.RoutedEvent = HomeControl.ShowMapEvent;
			routedEventArgs.Source = this;
			RaiseEvent(routedEventArgs);
		}

		/// <summary>
		/// show error message
		/// </summary>
		/// <param name="ex"></param>
		private async void ShowErrorMessage(Exception ex)
		{
			// The error is logged before the dialog is shown. Being async void, callers return
			// without waiting for the dialog to close.
			sLogger.Error(ex.Message);
			await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, Text.error_occured, ex.Message);
		}
	}
}
