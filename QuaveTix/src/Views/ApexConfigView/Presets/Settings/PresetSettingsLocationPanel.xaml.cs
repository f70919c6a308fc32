/*
 * Shows the locations of the preset given as DataContext, in a grid filtered to rows whose
 * Selected property is true. When the DataContext changes, location name validation is turned off
 * for the previous preset's locations and on for the new one's. A button opens PresetLocationPopup
 * modally for the current preset. Another button clears the Selected flag on the rows chosen in
 * the grid.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Locations;
using Telerik.Windows.Controls.GridView;

namespace QuaveTix.Views.ApexConfigView.Presets.Settings
{
    /// <summary>
    /// Interaction logic for PresetSettingsLocationPanel.xaml
    /// </summary>
    public partial class PresetSettingsLocationPanel
    {
        private PresetViewModel viewModel;

        public PresetSettingsLocationPanel()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// If the new DataContext is not a PresetViewModel, the old preset's validation is still
        /// turned off, but the viewModel field keeps pointing at that old preset.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Disable the location name validation for the old PresetVM
            if (dependencyPropertyChangedEventArgs.OldValue is PresetViewModel oldPresetViewModel)
            {
                if (oldPresetViewModel.SelectedLocations?.AvailableLocations != null)
                {
                    foreach (PresetLocationSelectionViewModel.PresetSelectableLocations l in oldPresetViewModel.SelectedLocations.AvailableLocations)
                    {
                        l.Location.EnableValidation = false;
                    }
                }
            }
            // Enable the location name validation for the new PresetVM
            if (dependencyPropertyChangedEventArgs.NewValue is PresetViewModel newPresetViewModel)
            {
                viewModel = newPresetViewModel;
                if (newPresetViewModel.SelectedLocations?.AvailableLocations != null)
                {
                    foreach (PresetLocationSelectionViewModel.PresetSelectableLocations l in  newPresetViewModel.SelectedLocations.AvailableLocations)
                    {
                        l.Location.EnableValidation = true;
                    }
                }
            }


            // The filter is added only once. It persists across later DataContext changes, and on
            // each change it is checked for rather than re-added.
            if (!SelectedLocationsGridView.FilterDescriptors.Any())
            {
                SelectedLocationsGridView.FilterDescriptors
                        .Add(new Telerik.Windows.Data.FilterDescriptor("Selected",
                                Telerik.Windows.Data.FilterOperator.IsEqualTo, true));
            }
        }

        private void OpenLocationWindow_OnClick(object sender, RoutedEventArgs e)
        {
            // The field is null until a PresetViewModel DataContext has arrived. Setting Owner
            // ties the dialog to this panel's window, and ShowDialog blocks until the popup
            // closes.
            PresetLocationPopup popup = new PresetLocationPopup(viewModel)
            {
                Owner = Window.GetWindow(this)
            };
            popup.ShowDialog();

        }

        private void UnselectSelectedLocation_OnClick(object sender, RoutedEventArgs e)
        {
            // SelectedItems is copied with ToList because clearing Selected can filter the row out
            // of the grid while the loop is still running.
            foreach (object item in SelectedLocationsGridView.SelectedItems.ToList())
            {
                if (item is PresetLocationSelectionViewModel.PresetSelectableLocations psl)
                {
                    psl.Selected = false;
                }
            }
        }
    }
}
