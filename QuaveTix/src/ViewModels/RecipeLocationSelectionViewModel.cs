/*
 * Builds a list of selectable wrappers, one for each item in the locations view model, all paired
 * with the same recipe. The list is built in the constructor and rebuilt on each call to
 * GetLocations, which replaces the whole collection. The setter passes the old and new collections
 * to PropertyChangedNotificationInterceptor, together with a callback that raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.ViewModels
{
    public class RecipeLocationSelectionViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<RecipeSelectableLocation> availableLocations;
        private readonly RecipeViewModel target;
        private readonly LocationsViewModel locationsViewModel;

        public RecipeLocationSelectionViewModel(RecipeViewModel target, LocationsViewModel locationsViewModel)
        {
            this.target = target;
            this.locationsViewModel = locationsViewModel;
            GetLocations();
        }

        public void GetLocations()
        {
            // The ObservableCollection constructor below enumerates this lazy Select once, so each
            // call creates fresh wrappers. Later changes to Items show up only after this method
            // is called again.
            var data = locationsViewModel.Items.Select(location => new RecipeSelectableLocation(location, target));
            AvailableLocations = new ObservableCollection<RecipeSelectableLocation>(data);
        }

        public ObservableCollection<RecipeSelectableLocation> AvailableLocations
        {
            get { return availableLocations; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check: a
                // rebuilt list always gets past it, and assigning the same instance, or null over
                // null, does nothing.
                if (Equals(availableLocations, value))
                {
                    return;
                }

                var before = AvailableLocations;
                availableLocations = value;
                var after = AvailableLocations;

                OnPropertyChanged(nameof(AvailableLocations), before, after);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            Action handleClassLevelObjectChanged = () => OnPropertyChanged(propertyName);
            PropertyChangedNotificationInterceptor.Intercept(this, handleClassLevelObjectChanged, propertyName, before, after);
        }
    }
}
