/*
 * Builds a dialog that shows a preset's locations in a location selector, with unselected
 * locations in AvailableLocations and selected ones in SelectedLocations. The two lists are filled
 * from the view model's Selected flags. When a location is added to either list, the matching
 * handler writes its Selected flag back to the view model, so the view model stays the record of
 * the choice. The group combo box filters the available grid by group. The OK button lets the
 * selector add its focused available locations before the window closes.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.Views.ApexConfigView.Presets
{
    /// <summary>
    /// Interaction logic for PresetLocationPopup.xaml
    /// </summary>
    public partial class PresetLocationPopup
    {
        private readonly PresetViewModel viewModel;

        public PresetLocationPopup(PresetViewModel viewModel)
        {
            // The view model is stored before InitializeComponent because UpdateLocations, called
            // at the end of the constructor, reads it.
            this.viewModel = viewModel;
            InitializeComponent();

            // The assigned-locations header and panel and the add/remove controls are collapsed,
            // and the available header and panel are stretched across three grid columns.
            LocationSelector.HeaderAssignedLocations.Visibility = Visibility.Collapsed;
            LocationSelector.PanelAssignedLocations.Visibility = Visibility.Collapsed;
            LocationSelector.PanelLocationAddRemoveControls.Visibility = Visibility.Collapsed;
            LocationSelector.HeaderAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);
            LocationSelector.PanelAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);
            UpdateLocations();
        }

        /// <summary>
        /// Handlers are detached before the collections are replaced, so a repeat call neither
        /// leaves handlers on the old collections nor subscribes the combo box twice. Handlers are
        /// attached only after the new collections are filled, so the initial fill does not write
        /// back to the view model.
        /// </summary>
        private void UpdateLocations()
        {
            // Define the LocationSelector dataBindings once
            if (LocationSelector.AvailableLocations != null)
            {
                LocationSelector.AvailableLocations.CollectionChanged -= AvailableLocationsOnCollectionChanged;
            }

            if (LocationSelector.SelectedLocations != null)
            {
                LocationSelector.SelectedLocations.CollectionChanged -= SelectedLocationsOnCollectionChanged;
            }

            LocationSelector.GroupsComboBox.SelectionChanged -= GroupsComboBox_OnSelectionChanged;

            // For three entries flagged true, false and false, AvailableLocations gets the two
            // unflagged locations and SelectedLocations gets the one flagged location.
            LocationSelector.AvailableLocations =
                    new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel
                        .SelectedLocations.AvailableLocations.Where(l => !l.Selected).Select(l => l.Location));
            LocationSelector.AvailableLocationsGridView.ItemsSource = LocationSelector.AvailableLocations;
            

            LocationSelector.SelectedLocations =
                    new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel
                        .SelectedLocations.AvailableLocations.Where(l => l.Selected).Select(l => l.Location));
            LocationSelector.SelectedLocationsGridView.ItemsSource = LocationSelector.SelectedLocations;

            LocationSelector.AvailableLocations.CollectionChanged += AvailableLocationsOnCollectionChanged;
            LocationSelector.SelectedLocations.CollectionChanged += SelectedLocationsOnCollectionChanged;

            // The selection handler is attached after ItemsSource is assigned, so any selection
            // change caused by that assignment is not handled here.
            LocationSelector.GroupsComboBox.ItemsSource = viewModel.Groups;
            LocationSelector.GroupsComboBox.SelectionChanged += GroupsComboBox_OnSelectionChanged;
        }

        /// <summary>
        /// Any group selection first clears the filters. The no-group entry leaves the grid
        /// unfiltered, and any other group keeps only rows whose Group equals it. A null selection,
        /// or a sender that is not a RadComboBox, leaves the filters as they are.
        /// </summary>
        private void GroupsComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Telerik.Windows.Controls.RadComboBox cmb = sender as Telerik.Windows.Controls.RadComboBox;
            ViewModels.Groups.GroupViewModel gvm = cmb?.SelectedItem as ViewModels.Groups.GroupViewModel;
            if (gvm != null)
            {
                LocationSelector.AvailableLocationsGridView.FilterDescriptors.Clear();
                if (gvm.IsNoGroup())
                {
                    return;
                }
                LocationSelector.AvailableLocationsGridView.FilterDescriptors.Add(
                        new Telerik.Windows.Data.FilterDescriptor("Group",
                            Telerik.Windows.Data.FilterOperator.IsEqualTo, gvm));
            }
        }

        /// <summary>
        /// Only additions are handled, and removals have null NewItems. Entries are matched by
        /// reference because both lists hold the same LocationViewModel instances taken from the
        /// view model. First throws if no entry matches.
        /// </summary>
        private void SelectedLocationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (LocationViewModel selectedLocation in e.NewItems)
            {
                viewModel.SelectedLocations.AvailableLocations.First(l => ReferenceEquals(l.Location, selectedLocation))
                        .Selected = true;
            }
        }

        /// <summary>
        /// Mirrors SelectedLocationsOnCollectionChanged: a location added to the available list has
        /// its entry's Selected flag cleared.
        /// </summary>
        private void AvailableLocationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (LocationViewModel unselectedLocation in e.NewItems)
            {
                viewModel.SelectedLocations.AvailableLocations.First(
                        l => ReferenceEquals(l.Location, unselectedLocation)).Selected = false;
            }
        }


        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            // Any location this adds to SelectedLocations reaches the view model through
            // SelectedLocationsOnCollectionChanged, so the call has to happen before Close.
            LocationSelector.AddFocusedAvailableLocations();
            Close();
        }
    }
}
