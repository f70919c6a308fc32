/*
 * Manages the grid of a recipe's chosen locations and shows only rows whose Selected flag is true.
 * When the DataContext changes, it moves location validation from the old RecipeViewModel to the
 * new one. It keeps a grid selection in place after loading, after the location popup closes and
 * after rows are unselected. It raises PropertyChanged for its two grid-derived properties so that
 * RecipeSettingsPanel and bindings can follow the selected location. It also clears the sample and
 * alarm output flags of both output parameter sets.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using QuaveTix.Helpers;
using QuaveTix.Controls;

namespace QuaveTix.Views.ApexConfigView.Recipes.Settings
{
    /// <summary>
    /// Interaction logic for RecipeSettingsLocationPanel.xaml
    /// </summary>
    public partial class RecipeSettingsLocationPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the DataContext is anything other than a RecipeViewModel, so each use below
        /// goes through null-conditional access.
        /// </summary>
        private RecipeViewModel viewModel => DataContext as RecipeViewModel;

        /// <summary>
        /// Both properties read the grid directly and have no backing field, so bindings only
        /// refresh when the handlers below raise PropertyChanged for them.
        /// </summary>
        public int SelectedLocationsGridViewSelectedItemCount => SelectedLocationsGridView.SelectedItems.Count;
        public RecipeSelectableLocation SelectedLocation => SelectedLocationsGridView.SelectedItem as RecipeSelectableLocation;

        public event PropertyChangedEventHandler PropertyChanged;

        public RecipeSettingsLocationPanel()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;

            SelectedLocationsGridView.SelectionChanged += SelectedLocationsGridViewOnSelectionChanged;

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Selects the first location whose Selected flag is set; when there is none,
            // FirstOrDefault gives null and the grid is left without a selection.
            SelectedLocationsGridView.SelectedItem = viewModel?.SelectedLocations?.AvailableLocations?.FirstOrDefault(availableLocation => availableLocation.Selected);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Validation is switched off for the old recipe's locations and on for the new one's,
            // so only the locations of the recipe being shown validate; a null location list is
            // skipped on either side.
            if (dependencyPropertyChangedEventArgs.OldValue is RecipeViewModel oldViewModel)
            {
                var oldLocations = oldViewModel.SelectedLocations?.AvailableLocations;
                if (oldLocations != null)
                {
                    foreach (var existingLocation in oldLocations)
                    {
                        existingLocation.Location.EnableValidation = false;
                    }
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is RecipeViewModel newViewModel)
            {
                var newLocations = newViewModel.SelectedLocations?.AvailableLocations;
                if (newLocations != null)
                {
                    foreach (var existingLocation in newLocations)
                    {
                        existingLocation.Location.EnableValidation = true;
                    }
                }
            }

            // DataContextChanged can fire many times, and this check adds the IsEqualTo-true
            // filter on Selected only once instead of stacking copies.
            if (!SelectedLocationsGridView.FilterDescriptors.Any())
            {
                SelectedLocationsGridView.FilterDescriptors.Add(new Telerik.Windows.Data.FilterDescriptor("Selected", Telerik.Windows.Data.FilterOperator.IsEqualTo, true));
            }

            // Returns the scroll position to the first row whenever a new recipe is shown.
            SelectedLocationsGridView.ScrollIndexIntoView(0);
        }

        private void OutputSampleOrAlarm_OnChecked(object sender, RoutedEventArgs e)
        {
            if(viewModel?.OutputParamV230 != null)
            {
                // The chained assignment sets both outputOnSample and outputOnAlarm to false, and
                // this is done for whichever of the two parameter sets exists.
                viewModel.OutputParamV230.msdOptions.csvParams.outputOnAlarm = viewModel.OutputParamV230.msdOptions.csvParams.outputOnSample = false;
            }

            if (viewModel?.OutputParamV210 != null)
            {
                viewModel.OutputParamV210.msdOptions.csvParams.outputOnAlarm = viewModel.OutputParamV210.msdOptions.csvParams.outputOnSample = false;
            }
        }

        private void SelectedLocationsGridViewOnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Both notifications are needed because both properties are computed from the grid's
            // current selection.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocationsGridViewSelectedItemCount)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocation)));
        }

        private void OpenLocationWindow_OnClick(object sender, RoutedEventArgs e)
        {
            var popup = new RecipeLocationPopup(viewModel) { Owner = Window.GetWindow(this) };
            // ShowDialog blocks, so the code after it runs only once the popup has closed.
            popup.ShowDialog();

            // If the popup left the grid without a selection, this falls back to the first
            // Selected location, using the same rule as OnLoaded.
            if (SelectedLocation == null)
            {
                SelectedLocationsGridView.SelectedItem = viewModel?.SelectedLocations?.AvailableLocations?.FirstOrDefault(availableLocation => availableLocation.Selected);
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocationsGridViewSelectedItemCount)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLocation)));
        }

        private void UnselectSelectedLocation_OnClick(object sender, RoutedEventArgs e)
        {
            // ToList takes a snapshot, so any change to SelectedItems while rows are unselected
            // cannot disturb the loop.
            foreach(var item in SelectedLocationsGridView.SelectedItems.ToList())
            {
                var selectableLocation = item as RecipeSelectableLocation;
                if(selectableLocation != null)
                {
                    selectableLocation.Selected = false;
                    // Reading Selected right after assigning false shows whether the assignment
                    // took effect; if it is still true, a dialog reports the view model's
                    // MinimumSampleLocations value.
                    if (selectableLocation.Selected)
                    {
                        new ConfirmationDialog { MessageText = string.Format((string)this.FindResource("Message_Error_Cant_Delete_Location_Because_Sample_Plan_Minimum_Locations"), viewModel.MinimumSampleLocations) }.ShowConfirmationDialogOverlay(null, false);
                    }
                }
            }

            // After unselecting, the grid selection moves to the first location that is still
            // Selected, or to null if none remain.
            SelectedLocationsGridView.SelectedItem = viewModel?.SelectedLocations?.AvailableLocations?.FirstOrDefault(availableLocation => availableLocation.Selected);
        }
    }
}
