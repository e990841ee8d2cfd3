/*
 * Holds point-of-interest grouping areas and search tags fetched through PoiConnection as bindable
 * collections. Each load method awaits one request, copies the result into a new
 * ObservableCollection and assigns it through the property. Bound views therefore get one
 * PropertyChanged for the swapped list instead of a notice for each item.
 */
using GeoTransformerWPFApp.AppData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace GeoTransformerWPFApp.Models
{
    class PoiModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        ObservableCollection<GroupingArea> groupingArea = new ObservableCollection<GroupingArea>();
        ObservableCollection<SearchTag> searchTags = new ObservableCollection<SearchTag>();

        public PoiModel()
        {
        }

        /// <summary>
        /// Returns true whenever it completes; a failing request surfaces as the task's exception,
        /// and PoiGroups then keeps its previous contents.
        /// </summary>
        public async Task<Boolean> LoadPoiOverview()
        {

            PoiConnection connection = new PoiConnection();
            List<GroupingArea> areas = await connection.GetPoiOverview();

            ObservableCollection<GroupingArea> groups = new ObservableCollection<GroupingArea>();
            foreach (var area in areas)
            {
                groups.Add(area);
            }
            PoiGroups = groups;

            return true;
        }

        public async Task<Boolean> LoadSearchTags()
        {
            PoiConnection connection = new PoiConnection();
            // Tags are ordered by Description ascending before being copied, so the bound list
            // appears sorted.
            List<SearchTag> searchtags = (await connection.GetSearchAtRouteTags()).OrderBy(x => x.Description).ToList();

            ObservableCollection<SearchTag> tags = new ObservableCollection<SearchTag>();
            foreach (var tag in searchtags)
            {
                tags.Add(tag);
            }
            SearchTags = tags;

            return true;
        }

        /// <summary>
        /// The setter replaces the whole collection and raises the notice; the load methods rely on
        /// this instead of editing the current list.
        /// </summary>
        public ObservableCollection<GroupingArea> PoiGroups
        {
            get { return groupingArea; }
            set
            {
                groupingArea = value;
                OnPropertyChanged("PoiGroups");
            }
        }

        public ObservableCollection<SearchTag> SearchTags
        {
            get { return searchTags; }
            set
            {
                searchTags = value;
                OnPropertyChanged("SearchTags");
            }
        }



        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
