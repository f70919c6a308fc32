using BrivaTia.v200.Concretes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuaveTix.ViewModels.Locations
{
    /// <summary>
    /// The locations of one instrument configuration, each wrapped in a LocationViewModel. The
    /// wrapped driver Locations are the ones handed in, so edits reach the configuration.
    /// </summary>
    public class LocationsViewModel : BaseViewModel
    {
        public LocationsViewModel(IEnumerable<Location> locations)
        {
            Items = new ObservableCollection<LocationViewModel>((locations ?? Enumerable.Empty<Location>()).Select(location => new LocationViewModel(location)));
        }

        public ObservableCollection<LocationViewModel> Items { get; }

        public int Count => Items.Count;

        /// <summary>
        /// The driver locations in the order of Items, as the configuration stores them.
        /// </summary>
        public IEnumerable<Location> GetLocations() => Items.Select(item => item.Location);

        /// <summary>
        /// Locations that are in no group, or only in the no-group entry.
        /// </summary>
        public IEnumerable<LocationViewModel> GetLocationsWithoutGroup() => Items.Where(item => item.Group == null || item.Group.IsNoGroup());

        public void PresetDeleted(PresetViewModel preset)
        {
            foreach (var item in Items)
            {
                item.PresetDeleted(preset);
            }
        }
    }
}
