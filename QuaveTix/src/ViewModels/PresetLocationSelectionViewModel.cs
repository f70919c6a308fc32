/*
 * Builds the list of locations a preset may be assigned to and tracks which of them the preset
 * currently includes. The constructor fills the list at once, and UpdateAvailableLocations
 * rebuilds it on demand. Each wrapper reads its initial checked state from the preset, and
 * toggling Selected forwards the change to the preset's AddLocation or RemoveLocation.
 */
using System.Collections.ObjectModel;
using System.Linq;
using QuaveTix.ViewModels.Locations;
using PropertyChanged;

namespace QuaveTix.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class PresetLocationSelectionViewModel
    {
        private readonly PresetViewModel target;
        private readonly LocationsViewModel locationsViewModel;

        public PresetLocationSelectionViewModel(PresetViewModel target, LocationsViewModel locationsViewModel)
        {
            this.target = target;
            this.locationsViewModel = locationsViewModel;
            UpdateAvailableLocations();
        }

        public void UpdateAvailableLocations()
        {
            // A location qualifies only when every entry in its presets list is 0 or this preset's
            // number. For example, {0, 3} passes for preset 3, while {0, 5} fails. An empty
            // presets list also passes, because All is true on an empty sequence.
            var available = locationsViewModel.Items.Where(selectedLocation => selectedLocation.Location.presets.All(p => p == 0 || p == target.Preset.presetNumber)).Select(selectedLocation => new PresetSelectableLocations(selectedLocation, target));
            AvailableLocations = new ObservableCollection<PresetSelectableLocations>(available);
        }

        public ObservableCollection<PresetSelectableLocations> AvailableLocations { get; set;}

        public class PresetSelectableLocations
        {
            private readonly PresetViewModel target;

            public PresetSelectableLocations(LocationViewModel locationViewModel, PresetViewModel target)
            {
                Location = locationViewModel;
                this.target = target;
                // The backing field is set directly rather than through Selected, so constructing
                // a wrapper never calls AddLocation or RemoveLocation.
                selected = target.Preset.locations.Contains(Location.LocationNumber);
            }

            public LocationViewModel Location { get; }
            private bool selected;

            public bool Selected
            {
                get => selected;
                set
                {
                    // Assigning the current value does nothing, so the preset is never asked to
                    // add or remove a location twice.
                    if (value != selected)
                    {
                        selected = value;
                        if (selected)
                        {
                            target.AddLocation(Location);
                        }
                        else
                        {
                            bool result = target.RemoveLocation(Location);
                            if (result == false)
                            {
                                // If the preset refuses the removal, the flag returns to true to
                                // match the preset, which still holds the location.
                                selected = true; // Need to maintain same location binding.
                            }
                        }
                    }
                }
            }
        }
    }
}
