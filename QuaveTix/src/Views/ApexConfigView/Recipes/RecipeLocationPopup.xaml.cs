/*
 * Shows a recipe's locations in a location selector reduced to its available-locations list, and
 * writes the user's choices back onto the recipe's selectable-location entries. UpdateLocations
 * splits those entries by their Selected flag into two observable collections for the selector's
 * grids and subscribes to changes on both. When a location is added to either collection, the
 * matching entry's Selected flag is set to match that side. The group combo box filters the
 * available grid by group, and the OK button adds the focused available locations before closing.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.Views.ApexConfigView.Recipes
{
    public partial class RecipeLocationPopup
    {
        /// <summary>
        /// Recipe whose SelectedLocations.AvailableLocations entries carry the Selected flag that
        /// this popup reads on open and writes on every change.
        /// </summary>
        private readonly RecipeViewModel viewModel;

        public RecipeLocationPopup(RecipeViewModel viewModel)
        {
            this.viewModel = viewModel;
            InitializeComponent();
            // Hides the assigned list and the add/remove controls, then widens the available
            // header and panel to span three grid columns so that list takes the row.
            LocationSelector.HeaderAssignedLocations.Visibility = Visibility.Collapsed;
            LocationSelector.PanelAssignedLocations.Visibility = Visibility.Collapsed;
            LocationSelector.PanelLocationAddRemoveControls.Visibility = Visibility.Collapsed;
            LocationSelector.HeaderAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);
            LocationSelector.PanelAvailableLocations.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 3);
            // Runs after InitializeComponent because it reaches into LocationSelector's parts.
            UpdateLocations();
        }

        private void UpdateLocations()
        {
            // Handlers are taken off the current collections before they are replaced, so a rerun
            // does not leave them on old collections; the null checks cover the case where no
            // collection is set yet.
            if (LocationSelector.AvailableLocations != null)
            {
                LocationSelector.AvailableLocations.CollectionChanged -= AvailableLocationsOnCollectionChanged;
            }

            if (LocationSelector.SelectedLocations != null)
            {
                LocationSelector.SelectedLocations.CollectionChanged -= SelectedLocationsOnCollectionChanged;
            }

            // Removing before adding again at the end keeps a single subscription across reruns;
            // removing a handler that is not attached does nothing.
            LocationSelector.GroupsComboBox.SelectionChanged -= GroupsComboBox_OnSelectionChanged;

            // Each entry lands in exactly one list, e.g. three entries with one Selected give two
            // available and one selected; handlers are attached only after both lists are filled,
            // so building them raises no updates.
            LocationSelector.AvailableLocations = new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel.SelectedLocations.AvailableLocations.Where(l => !l.Selected).Select(l => l.Location));
            LocationSelector.AvailableLocationsGridView.ItemsSource = LocationSelector.AvailableLocations;
            LocationSelector.SelectedLocations = new System.Collections.ObjectModel.ObservableCollection<LocationViewModel>(viewModel.SelectedLocations.AvailableLocations.Where(l => l.Selected).Select(l => l.Location));
            LocationSelector.SelectedLocationsGridView.ItemsSource = LocationSelector.SelectedLocations;

            LocationSelector.AvailableLocations.CollectionChanged += AvailableLocationsOnCollectionChanged;
            LocationSelector.SelectedLocations.CollectionChanged += SelectedLocationsOnCollectionChanged;

            LocationSelector.GroupsComboBox.ItemsSource = viewModel.Groups;
            LocationSelector.GroupsComboBox.SelectionChanged += GroupsComboBox_OnSelectionChanged;
        }

        private void GroupsComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            // A selection that is not a group, such as null, leaves the current filters in place.
            if (comboBox?.SelectedItem is ViewModels.Groups.GroupViewModel group)
            {
                // Clearing first keeps at most one group filter, and choosing the no-group item
                // leaves the grid unfiltered.
                LocationSelector.AvailableLocationsGridView.FilterDescriptors.Clear();
                if (group.IsNoGroup())
                {
                    return;
                }

                // Keeps only rows whose Group property equals the chosen group object.
                LocationSelector.AvailableLocationsGridView.FilterDescriptors.Add(new FilterDescriptor("Group", FilterOperator.IsEqualTo, group));
                return;
            }
        }

        private void SelectedLocationsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets carry no new items; a move between lists is tracked by the add
            // on the receiving side.
            if (e.NewItems == null)
            {
                return;
            }

            foreach (LocationViewModel selectedLocation in e.NewItems)
            {
                // First throws when no entry's Location matches with ==, so every location shown
                // must come from the recipe's entries.
                viewModel.SelectedLocations.AvailableLocations.First(l => l.Location == selectedLocation).Selected = true;
            }
        }

        private void AvailableLocationsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }

            foreach (LocationViewModel unselectedLocation in e.NewItems)
            {
                // Same lookup as for selected locations, but here the entry is marked not
                // selected.
                var recipeSelectableLocationNew = viewModel.SelectedLocations.AvailableLocations.First(l => l.Location == unselectedLocation);
                recipeSelectableLocationNew.Selected = false;
                if (recipeSelectableLocationNew.Selected)
                {
                    UpdateLocations();
                }
            }
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Runs before Close so the focused available locations are added while the selector is
            // still open.
            LocationSelector.AddFocusedAvailableLocations();

            Close();
        }
    }
}
