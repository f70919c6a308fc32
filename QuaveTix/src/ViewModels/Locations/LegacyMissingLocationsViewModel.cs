using Database.Model;
using System.Collections.Generic;
using static BrivaTia.v200.CsvFileFormat.CsvFile;

namespace QuaveTix.ViewModels.Locations
{
    /// <summary>
    /// Locations found in downloaded legacy data that are not in the instrument's location list,
    /// each with its number of records, and how the user chose to resolve them.
    /// </summary>
    public class LegacyMissingLocationsViewModel : BaseViewModel
    {
        private IList<MutableKeyValuePair<LegacyLocation, int>> missingLocations;
        private LegacyMissingLocationResolution? resolution;

        public IList<MutableKeyValuePair<LegacyLocation, int>> MissingLocations
        {
            get => missingLocations;
            set
            {
                if (Equals(missingLocations, value)) return;
                var oldValue = MissingLocations;
                missingLocations = value;
                var newValue = MissingLocations;
                OnPropertyChanged(nameof(MissingLocations), oldValue, newValue);
            }
        }

        public LegacyMissingLocationResolution? Resolution
        {
            get => resolution;
            set
            {
                if (resolution == value) return;
                var oldValue = Resolution;
                resolution = value;
                var newValue = Resolution;
                OnPropertyChanged(nameof(Resolution), oldValue, newValue);
            }
        }
    }
}
