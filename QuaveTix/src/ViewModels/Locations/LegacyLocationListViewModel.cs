using Database.Model;
using System;
using System.Linq;

namespace QuaveTix.ViewModels.Locations
{
    /// <summary>
    /// Editable copy of a stored legacy location list and its locations, in location number order.
    /// DatabaseHelper.Upsert writes it back.
    /// </summary>
    public class LegacyLocationListViewModel : BaseViewModel
    {
        private bool isDefault;
        private int legacyLocationListId;
        private LegacyLocationsViewModel locations;
        private string name;
        private ConfigurationType type;

        public int LegacyLocationListId
        {
            get => legacyLocationListId;
            set
            {
                if (legacyLocationListId == value) return;
                var oldValue = LegacyLocationListId;
                legacyLocationListId = value;
                var newValue = LegacyLocationListId;
                OnPropertyChanged(nameof(LegacyLocationListId), oldValue, newValue);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                var oldValue = Name;
                name = value;
                var newValue = Name;
                OnPropertyChanged(nameof(Name), oldValue, newValue);
            }
        }

        public ConfigurationType Type
        {
            get => type;
            set
            {
                if (type == value) return;
                var oldValue = Type;
                type = value;
                var newValue = Type;
                OnPropertyChanged(nameof(Type), oldValue, newValue);
            }
        }

        public bool IsDefault
        {
            get => isDefault;
            set
            {
                if (isDefault == value) return;
                var oldValue = IsDefault;
                isDefault = value;
                var newValue = IsDefault;
                OnPropertyChanged(nameof(IsDefault), oldValue, newValue);
            }
        }

        public LegacyLocationsViewModel Locations
        {
            get => locations;
            set
            {
                if (Equals(locations, value)) return;
                var oldValue = Locations;
                locations = value;
                var newValue = Locations;
                OnPropertyChanged(nameof(Locations), oldValue, newValue);
            }
        }

        public LegacyLocationListViewModel()
        {
        }

        /// <summary>
        /// Copies the list and the locations it holds (an empty list when they were not loaded).
        /// </summary>
        public LegacyLocationListViewModel(LegacyLocationList locationList)
        {
            if (locationList == null)
                throw new InvalidOperationException("A LegacyLocationList is required to make a LegacyLocationListViewModel");

            LegacyLocationListId = locationList.LegacyLocationListId;
            Name = locationList.Name;
            Type = locationList.Type;
            IsDefault = locationList.IsDefault;
            Locations = new LegacyLocationsViewModel((locationList.LegacyLocations ?? new System.Collections.Generic.List<LegacyLocation>())
                .OrderBy(location => location.LocationNumber)
                .Select(location => new LegacyLocationViewModel(location)));
        }
    }
}
