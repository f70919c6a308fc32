/*
 * Hosts the editable grid of locations for a GalriNorViewModelBase data context and routes add,
 * edit, delete, search and import actions to that view model. When the data context changes, the
 * grid's ItemsSource is rebound to Locations.Items. Validation is switched off on the old view
 * model's locations and on for the new one's. The toolbar, the grid's own new-row action and Enter
 * on the last row all add through AddNewLocation, which enforces the 2500 limit and selects the
 * new row. Each selection change then puts the grid into edit mode.
 */
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Locations;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using QuaveTix.Controls;
using QuaveTix.Helpers;

namespace QuaveTix.Views.ApexConfigView.Locations
{
    /// <summary>
    /// Interaction logic for LocationPanel.xaml
    /// </summary>
    public partial class LocationPanel : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Null when there is no DataContext or it is of another type; several handlers below guard
        /// it with null-conditional access.
        /// </summary>
        private GalriNorViewModelBase GalriNorViewModelBase => (DataContext as GalriNorViewModelBase);
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Construction

        public LocationPanel()
        {
            this.InitializeComponent();
            this.Locations.AddingNewDataItem += Locations_OnAddingNewDataItem;
            this.DataContextChanged += LocationPanel_DataContextChanged;
        }

        private void LocationPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Cannot bind to data context in Xaml, because GridView does not work with offline.
                // But we need notification of changes on add and delete, which the ItemsSource
                // with a binding will monitor automatically.
                this.Locations.SetBinding(DataControl.ItemsSourceProperty, new Binding(nameof(GalriNorViewModelBase.Locations) + "." + nameof(GalriNorViewModelBase.Locations.Items)));
            }
            else
            {
                this.Locations.ItemsSource = null;
            }
            // Propagate update to location view model.
            if (e.OldValue is GalriNorViewModelBase oldGalriNorViewModelBase && oldGalriNorViewModelBase.Locations != null)
            {
                // Locations of a view model that is no longer shown stop validating; the loop
                // below enables validation for the newly shown one.
                foreach (var location in oldGalriNorViewModelBase.Locations.Items)
                {
                    location.EnableValidation = false;
                }
            }
            if (e.NewValue is GalriNorViewModelBase newGalriNorViewModelBase && newGalriNorViewModelBase.Locations != null)
            {
                foreach (var location in newGalriNorViewModelBase.Locations.Items)
                {
                    location.EnableValidation = true;
                }
            }
        }
        #endregion

        #region Control Events

        private void Locations_OnAddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // We don't want GridView to handle adding new items, we'll do it on our own in AddNewLocation.
            e.Cancel = true;

            // Cancelling the grid's own insertion and calling AddNewLocation keeps the limit check
            // and the selection of the new row in one place.
            AddNewLocation();
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewLocation();
        }

        private void AddNewLocation(string locationName = null)
        {
            // At a count of 2500 or more, no location is created; the limit message is formatted
            // with 2500 and shown instead.
            if (GalriNorViewModelBase?.Locations.Count < 2500)
            {
                var newLocation = GalriNorViewModelBase.CreateLocation(locationName);
                // Selecting the new row raises SelectionChanged, whose handler calls BeginEdit, so
                // the new location opens straight into editing.
                this.Locations.SelectedItem = newLocation;
            }
            else
            {
                var message = string.Format(this.TryFindResource("Message_Error_Max_Locations") as string, 2500);
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = message });
            }
        }

        private void OnEdit(object sender, RoutedEventArgs e)
        {
            if (!this.Locations.HasItems)
                return;

            // With nothing selected, the first row is chosen so BeginEdit has a row to edit.
            this.Locations.SelectedItem ??= this.Locations.Items[0];

            this.Locations.BeginEdit();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            if (this.Locations.SelectedItems.Count == 0)
                return;

            // One selected row shows its name; several show the count followed by the
            // Header_Locations resource text.
            string details = this.Locations.SelectedItems.Count == 1 ? ((LocationViewModel)this.Locations.SelectedItems.Single()).Name :
                string.Format("{0} {1}", this.Locations.SelectedItems.Count, this.TryFindResource("Header_Locations")); ;

            ConfirmationDialog dialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format((string)this.TryFindResource("Message_Generic_Delete_Confirmation"), details)
            };

            // The callback runs after the dialog closes and reads SelectedItems at that moment;
            // any answer other than Yes leaves the locations untouched.
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(dialog, () =>
                    {
                        if (dialog.Result != System.Windows.Forms.DialogResult.Yes)
                            return;

                        if (this.DataContext is GalriNorViewModelBase galriNorViewModelBase)
                        {
                            // Iterate over a copy since deletions change the list.
                            foreach (var item in this.Locations.SelectedItems.ToList())
                            {
                                try
                                {
                                    galriNorViewModelBase.DeleteLocation(item as LocationViewModel);
                                }
                                catch (Exception exception)
                                {
                                    // A failure on one location is reported in its own error
                                    // dialog, and the loop goes on with the remaining selected
                                    // items.
                                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)
                                    {
                                        MessageText = exception.Message
                                    });
                                }
                            }
                        }
                    });
        }

        private void Locations_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter on the last row appends a new location, so repeated Enter presses keep
                // adding rows; on any other row this handler does nothing.
                if (this.Locations.SelectedItem == GalriNorViewModelBase?.Locations.Items.LastOrDefault())
                {
                    AddNewLocation();
                }
            }
        }

        private void LocationsSearchText_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Selection is cleared before filtering. The text is null when the event did not come
            // from a RadWatermarkTextBox. The search command is executed against this grid.
            this.Locations.SelectedItem = null;
            var text = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(text, this.Locations);
        }

        private void ImportLocationNames_OnClick(object sender, RoutedEventArgs e)
        {
            // Same 2500 check as AddNewLocation; the import window also checks the limit before
            // creating each name.
            if (GalriNorViewModelBase?.Locations.Count < 2500)
            {
                new LocationImportWindow(GalriNorViewModelBase).ShowDialogWithParent(this);
            }
            else
            {
                var message = string.Format(this.TryFindResource("Message_Error_Max_Locations") as string, 2500);
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog { MessageText = message });
            }
        }

        private void Locations_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Every selection change starts editing, including the one made in AddNewLocation and
            // the one made by focusing a row's text box.
            this.Locations.BeginEdit();
        }

        /// <summary>
        /// This is a subsitute to the single cell editor in XAML.
        /// </summary>
        private void LocationsTextBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focusing a text box inside a row selects that row's LocationViewModel, which starts
            // editing it through the selection handler; a sender whose DataContext is not a
            // LocationViewModel clears the selection.
            var locationViewModel = (sender as FrameworkElement)?.DataContext as LocationViewModel;
            this.Locations.SelectedItem = locationViewModel;
        }
        
        #endregion

        #region Property Changed

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Passes the raise to PropertyChangedNotificationInterceptor together with the before
            // and after values instead of raising the event directly.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }

        #endregion
    }
}
