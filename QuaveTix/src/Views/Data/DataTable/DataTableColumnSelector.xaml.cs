/*
 * Collapsible two-grid picker for data table columns, fed by an ObservableCollection of
 * ColumnSelectionItem set as DataContext. Each DataContext change resets the selection, hides the
 * control when there is nothing to pick, and fills a filter combo box from the items'
 * comma-separated FilterText. Rows selected in the available grid are mirrored into the selected
 * grid, and rows deselected there are removed from the available grid's selection, so the
 * available grid's selection is what both grids reflect. Search boxes and the filter combo narrow
 * what the grids show, and the header toggles both grids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.Fonts;
using QuaveTix.ViewModels.DataTables;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace QuaveTix.Views.Data.DataTable
{
    /// <summary>
    /// Interaction logic for DataTableColumnSelector.xaml
    /// </summary>
    public partial class DataTableColumnSelector : UserControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(DataTableColumnSelector), new PropertyMetadata(null));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Null when DataContext is not an ObservableCollection&lt;ColumnSelectionItem&gt;; the
        /// handlers below treat that like an empty list.
        /// </summary>
        public IReadOnlyCollection<ColumnSelectionItem> AvailableColumnSelectionItems
        {
            get { return this.DataContext as ObservableCollection<ColumnSelectionItem>; }
        }

        public IReadOnlyCollection<ColumnSelectionItem> SelectedColumnSelectionItems
        {
            get
            {
                // Builds a new list on each call, so the result is a snapshot that later selection
                // changes do not alter.
                return this.AvailableItemsGridView.SelectedItems.OfType<ColumnSelectionItem>().ToList();
            }
        }

        public DataTableColumnSelector()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Selection is cleared first so columns picked under a previous DataContext do not
            // carry over.
            this.AvailableItemsGridView.SelectedItems.Clear();
            if (this.AvailableColumnSelectionItems == null || !this.AvailableColumnSelectionItems.Any())
            {
                this.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Visibility = Visibility.Visible;

                bool anyFilterText = this.AvailableColumnSelectionItems.Any((availableColumnSelectionItem) => { return availableColumnSelectionItem.FilterText != null; });
                if (anyFilterText == true)
                {
                    // Example: FilterText values "{Pressure},{Temp}" and "{Temp}" split into
                    // "{Pressure}", "{Temp}" and "{Temp}". Blank pieces are dropped and one
                    // "{Temp}" is kept. The braces are then stripped and the rest sorted, giving
                    // Pressure and Temp.
                    var filters = this.AvailableColumnSelectionItems
                        .Where((availableColumnSelectionItem) => { return availableColumnSelectionItem.FilterText != null; })
                        .SelectMany((availableColumnSelectionItem) => { return availableColumnSelectionItem.FilterText.Split(','); })
                        .Where((filterItem) => { return !string.IsNullOrWhiteSpace(filterItem); })
                        .Distinct()
                        .Select((filterItem) => { return filterItem.Replace("{", string.Empty).Replace("}", string.Empty); })
                        .Select((filterItem) => { return filterItem; })
                        .OrderBy((filterItem) => { return filterItem; })
                        .ToList();

                    this.ComboBoxFilters.ItemsSource = filters;
                    // With filters shown, both grids may grow to 400; without them, they stop at
                    // 218.
                    this.AvailableItemsGridView.MaxHeight = 400;
                    this.SelectedItemsGridView.MaxHeight = 400;
                }
                else
                {
                    this.AvailableItemsGridView.MaxHeight = 218;
                    this.SelectedItemsGridView.MaxHeight = 218;
                }
            }
        }

        /// <summary>
        /// Rebinds the selected grid to a fresh snapshot of the available grid's selection and
        /// marks every row there selected. A non-empty selection also opens a collapsed control.
        /// </summary>
        private void AvailableColumnSelectionItems_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            IReadOnlyCollection<ColumnSelectionItem> selectedColumnSelectionItems = this.SelectedColumnSelectionItems;
            this.SelectedItemsGridView.ItemsSource = selectedColumnSelectionItems;
            foreach (ColumnSelectionItem selectedColumnSelectionItem in selectedColumnSelectionItems)
            {
                this.SelectedItemsGridView.SelectedItems.Add(selectedColumnSelectionItem);
            }

            if (selectedColumnSelectionItems.Any() && this.AvailableItemsGridView.Visibility == Visibility.Collapsed)
            {
                ExpandControl();
            }
        }

        private void SelectedColumnSelectionItems_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Only removals matter here. The additions made by the handler above carry no removed
            // items and stop at this return, while a row the user deselects is dropped from the
            // available grid's selection.
            if (e.RemovedItems == null || !e.RemovedItems.Any())
            {
                return;
            }

            foreach (ColumnSelectionItem columnSelectionItem in e.RemovedItems.OfType<ColumnSelectionItem>())
            {
                this.AvailableItemsGridView.SelectedItems.Remove(columnSelectionItem);
            }
        }

        public void ExpandControl()
        {
            this.AvailableItemsGridView.Visibility = Visibility.Visible;
            this.SelectedItemsGridView.Visibility = Visibility.Visible;
            this.ExpandCollapseIcon.Icon = MaterialIcon.chevron_down;
        }

        public void CollapseControl()
        {
            this.AvailableItemsGridView.Visibility = Visibility.Collapsed;
            this.SelectedItemsGridView.Visibility = Visibility.Collapsed;
            this.ExpandCollapseIcon.Icon = MaterialIcon.chevron_right;
        }

        private void HeaderBar_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The available grid's visibility stands for the state of both grids, because Expand
            // and Collapse always set the two together.
            if (this.AvailableItemsGridView.Visibility == Visibility.Visible)
            {
                CollapseControl();
            }
            else
            {
                ExpandControl();
            }
        }

        private void SearchTextAvailableItems_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs the grid's search-by-text command on the available grid with the box's text;
            // the query is null when the event source is not a RadWatermarkTextBox.
            string query = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(query, this.AvailableItemsGridView);
        }

        private void SearchTextSelectedItems_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string query = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(query, this.SelectedItemsGridView);
        }

        private void Filter_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var currentColumnFilterDescriptor = this.ColumnFilterText.ColumnFilterDescriptor;
            // The descriptor is cleared first so that choosing no filter leaves the column
            // unfiltered. A choice of Temp sets a case-sensitive Contains match on "}Temp{": in
            // the interpolated string, each doubled brace emits one literal brace.
            currentColumnFilterDescriptor.Clear();

            if (this.ComboBoxFilters.SelectedValue == null)
            {
                return;
            }

            currentColumnFilterDescriptor.FieldFilter.Filter1.Operator = FilterOperator.Contains;
            currentColumnFilterDescriptor.FieldFilter.Filter1.IsCaseSensitive = true;
            currentColumnFilterDescriptor.FieldFilter.Filter1.Value = $"}}{this.ComboBoxFilters.SelectedValue}{{";
        }
    }
}
