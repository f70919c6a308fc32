/*
 * Code-behind for a task overlay where the user resolves legacy locations that are missing,
 * choosing from location lists stored in a ConfigDbContext. On construction and on every
 * DataContext change it loads all location lists, selects the one matching the bound
 * LegacyInstrument's list or else the first stored list, and copies that list's locations into
 * Locations. Radio buttons set the Resolution on the LegacyMissingLocations model, and per-row
 * combo boxes copy a chosen location's name and group onto each missing entry; after each of
 * these, OkIsEnabled is recomputed. OK and Cancel end the task through CompleteTask and
 * CancelTask.
 */
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using static BrivaTia.v200.CsvFileFormat.CsvFile;
using Telerik.Windows.Controls;
using QuaveTix.ViewModels.Locations;
using LegacyPortableDriver.Concretes;

namespace QuaveTix.Views.Legacy
{
    public partial class LegacyLocationAssignment : LorledorTaskOverlay, INotifyPropertyChanged
    {
        #region MissingLocations

        public LegacyMissingLocationsViewModel LegacyMissingLocations
        {
            get { return (LegacyMissingLocationsViewModel) GetValue(LegacyMissingLocationsProperty); }
            set
            {
                if (Equals(LegacyMissingLocations, value)) return;
                var original = LegacyMissingLocations;
                SetValue(LegacyMissingLocationsProperty, value);
                OnPropertyChanged("LegacyMissingLocations",original,value);
            }
        }

        public static readonly DependencyProperty LegacyMissingLocationsProperty = DependencyProperty.Register("LegacyMissingLocations", typeof(LegacyMissingLocationsViewModel), typeof(LegacyLocationAssignment), new PropertyMetadata(null, PropertyChangedCallback));
        /// <summary>
        /// Runs when a non-null LegacyMissingLocationsViewModel is assigned. It sets the resolution
        /// to Ignore when LocationList is null and to Replace otherwise, overwriting any Resolution
        /// the model already had.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is LegacyLocationAssignment lla && e.NewValue != null)
            {
                if (e.NewValue is LegacyMissingLocationsViewModel ml)
                {
                    ml.Resolution = lla.LocationList == null
                        ? LegacyMissingLocationResolution.Ignore
                        : LegacyMissingLocationResolution.Replace;
                }
            }
        }

        #endregion MissingLocations

        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<LegacyLocationList> _locationLists;

        public ObservableCollection<LegacyLocationList> LocationLists
        {
            get { return _locationLists; }
            set
            {
                if (Equals(_locationLists, value)) return;
                var original = LocationLists;
                _locationLists = value;
                OnPropertyChanged("LocationLists", original,value);
            }
        }

        /// <summary>
        /// Starts as an empty collection, and UpdateLocations refills this same instance in place,
        /// so bindings to it see Clear and Add changes rather than a new object.
        /// </summary>
        private ObservableCollection<LegacyLocation> _locations = new ObservableCollection<LegacyLocation>();

        public ObservableCollection<LegacyLocation> Locations
        {
            get { return _locations;}
            set
            {
                if (Equals(_locations, value)) return;
                var original = Locations;
                _locations = value;
                OnPropertyChanged("Locations", original,value);
            }
        }

        private LegacyLocationList _locationList;

        public LegacyLocationList LocationList
        {
            get { return _locationList; }
            set
            {
                if (Equals(_locationList, value)) return;
                var original = LocationList;
                _locationList = value;
                OnPropertyChanged("LocationList", original, value);
            }
        }

        private bool _okIsEnabled;
        public bool OkIsEnabled
        {
            get { return _okIsEnabled; }
            protected set
            {
                if (_okIsEnabled == value) return;
                var original = OkIsEnabled;
                _okIsEnabled = value;
                OnPropertyChanged("OkIsEnabled", original,value);
            }
        }

        public LegacyInstrument ViewModel => DataContext as LegacyInstrument;

        private ConfigDbContext _database;

        protected ConfigDbContext Database
        {
            get { return _database; }
            set
            {
                if (Equals(_database, value)) return;
                var original = Database;
                _database = value;
                OnPropertyChanged("Database", original,value);
            }
        }

        public LegacyLocationAssignment()
        {
            // The context must exist before UpdateLocationLists queries it. The DataContextChanged
            // handler is attached after the first load, so each later context change reloads the
            // lists, and the final call sets the initial OK state, which is false while
            // LegacyMissingLocations is unset.
            Database = new ConfigDbContext();

            InitializeComponent();

            UpdateLocationLists();

            DataContextChanged += LegacyLocationAssignment_DataContextChanged;
            UpdateOkIsEnabled();
        }

        private void LegacyLocationAssignment_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateLocationLists();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            CompleteTask();
        }

        private void UpdateLocationLists()
        {
            // Load pulls every list into the context's tracked set, and
            // Local.ToObservableCollection exposes those tracked entities as a bindable
            // collection.
            Database.LegacyLocationLists.Load();
            LocationLists = Database.LegacyLocationLists.Local.ToObservableCollection();
            // Prefers the list whose id matches the bound instrument's list. With no instrument,
            // no list on it or no match, it falls back to the first list from a fresh database
            // query, which is null when none are stored.
            LocationList = LocationLists.FirstOrDefault(list => list.LegacyLocationListId == ViewModel?.LocationList?.LegacyLocationListId)
                ?? Database.LegacyLocationLists.FirstOrDefault();
            UpdateLocations();
        }

        private void UpdateLocations()
        {
            // With no list selected, the current Locations are kept, not cleared.
            if (LocationList == null)
                return;
            Locations.Clear();

            // Explicitly loads the navigation collection from the database so LegacyLocations is
            // filled before it is enumerated.
            Database.Entry(LocationList).Collection(list => list.LegacyLocations).Load();
            foreach (var loc in LocationList.LegacyLocations)
            {
                Locations.Add(loc);
            }
        }

        private void LocationComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each row's combo box has as its DataContext a MutableKeyValuePair whose Key is the
            // missing location; other senders or contexts are ignored.
            if (!(sender is RadComboBox combo && ((FrameworkElement) combo).DataContext is MutableKeyValuePair<LegacyLocation, int> value))
                return;

            var sel = combo.SelectedValue as LegacyLocation;
            if (sel == null)
                return;

            // Copies the chosen location's group and name onto the missing entry itself, which is
            // what the Replace check in UpdateOkIsEnabled reads.
            value.Key.GroupName = sel.GroupName;
            value.Key.Name = sel.Name;

            UpdateOkIsEnabled();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            CancelTask();
        }

        /// <summary>
        /// OK stays disabled while LegacyMissingLocations or its Resolution is null, and for any
        /// value without a case. For Replace, every missing entry's key needs a non-empty Name:
        /// three entries with two named leave OK disabled until the third is chosen. An empty
        /// MissingLocations passes, since All returns true. MapSingle and Ignore enable OK at once.
        /// </summary>
        private void UpdateOkIsEnabled()
        {
            bool all = false;
            if (LegacyMissingLocations?.Resolution != null)
            {
                switch (LegacyMissingLocations.Resolution.Value)
                {
                    case LegacyMissingLocationResolution.Replace:
                        all = LegacyMissingLocations.MissingLocations.All(ml => !string.IsNullOrEmpty(ml.Key.Name));
                        break;
                    case LegacyMissingLocationResolution.MapSingle:
                    case LegacyMissingLocationResolution.Ignore:
                        all = true;
                        break;
                }
            }

            OkIsEnabled = all;
        }

        private void ResolutionRadio_OnChecked(object sender, RoutedEventArgs e)
        {
            // Each radio button carries its resolution in Tag.
            if (LegacyMissingLocations != null && sender is RadioButton { Tag: LegacyMissingLocationResolution resolution })
            {
                LegacyMissingLocations.Resolution = resolution;
            }
            // Runs even when the sender carries no resolution tag, so OK reflects the current
            // Resolution after any radio is checked.
            UpdateOkIsEnabled();
        }

        private void LocationListComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                // Reloads Locations from whatever LocationList holds when the event fires.
                UpdateLocations();
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
