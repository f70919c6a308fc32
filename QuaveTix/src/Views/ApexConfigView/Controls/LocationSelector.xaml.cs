/*
 * A WPF user control that moves LocationViewModel items between an available and a selected
 * collection, each shown in a Telerik grid. Its dependency properties hold both collections and
 * some display flags. Their CLR setters skip unchanged values and pass each change, with old and
 * new values, to PropertyChangedNotificationInterceptor. The column flags are copied onto the grid
 * columns in the Loaded handler. The move handlers take a snapshot of grid items before changing
 * the collections, then remove from one side and add to the other unless the item is already
 * there.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using QuaveTix.ViewModels.Locations;
using Microsoft.Win32;
using Telerik.Windows.Controls.GridView;

namespace QuaveTix.Views.ApexConfigView.Controls
{
    public partial class LocationSelector : UserControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty GroupsVisibilityProperty = DependencyProperty.Register(
            "GroupsVisibility", typeof(Visibility), typeof(LocationSelector), new PropertyMetadata(Visibility.Visible));
        public Visibility GroupsVisibility
        {
            get
            {
                return (Visibility)GetValue(GroupsVisibilityProperty);
            }
            set
            {
                // Returning early keeps PropertyChanged from firing when the value is the same.
                // Bindings, styles and direct SetValue calls skip this setter, so they raise no
                // notification here.
                if (GroupsVisibility == value) return;
                var before = GroupsVisibility;
                SetValue(GroupsVisibilityProperty, value);
                var after = GroupsVisibility;
                OnPropertyChanged(nameof(GroupsVisibility), before, after);
            }
        }
        
        public static readonly DependencyProperty AvailableLocationsProperty = DependencyProperty.Register(
            "AvailableLocations", typeof(ObservableCollection<LocationViewModel>), typeof(LocationSelector), new PropertyMetadata(default(ObservableCollection<LocationViewModel>)));
        public ObservableCollection<LocationViewModel> AvailableLocations
        {
            get
            {
                return (ObservableCollection<LocationViewModel>)GetValue(AvailableLocationsProperty);
            }
            set
            {
                // ObservableCollection keeps reference equality, so a new collection with the same
                // items still counts as a change.
                if (Equals(AvailableLocations, value)) return;
                var before = AvailableLocations;
                SetValue(AvailableLocationsProperty, value);
                var after = AvailableLocations;
                OnPropertyChanged(nameof(AvailableLocations), before, after);
            }
        }

        public static readonly DependencyProperty SelectedLocationsProperty = DependencyProperty.Register(
            "SelectedLocations", typeof(ObservableCollection<LocationViewModel>), typeof(LocationSelector), new PropertyMetadata(default(ObservableCollection<LocationViewModel>)));
        public ObservableCollection<LocationViewModel> SelectedLocations
        {
            get
            {
                return (ObservableCollection<LocationViewModel>)GetValue(SelectedLocationsProperty);
            }
            set
            {
                if (Equals(SelectedLocations, value)) return;
                var before = SelectedLocations;
                SetValue(SelectedLocationsProperty, value);
                var after = SelectedLocations;
                OnPropertyChanged(nameof(SelectedLocations), before, after);
            }
        }

        public static readonly DependencyProperty ShowGroupColumnProperty = DependencyProperty.Register(
            "ShowGroupColumn", typeof(bool), typeof(LocationSelector), new PropertyMetadata(true));
        public bool ShowGroupColumn
        {
            get
            {
                return (bool) GetValue(ShowGroupColumnProperty);
            }
            set
            {
                if (ShowGroupColumn == value) return;
                var before = ShowGroupColumn;
                SetValue(ShowGroupColumnProperty, value);
                var after = ShowGroupColumn;
                OnPropertyChanged(nameof(ShowGroupColumn), before, after);
            }
        }

        public static readonly DependencyProperty ShowPresetColumnProperty = DependencyProperty.Register(
            "ShowPresetColumn", typeof(bool), typeof(LocationSelector), new PropertyMetadata(false));
        public bool ShowPresetColumn
        {
            get
            {
                return (bool)GetValue(ShowPresetColumnProperty);
            }
            set
            {
                if (ShowPresetColumn == value) return;
                var before = ShowPresetColumn;
                SetValue(ShowPresetColumnProperty, value);
                var after = ShowPresetColumn;
                OnPropertyChanged(nameof(ShowPresetColumn), before, after);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public LocationSelector()
        {
            InitializeComponent();
            // WPF can raise Loaded more than once, for example when the control is added to the
            // tree again, so the column flags are applied again each time.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The chained assignment gives the available and selected grids the same visibility
            // for this column, read from ShowGroupColumn when the control loads.
            AvailableLocationsGroupColumn.IsVisible = SelectedLocationsGroupColumn.IsVisible = ShowGroupColumn;
            AvailableLocationsPresetColumn.IsVisible = SelectedLocationsPresetColumn.IsVisible = ShowPresetColumn;
        }

        /// <summary>
        /// Both AvailableLocations and SelectedLocations must be set before this runs, because the
        /// loop dereferences both. ToList copies the selection first, since removing items from the
        /// bound collection can change SelectedItems while the loop is still reading it.
        /// </summary>
        public void AddFocusedAvailableLocations()
        {
            foreach (var loc in AvailableLocationsGridView.SelectedItems.ToList().Cast<LocationViewModel>())
            {
                AvailableLocations.Remove(loc);
                // The Contains check stops an item from appearing twice in SelectedLocations when
                // it was already there.
                if (!SelectedLocations.Contains(loc)) SelectedLocations.Add(loc);
            }
        }

        private void AddAllAvailableLocations_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // This reads the grid's Items, not AvailableLocations directly, and ToList freezes
            // them before any are removed.
            foreach (var loc in AvailableLocationsGridView.Items.Cast<LocationViewModel>().ToList())
            {
                AvailableLocations.Remove(loc);
                if (!SelectedLocations.Contains(loc)) SelectedLocations.Add(loc);
            }
        }

        private void AddFocusedAvailableLocation_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddFocusedAvailableLocations();
        }

        private void RemoveFocusedSelectedLocation_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The snapshot is walked backwards, so the items are appended to AvailableLocations in
            // reverse. If A, B and C were selected, AvailableLocations ends with C, B, A.
            foreach (var loc in SelectedLocationsGridView.SelectedItems.ToList().Cast<LocationViewModel>().AsEnumerable().Reverse())
            {
                SelectedLocations.Remove(loc);
                if (!AvailableLocations.Contains(loc)) AvailableLocations.Add(loc);
            }
        }

        private void RemoveAllSelectedLocations_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Like the single remove, this appends the grid's items back to AvailableLocations in
            // reverse order.
            foreach (var loc in SelectedLocationsGridView.Items.Cast<LocationViewModel>().ToList().AsEnumerable().Reverse())
            {
                SelectedLocations.Remove(loc);
                if (!AvailableLocations.Contains(loc)) AvailableLocations.Add(loc);
            }
        }

        private void AvailableLocationsGridViewSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // searchText is null when the event source is not a RadWatermarkTextBox. The text is
            // passed as the parameter to Telerik's SearchByText command, with the available grid
            // as its target.
            string searchText = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, AvailableLocationsGridView);
        }

        /// <summary>
        /// Raises PropertyChanged straight away. OnPropertyChanged reaches it only through the
        /// interceptor callback.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The raise is passed as a callback together with the old and new values, so Intercept
        /// decides whether and when PropertyChanged fires for this control.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
