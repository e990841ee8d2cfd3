/*
 * Mirrors a GeoDocument's routes, tracks and categorised waypoints as bindable model objects, and
 * writes edits to their selection and name back into the document. Assigning GeoDoc rebuilds all
 * three collections and hooks each model's change event to a handler here. That handler finds the
 * matching document object by identifier, copies Selected and Name across, and re-raises the
 * change as RouteChanged or GeoWaypointChanged. AddNewRoute and AddNewTrack extend the document
 * and the collections together. Formatdescriptions offers only the export formats that can hold
 * what the document contains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Obvaria.GeoLibrary;
using Obvaria.GeoLibrary.GeoObjects;

namespace GeoTransformerWPFApp.Models
{
    class GeoViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Routetype codes sent in GeoRouteChangedEventArgs: 1 when the changed model matched a
        /// document route, 2 when it matched a track.
        /// </summary>
        private readonly int TYPE_ROUTE = 1;
        private readonly int TYPE_TRACK = 2;
        /// <summary>
        /// Starts as an empty document, so the collections and Formatdescriptions can be read
        /// before any document is assigned; GeoDoc replaces it.
        /// </summary>
        private GeoDocument geoDocument = new GeoDocument();
        /// <summary>
        /// Backing lists handed out by Routes, Tracks and Waypoints; GeoDoc clears and refills
        /// these same instances rather than replacing them, so views already bound to them see the
        /// new content.
        /// </summary>
        private ObservableCollection<GeoRouteModel> GeoRoutes = new ObservableCollection<GeoRouteModel>();
        private ObservableCollection<GeoTrackModel> GeoTracks = new ObservableCollection<GeoTrackModel>();
        private ObservableCollection<GeoWaypointModel> GeoWaypoints = new ObservableCollection<GeoWaypointModel>();
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised after a route or track edit has been written back to the document; the args carry
        /// its identifier and type code.
        /// </summary>
        public event EventHandler<GeoRouteChangedEventArgs> RouteChanged;
        public event EventHandler<GeoWaypointChangedEventArgs> GeoWaypointChanged;

        public GeoDocument GeoDoc
        {
            get
            {
                return this.geoDocument;
            }
            set
            {
                this.geoDocument = value;
                this.GeoRoutes.Clear();
               
                foreach (GeoRoute geoRoute in geoDocument.RouteList)
                {

                    GeoRouteModel rm = new GeoRouteModel();
                    rm.Date = geoRoute.Date;
                    rm.Description = geoRoute.Description;
                    rm.Extensions = geoRoute.Extensions;
                    rm.Identifier = geoRoute.Identifier;
                    rm.Name = geoRoute.Name;
                    rm.RoutePoints = geoRoute.RoutePoints;
                    rm.Selected = geoRoute.Selected;
                    rm.Active = geoRoute.Selected;
                    rm.Gridname = geoRoute.Name;
                    // Subscribing only after the copy means the Active and Gridname setters above
                    // found no handler, so building the model raises no write-back to the
                    // document.
                    rm.GeoRouteChanged += GeoRouteModel_GeoRouteChanged;
                    this.GeoRoutes.Add(rm);
                }
                OnPropertyChanged("Routes");

                this.GeoTracks.Clear();
                // Tracks use GeoTrackModel, a GeoRouteModel subtype, so they share
                // GeoRouteModel_GeoRouteChanged; that handler tells them apart by searching
                // RouteList before TrackList.
                foreach (GeoTrack geoTrack in geoDocument.TrackList)
                {

                    GeoTrackModel rm = new GeoTrackModel();
                    rm.Date = geoTrack.Date;
                    rm.Description = geoTrack.Description;
                    rm.Extensions = geoTrack.Extensions;
                    rm.Identifier = geoTrack.Identifier;
                    rm.Name = geoTrack.Name;
                    rm.RoutePoints = geoTrack.RoutePoints;
                    rm.Selected = geoTrack.Selected;
                    rm.Active = geoTrack.Selected;
                    rm.Gridname = geoTrack.Name;
                    rm.GeoRouteChanged += GeoRouteModel_GeoRouteChanged;
                    this.GeoTracks.Add(rm);
                }
                OnPropertyChanged("Tracks");

                this.GeoWaypoints.Clear();
                
                // Waypoints from all categories go into one flat list; each model keeps its
                // category's Identifier because the change handler first picks the category by it
                // and then the waypoint inside it.
                foreach (var category in geoDocument.WaypointCategorieList)
                {
                    foreach (var geopoint in category.WaypointList)
                    {
                        GeoWaypointModel geoWaypointModel = new GeoWaypointModel
                        {
                            Category = category.Category,
                            Categoryidentifier = category.Identifier,
                            Active = geopoint.Selected,
                            Selected = geopoint.Selected,
                            Altitude = geopoint.Altitude,
                            Date = geopoint.Date,
                            Description = geopoint.Description,
                            Extensions = geopoint.Extensions,
                            Identifier = geopoint.Identifier,
                            Latitude = geopoint.Latitude,
                            Longitude = geopoint.Longitude,
                            Name = geopoint.Name,
                            Gridname = geopoint.Name
                        };
                        // As with routes, the handler is attached after the initializer has run,
                        // so setting Active and Gridname there triggers no write-back.
                        geoWaypointModel.GeoWaypointChanged += GeoWaypointModel_GeoWaypointChanged;
                        this.GeoWaypoints.Add(geoWaypointModel);
                    }
                }
                OnPropertyChanged("GeoWaypoints");
                // The export formats depend on what the new document contains, so bindings are
                // told to re-read the computed list.
                OnPropertyChanged("Formatdescriptions");
            }
        }

        private void GeoWaypointModel_GeoWaypointChanged(object sender, EventArgs e)
        {
            // Single throws if the category or the waypoint is missing or occurs more than once,
            // and the exception leaves this handler before anything is written or raised.
            var waypointModel = (GeoWaypointModel)sender;
            var search = GeoDoc.WaypointCategorieList.Single(t => t.Identifier.Equals(waypointModel.Categoryidentifier)).WaypointList.Single(t => t.Identifier.Equals(waypointModel.Identifier));
            search.Selected = waypointModel.Selected;
            // Gridname reads the model's inherited Name, so a name edited in the grid goes
            // straight into the document waypoint.
            search.Name = waypointModel.Gridname;

            GeoWaypointChangedEventArgs geoWaypointChangedEventArgs = new GeoWaypointChangedEventArgs() { Categoryidentifier = waypointModel.Categoryidentifier, Identifier = waypointModel.Identifier };
            this.GeoWaypointChanged(this, geoWaypointChangedEventArgs);
        }

        /// <summary>
        /// Writes a route or track model's Selected and Name back to the document object with the
        /// same Identifier, then raises RouteChanged with the type code.
        /// </summary>
        private void GeoRouteModel_GeoRouteChanged(object sender, EventArgs e)
        {
            var routemodel = (GeoRouteModel)sender;
            int routetype = 0;
            // Single throws InvalidOperationException when no route, or more than one, has this
            // identifier, and that case falls through to the track list. For example, a track
            // model whose identifier is absent from RouteList ends with Routetype 2. If the track
            // search fails as well, its exception leaves the handler and RouteChanged is not
            // raised.
            try
            {
                var search = GeoDoc.RouteList.Single(t => t.Identifier.Equals(routemodel.Identifier));
                search.Selected = routemodel.Selected;
                search.Name = routemodel.Name;
                routetype = TYPE_ROUTE;
            }
            catch (InvalidOperationException)
            {
                var search = GeoDoc.TrackList.Single(t => t.Identifier.Equals(routemodel.Identifier));
                search.Selected = routemodel.Selected;
                search.Name = routemodel.Name;
                routetype = TYPE_TRACK;
            }

            // routetype is never 0 at this point, since each branch either sets it or throws.
            GeoRouteChangedEventArgs args = new GeoRouteChangedEventArgs() { Identifier = routemodel.Identifier, Routetype = routetype };
            this.RouteChanged(this, args);
        }

        /// <summary>
        /// Replacing the whole collection raises a notice, unlike GeoDoc, which refills the current
        /// one; items in a collection assigned here get no change handler from this class.
        /// </summary>
        public ObservableCollection<GeoRouteModel> Routes
        {
            get
            {
                return GeoRoutes;
            }
            set
            {
                GeoRoutes = value;
                OnPropertyChanged("Routes");
            }
        }

        public ObservableCollection<GeoTrackModel> Tracks
        {
            get
            {
                return GeoTracks;
            }
            set
            {
                GeoTracks = value;
                OnPropertyChanged("Tracks");
            }
        }

        /// <summary>
        /// Adds the track to the document and then a hooked-up model for it, so the document and
        /// Tracks stay in step and later edits to the model are written back.
        /// </summary>
        public void AddNewTrack(GeoTrack geoTrack)
        {
            geoDocument.TrackList.Add(geoTrack);
            GeoTrackModel rm = new GeoTrackModel();
            rm.Date = geoTrack.Date;
            rm.Description = geoTrack.Description;
            rm.Extensions = geoTrack.Extensions;
            rm.Identifier = geoTrack.Identifier;
            rm.Name = geoTrack.Name;
            rm.RoutePoints = geoTrack.RoutePoints;
            rm.Selected = geoTrack.Selected;
            rm.Active = geoTrack.Selected;
            rm.Gridname = geoTrack.Name;
            rm.GeoRouteChanged += GeoRouteModel_GeoRouteChanged;
            this.GeoTracks.Add(rm);
            OnPropertyChanged("Tracks");
        }

        /// <summary>
        /// Route counterpart of AddNewTrack: the document's RouteList and Routes both gain the
        /// item, and the new model's edits are written back through
        /// GeoRouteModel_GeoRouteChanged.
        /// </summary>
        public void AddNewRoute(GeoRoute geoRoute)
        {
            geoDocument.RouteList.Add(geoRoute);
            GeoRouteModel rm = new GeoRouteModel();
            rm.Date = geoRoute.Date;
            rm.Description = geoRoute.Description;
            rm.Extensions = geoRoute.Extensions;
            rm.Identifier = geoRoute.Identifier;
            rm.Name = geoRoute.Name;
            rm.RoutePoints = geoRoute.RoutePoints;
            rm.Selected = geoRoute.Selected;
            rm.Active = geoRoute.Selected;
            rm.Gridname = geoRoute.Name;
            rm.GeoRouteChanged += GeoRouteModel_GeoRouteChanged;
            this.GeoRoutes.Add(rm);
            OnPropertyChanged("Routes");
        }

        public ObservableCollection<GeoWaypointModel> Waypoints
        {
            get
            {
                return GeoWaypoints;
            }
            set
            {
                GeoWaypoints = value;
                OnPropertyChanged("Waypoints");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Built afresh on each read from ExporterFactory's list and filtered by what the document
        /// holds. Waypoints alone need Supportpois, routes alone need Supportroutes, and both need
        /// both flags. A document with neither yields an empty collection. For example,
        /// ContainsRoutes true and ContainsWaypoints false keeps only the formats with
        /// Supportroutes.
        /// </summary>
        public ObservableCollection<FormatDescription> Formatdescriptions
        {
            get
            {
                bool routes = geoDocument.ContainsRoutes;
                bool pois = geoDocument.ContainsWaypoints;

                var exporters = new List<FormatDescription>();
                if ((!routes) && pois)
                {
                    exporters = ExporterFactory.getAvailableFormats().Where(t => t.Supportpois).ToList();
                }
                else if (routes && !pois)
                {

                    exporters = ExporterFactory.getAvailableFormats().Where(t => t.Supportroutes).ToList();

                }
                else if (routes)
                {
                    // Only reachable with routes and pois both true, since the two one-sided cases
                    // were handled above.
                    if (pois)
                    {
                        exporters = ExporterFactory.getAvailableFormats().Where(t => t.Supportroutes && t.Supportpois).ToList();
                    }
                }

                ObservableCollection<FormatDescription> formatDescriptions = new ObservableCollection<FormatDescription>();
                foreach (var exporter in exporters)
                {
                    formatDescriptions.Add(exporter);
                }
                return formatDescriptions;
            }
        }
    }

    /// <summary>
    /// A GeoWaypoint for use in a grid. Active and Gridname are views over the inherited Selected
    /// and Name, and their setters raise PropertyChanged and then GeoWaypointChanged, which
    /// GeoViewModel uses to update the document. Setting Selected or Name directly raises neither.
    /// </summary>
    class GeoWaypointModel : GeoWaypoint, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler GeoWaypointChanged;

        public bool Active
        {
            get
            {
                return base.Selected;
            }
            set
            {
                base.Selected = value;
                OnPropertyChanged("Active");
                OnGeoWaypointChanged();
            }
        }

        public string Gridname
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                OnPropertyChanged("Gridname");
                OnGeoWaypointChanged();
            }
        }

        /// <summary>
        /// Name and identifier of the owning waypoint category, filled in by GeoViewModel; the
        /// identifier is the key used to find the document waypoint again.
        /// </summary>
        public string Category { get; set; }
        public string Categoryidentifier { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnGeoWaypointChanged()
        {
            if (GeoWaypointChanged != null)
            {
                GeoWaypointChanged(this, new EventArgs());
            }
        }
    }
    /// <summary>
    /// Route counterpart of GeoWaypointModel, with the same Active and Gridname wrapping of
    /// Selected and Name; GeoTrackModel also derives from it.
    /// </summary>
    class GeoRouteModel : GeoRoute, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler GeoRouteChanged;

        public bool Active
        {
            get
            {
                return base.Selected;
            }
            set
            {
                 base.Selected = value;
                OnPropertyChanged("Active");
                OnGeoRouteChanged();
            }
        }

        public string Gridname
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                OnPropertyChanged("Gridname");
                OnGeoRouteChanged();
            }
        }

        /// <summary>
        /// Raises notices for RoutePoints and Selectedpoints and then the route-changed event, so a
        /// change to the points made outside the Active and Gridname setters still reaches bindings
        /// and, through GeoViewModel, the document's Selected and Name.
        /// </summary>
        public void UpdateWaypointsSelected()
        {
            OnPropertyChanged("RoutePoints");
            OnPropertyChanged("Selectedpoints");
            OnGeoRouteChanged();
        }

        protected void OnGeoRouteChanged()
        {
            if (GeoRouteChanged != null)
            {
                GeoRouteChanged(this, new EventArgs());
            }
        }
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    /// <summary>
    /// Adds nothing of its own: a separate type keeps Tracks distinct from Routes while sharing all
    /// route behaviour, including the change event.
    /// </summary>
    class GeoTrackModel : GeoRouteModel
    {
      
    }

    /// <summary>
    /// Routetype holds 1 for a route or 2 for a track, as set by GeoViewModel.
    /// </summary>
    class GeoRouteChangedEventArgs : EventArgs
    {
        public string Identifier { get; set; }
        public int Routetype { get; set; }
    }
    /// <summary>
    /// Identifies a changed waypoint by its category identifier together with its own identifier.
    /// </summary>
    class GeoWaypointChangedEventArgs : EventArgs
    {
        public string Categoryidentifier { get; set; }
        public string Identifier { get; set; }
    }

}
