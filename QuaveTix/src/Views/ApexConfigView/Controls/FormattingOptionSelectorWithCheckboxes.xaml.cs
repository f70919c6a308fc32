/*
 * Keeps an ordered list of chosen CSV fields in step with a Telerik grid that shows every
 * available field as a checkable, reorderable row. SetDataSource has to run first: it stores the
 * caller's selected collection and fills the grid with wrapper rows, placing the checked rows in
 * selection order. After that, the checkbox handlers insert or remove fields in
 * SelectedFormattingOptions, and the drag-drop handler moves them. Each handler works out the
 * target position from where the row sits among the grid's checked rows. The handlers edit the
 * collection the caller passed, so their changes land there rather than in a copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;

namespace QuaveTix.Views.ApexConfigView.Controls
{
    public partial class FormattingOptionSelectorWithCheckboxes : INotifyPropertyChanged
    {
        private ObservableCollection<CsvField> _selectedFormattingOptions;
        /// <summary>
        /// Holds the caller's collection by reference, as assigned in SetDataSource; the handlers
        /// below mutate it in place.
        /// </summary>
        public ObservableCollection<CsvField> SelectedFormattingOptions
        {
            get => _selectedFormattingOptions;
            set => SetValue(ref _selectedFormattingOptions, value, nameof(SelectedFormattingOptions));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FormattingOptionSelectorWithCheckboxes()
        {
            InitializeComponent();
            // Lets users drag rows to reorder the grid; the completed-drop handler then copies
            // that move into SelectedFormattingOptions.
            RowReorderBehavior.SetIsEnabled(SelectedFormattingOptionsGridView, true, SelectedFormattingOptionsGridView);
            DragDropManager.AddDragDropCompletedHandler(SelectedFormattingOptionsGridView, OnDragDropCompleted);
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // Ignores drops that did not land on a target with an index, drags of unchecked rows
            // (their position has no place in the selection order), and a grid whose source is not
            // the wrapper collection that SetDataSource sets.
            if (!(DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") is DropIndicationDetails dropDetails)
                || dropDetails.DraggedToTarget == null
                || dropDetails.DropIndex == null
                || !(dropDetails.CurrentDraggedItem is CsvFieldWithSelection draggedItem)
                || draggedItem.IsSelected == false
                || !(((DataControl)SelectedFormattingOptionsGridView).ItemsSource is ObservableCollection<CsvFieldWithSelection> itemListWithRows))
            {
                return;
            }

            // The dragged row's position among the checked rows in the grid's list, as it stands
            // when this handler runs, gives the new index; its position in
            // SelectedFormattingOptions gives the old one.
            var selectedRows = itemListWithRows.Where(cfs => cfs.IsSelected).ToList();
            var oldIndex = this.SelectedFormattingOptions.IndexOf(draggedItem.CsvField);
            var newIndex = selectedRows.IndexOf(draggedItem);
            if (newIndex == oldIndex)
            {
                return;
            }
            SelectedFormattingOptions.Move(oldIndex, newIndex);
        }

        public void SetDataSource(ObservableCollection<CsvField> availableFormattingOptions, ObservableCollection<CsvField> selectedFormattingOptions)
        {
            SelectedFormattingOptions = selectedFormattingOptions;
            // Appends selected fields that are missing from the available list (matched on type
            // and fieldName) so they still get a row. Numbers every entry by its place in that
            // combined list, and uses the selected instance over the available one when both
            // match.
            var availableAndMissingSelectedFormattingOptionsWithDefaultIndexes = availableFormattingOptions.Concat(
                        selectedFormattingOptions.Where(s => !availableFormattingOptions.Any(a => a.type == s.type && a.fieldName == s.fieldName)))
                    .Select((a, defaultIndex) => (selectedFormattingOption: selectedFormattingOptions.FirstOrDefault(s => s.type == a.type && s.fieldName == a.fieldName), availableFormattingOption: a, defaultIndex))
                    .Select(i => (option: i.selectedFormattingOption ?? i.availableFormattingOption, i.defaultIndex, selectedIndex: i.selectedFormattingOption == null ? null : (int?)selectedFormattingOptions.IndexOf(i.selectedFormattingOption)))
                    .ToList();
            // These are the slots that checked rows occupy in default order, sorted ascending.
            var selectedDefaultIndexes = availableAndMissingSelectedFormattingOptionsWithDefaultIndexes
                    .Where(a => a.selectedIndex != null)
                    .Select(s => s.defaultIndex)
                    .OrderBy(defaultIndex => defaultIndex)
                    .ToList();
            // Checked rows are dealt into those slots in selection order, while unchecked rows
            // keep their default place. Example: available A,B,C,D and selected C,A give slots 0
            // and 2; C takes slot 0 and A takes slot 2, so the rows read C,B,A,D.
            var orderedOptions = availableAndMissingSelectedFormattingOptionsWithDefaultIndexes.OrderBy(a => a.selectedIndex != null ? selectedDefaultIndexes[a.selectedIndex.Value] : a.defaultIndex);

            ((DataControl)SelectedFormattingOptionsGridView).ItemsSource = new ObservableCollection<CsvFieldWithSelection>(orderedOptions.Select(a => new CsvFieldWithSelection { CsvField = a.option, IsSelected = a.selectedIndex != null }));
        }

        private void SelectedFormattingOption_OnChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!(sender is CheckBox checkBox)
                || !(checkBox.DataContext is CsvFieldWithSelection csvFieldWithSelection)
                || !(((DataControl)SelectedFormattingOptionsGridView).ItemsSource is ObservableCollection<CsvFieldWithSelection> itemListWithRows))
            {
                return;
            }
            // Keeps a field that is already in the selection from being added a second time.
            if (SelectedFormattingOptions.Contains(csvFieldWithSelection.CsvField))
            {
                return;
            }

            // The row is matched explicitly as well as by IsSelected, so the index is correct
            // whether or not the binding has updated IsSelected yet. Example: with rows X
            // (checked), Y and Z (checked), checking Y gives X,Y,Z, so Y is inserted at index 1,
            // between X and Z.
            var itemsIncludeCheckedItems = itemListWithRows.Where(i => i == csvFieldWithSelection || i.IsSelected).ToList();
            var insertIndex = itemsIncludeCheckedItems.IndexOf(csvFieldWithSelection);
            if (!SelectedFormattingOptions.Contains(csvFieldWithSelection.CsvField))
            {
                SelectedFormattingOptions.Insert(insertIndex, csvFieldWithSelection.CsvField);
            }
        }

        private void SelectedFormattingOption_OnUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!(sender is CheckBox checkBox)
                || !(checkBox.DataContext is CsvFieldWithSelection unCheckedItem))
            {
                return;
            }

            // Resets the display name to fieldName, adding a unit suffix for the three
            // channel-norm types, before the field leaves the selection.
            unCheckedItem.CsvField.visibleName = unCheckedItem.CsvField.fieldName;
            switch (unCheckedItem.CsvField.type)
            {
                case "channelNormFt3":
                    unCheckedItem.CsvField.visibleName += "/ft³";
                    break;
                case "channelNormM3":
                    unCheckedItem.CsvField.visibleName += "/m³";
                    break;
                case "channelNormL":
                    unCheckedItem.CsvField.visibleName += "/L";
                    break;
            }
            SelectedFormattingOptions.Remove(unCheckedItem.CsvField);
        }

        /// <summary>
        /// Skips values equal to the current one. Otherwise it stores the new value and passes the
        /// old and new values, plus a callback that raises PropertyChanged, to
        /// PropertyChangedNotificationInterceptor.Intercept, leaving the raise to that call.
        /// </summary>
        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value))
            {
                return;
            }
            object before = field;
            field = value;
            OnPropertyChanged(propertyName, before, value);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
        }

        /// <summary>
        /// Represents one grid row: a field paired with its checkbox state, whose setters use the
        /// same change-notification path as the outer control.
        /// </summary>
        private class CsvFieldWithSelection : INotifyPropertyChanged
        {
            private CsvField _csvField;
            public CsvField CsvField
            {
                get => _csvField;
                set => SetValue(ref _csvField, value, nameof(CsvField));
            }

            private bool _isSelected;
            public bool IsSelected
            {
                get => _isSelected;
                set => SetValue(ref _isSelected, value, nameof(IsSelected));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void SetValue<T>(ref T field, T value, string propertyName)
            {
                if (Equals(field, value))
                {
                    return;
                }
                object before = field;
                field = value;
                OnPropertyChanged(propertyName, before, value);
            }

            protected void NotifyPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            protected void OnPropertyChanged(string propertyName, object before, object after)
            {
                PropertyChangedNotificationInterceptor.Intercept(this, () => NotifyPropertyChanged(propertyName), propertyName, before, after);
            }
        }
    }
}
