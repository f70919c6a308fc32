/*
 * Hosts the preset list of the view model in the DataContext and keeps the panel's SelectedItem in
 * step with it. Adding goes through AddNewPreset, whether it comes from the grid's own new-row
 * action, the add button or Enter on the last valid preset, and it stops at 500 presets. Deleting
 * asks for confirmation first and then removes each selected preset through the view model. When
 * the DataContext changes, validation is switched off on the old presets and on for the new ones,
 * and the first preset is selected.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using BrivaTia.Helper.Data.JSON;
using QuaveTix.Annotations;
using QuaveTix.ViewModels;
using QuaveTix.Helpers;
using QuaveTix.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace QuaveTix.Views.ApexConfigView.Presets
{
    public partial class PresetPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backs SelectedItem with a default of null; the setter below raises change notifications
        /// through the interceptor.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(PresetPanel), new PropertyMetadata(null));

        public PresetPanel()
        {
            InitializeComponent();
            PresetsList.AddingNewDataItem += AddingNewDataItem;
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                // Assigning an equal value does nothing and raises no notification, which OnLoaded
                // depends on.
                if (Equals(SelectedItem, value))
                    return;

                var before = SelectedItem;
                SetValue(SelectedItemProperty, value);
                // The value is read back from the dependency property, so the interceptor receives
                // the value actually stored.
                var after = SelectedItem;
                OnPropertyChanged(nameof(SelectedItem), before, after);
            }
        }

        /// <summary>
        /// Null when the DataContext does not implement the interface; the add and delete paths
        /// dereference it without a check.
        /// </summary>
        private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Raising PropertyChanged is handed to the interceptor as a callback, together with
            // the old and new values.
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }

        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // The grid's own row insertion is cancelled so that new rows also go through the
            // 500-preset cap in AddNewPreset.
            e.Cancel = true;
            AddNewPreset();
        }

        private void AddNewPreset()
        {
            if (GalriNorViewModel.Presets.Count < 500)
            {
                var profile = GalriNorViewModel.CreatePreset();
                SelectedItem = profile;
                PresetsList.ScrollIntoView(SelectedItem);
                // The new preset is selected and scrolled into view before editing starts, so
                // editing opens on that row.
                PresetsList.BeginEdit();
            }
            else
            {
                var maxPresetConfirmationDialog = new ConfirmationDialog
                {
                    MessageText = string.Format(TryFindResource("Message_Error_Max_Presets") as string,
                        500)
                };
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(maxPresetConfirmationDialog);
            }
        }

        private void RemovePreset(PresetViewModel preset)
        {
            GalriNorViewModel.DeletePreset(preset);
            // After a deletion, a Selected == true filter is added to the location grid, but only
            // if that grid has no filter yet.
            if (!PresetSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors.Any())
                PresetSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors.Add(new FilterDescriptor("Selected", FilterOperator.IsEqualTo, true));
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewPreset();
        }

        private void OnDelete(object sender, RoutedEventArgs routedEventArgs)
        {
            if (PresetsList.SelectedItems.Count == 0)
                return;

            // One selection shows that preset's name; three selections show "3 " followed by the
            // Header_Presets resource.
            string message = PresetsList.SelectedItems.Count == 1
                ? ((PresetViewModel) PresetsList.SelectedItems.Single()).PresetName
                : $"{PresetsList.SelectedItems.Count} {TryFindResource("Header_Presets")}";

            var confirmationDialog = new ConfirmationDialog(buttons: System.Windows.Forms.MessageBoxButtons.YesNo, messageBoxIcon: System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format(TryFindResource("Message_Generic_Delete_Confirmation") as string, message)
            };

            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, () =>
            {
                if (confirmationDialog.Result != System.Windows.Forms.DialogResult.Yes)
                    return;

                // ToList takes a snapshot, so the loop does not depend on the live selection while
                // presets are being deleted.
                foreach (var item in PresetsList.SelectedItems.ToList())
                {
                    RemovePreset(item as PresetViewModel);
                }

            });
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.OldValue is IGalriNorViewModel oldViewModel && oldViewModel.Presets != null)
            {
                foreach (var preset in oldViewModel.Presets)
                {
                    preset.EnableValidation = false;
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is IGalriNorViewModel newViewModel && newViewModel.Presets != null)
            {
                foreach (var preset in newViewModel.Presets)
                {
                    preset.EnableValidation = true;
                }
            }

            // Runs after the validation toggles; it selects the first preset, or null when there
            // is no view model or no presets.
            SelectedItem = GalriNorViewModel?.Presets?.FirstOrDefault();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var selectedItem = SelectedItem;
            // Clearing the value and then restoring it gets past the equality guard in the setter,
            // so bindings are notified twice when the panel loads; if the value was null, both
            // assignments do nothing.
            SelectedItem = null;
            SelectedItem = selectedItem;
        }

        private void PresetsList_OnKeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = DataContext as GalriNorViewModelBase;
            if (e.Key == Key.Return)
            {
                if (SelectedItem is PresetViewModel presetViewModel && presetViewModel.PresetValid)
                {
                    // If the DataContext is not a GalriNorViewModelBase, viewModel is null and the
                    // comparison is false, so Enter adds nothing.
                    if (presetViewModel == viewModel?.Presets.Last())
                    {
                        AddNewPreset();
                    }
                }
            }
        }

        private void PresetsSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = (e.OriginalSource as Telerik.Windows.Controls.RadWatermarkTextBox)?.Text;

            (Telerik.Windows.Controls.RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(text, PresetsList);
        }
    }
}
