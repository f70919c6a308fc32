using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaveTix.ViewModels.Locations
{
    /// <summary>
    /// The editable locations of one legacy location list, as shown in the legacy locations grid.
    /// Disposing it (the panel does so when it unloads) empties it; the list's owner loads the
    /// stored locations again with UpdateLocations.
    /// </summary>
    public class LegacyLocationsViewModel : ObservableCollection<LegacyLocationViewModel>, IDisposable
    {
        public LegacyLocationsViewModel()
        {
        }

        public LegacyLocationsViewModel(IEnumerable<LegacyLocationViewModel> locations)
            : base(locations)
        {
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
