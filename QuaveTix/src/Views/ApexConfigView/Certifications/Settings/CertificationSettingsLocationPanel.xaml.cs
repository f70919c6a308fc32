using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Controls;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CertificationViewModel = QuaveTix.ViewModels.CertificationViewModel;

namespace QuaveTix.Views.ApexConfigView.Certifications.Settings
{
    /// <summary>
    /// Interaction logic for CertificationSettingsLocationPanel.xaml
    /// </summary>
    public partial class CertificationSettingsLocationPanel : UserControl
    {
        
        /// <summary>
        /// The view model that is currently being interacted with
        /// </summary>
        private CertificationViewModel viewModel => DataContext as CertificationViewModel;
        
        public CertificationSettingsLocationPanel()
        {
            InitializeComponent();
            // Captured before any validation can recolor the label, so SetColor can restore the
            // original brush once the location count error clears.
            normalColor = MinLocationDisplay.Foreground;
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        private readonly Brush normalColor;

        
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // We need to populate our locations
            viewModel?.SelectedLocations.GetLocations();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The previous view model's locations stop validating once this panel no longer shows
            // them.
            if (dependencyPropertyChangedEventArgs.OldValue is CertificationViewModel certificationViewModel)
            {
                if (certificationViewModel.SelectedLocations?.AvailableLocations != null)
                {
                    // Turn off validation for all the locations
                    foreach (var wrapper in certificationViewModel.SelectedLocations.AvailableLocations)
                    {
                        wrapper.Location.EnableValidation = false;
                    }
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is CertificationViewModel model)
            {
                // Recolor after every validation pass. SetColor also runs at once so the label
                // matches the current errors without waiting for the next pass.
                viewModel.OnValidated += dictionary => SetColor();
                SetColor();
                
                if (model.SelectedLocations?.AvailableLocations != null)
                {
                    // Turn on the validation for all the locations
                    foreach (var wrapper in model.SelectedLocations.AvailableLocations)
                    {
                        // NOTE: We only need to turn locations off an on, but we don't need to revalidate each one as the validator will do that for us
                        wrapper.Location.EnableValidation = true;
                    }
                }
            }

            // The Selected filter is added only once, because DataContext can change many times
            // and each change would otherwise stack another identical descriptor.
            if (!SelectedLocationsGridView.FilterDescriptors.Any())
            {
                // filter to make sure we are only shown selected locations
                SelectedLocationsGridView.FilterDescriptors.Add(new FilterDescriptor("Selected",FilterOperator.IsEqualTo,true));
            }
            // Start a newly bound list at its first row.
            SelectedLocationsGridView.ScrollIndexIntoView(0);
        }
        
        
        private void SetColor()
        {
            // Set the min location display to have a red highlight if we aren't valid
            if (viewModel != null)
            {
                this.MinLocationDisplay.Foreground = viewModel.Validator.ValidationErrors.ContainsKey(ValidationRules.LocationCount) ? Brushes.Red : normalColor;
            }
        }

        private void OpenLocationWindow_OnClick(object sender, RoutedEventArgs e)
        {
            var window = new CertificationLocationPopup(viewModel);
            window.Owner =  Window.GetWindow(this);
            window.ShowDialog();
        }

        /// <summary>
        /// Unselect the current locations from the location panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnselectSelectedLocation_OnClick(object sender, RoutedEventArgs e)
        {
            // Removal is refused if it would leave fewer than the minimum. For example, with 5
            // locations, a minimum of 4 and 2 rows selected, 3 would remain, so the dialog shows
            // and nothing is unselected.
            if (viewModel.LocationCount - SelectedLocationsGridView.SelectedItems.Count <
                viewModel.MinimumSampleLocations)
            {
                var overlay =
                    new QuaveTix.Controls.ConfirmationDialog()
                    {
                        MessageText = string.Format((string)FindResource("Message_Error_Cant_Delete_Location_Because_Certification_Minimum_Locations"), viewModel.MinimumSampleLocations)
                        
                    };

                Helpers.TelerikRadWindowExt.ShowConfirmationDialogOverlay(overlay, null,false);
            }
            else
            {
                // The selection is copied first. Clearing Selected can drop a row from the
                // filtered grid and change SelectedItems while the loop runs.
                foreach (var item in SelectedLocationsGridView.SelectedItems.ToList())
                {
                    // Rows that are not selectable locations are left untouched.
                    if (item is CertificationLocationSelectionViewModel.CertificationSelectableLocations location)
                        location.Selected = false;
                }
            }
        }
    }
}
