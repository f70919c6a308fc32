// Stand-in for Telerik UI for WPF: the data grid (RadGridView, RadTreeListView), its columns,
// descriptors, commands and event arguments, and the pager, written from QuaveTix's callers and XAML.
// The grid keeps its columns, items, selection, filters and sort, and applies filters, sort and the
// search text to the items it holds. There is no template: rows are not drawn, so scrolling and row
// editing do nothing here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>Named by a using alias only; the grids' SelectionMode is WPF's.</summary>
    public enum GridViewSelectionMode
    {
    }

    /// <summary>The added and removed items of a grid selection change.</summary>
    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    public static class RadGridViewCommands
    {
        /// <summary>Filters a grid's items to those whose column values contain the text (the parameter).</summary>
        public static ICommand SearchByText { get; } = new RoutedUICommand("Search by text", nameof(SearchByText), typeof(RadGridViewCommands));
    }

    /// <summary>
    /// The base of the grids: items (ItemsControl), columns, selection, filter and sort descriptors.
    /// Items shows the source filtered by FilterDescriptors, the columns' filters and the search
    /// text (where the source's view can filter), in the order of SortDescriptors.
    /// </summary>
    public abstract class DataControl : ItemsControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(DataControl));

        private bool synchronizingSelection;
        private string searchText;

        protected DataControl()
        {
            Columns = new GridViewColumnCollection(this);
            SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            FilterDescriptors.CollectionChanged += (sender, e) => RefreshFilter();
            SortDescriptors.CollectionChanged += (sender, e) => ApplySort();
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.SearchByText, (sender, e) => Search(e.Parameter as string)));
            CommandBindings.Add(new CommandBinding(GridViewSearchPanelCommands.ClearSearchValue, (sender, e) => Search(null)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public GridViewColumnCollection Columns { get; }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;

        public ObservableCollection<FilterDescriptor> FilterDescriptors { get; } = new ObservableCollection<FilterDescriptor>();

        public ObservableCollection<SortDescriptorBase> SortDescriptors { get; } = new ObservableCollection<SortDescriptorBase>();

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            RefreshFilter();
            ApplySort();
        }

        internal void AddColumn(GridViewColumn column)
        {
            // As a logical child the column inherits the grid's DataContext for its bindings.
            if (column.Parent == null)
            {
                AddLogicalChild(column);
            }
        }

        internal void RemoveColumn(GridViewColumn column)
        {
            if (column.Parent == this)
            {
                RemoveLogicalChild(column);
            }
        }

        internal void RefreshFilter()
        {
            if (!Items.CanFilter)
            {
                // A view without predicate filtering (e.g. over a DataView) shows every item.
                return;
            }
            var columnFilters = Columns.OfType<GridViewDataColumn>().Where(column => column.ColumnFilterDescriptor.IsActive).ToList();
            if (FilterDescriptors.Count == 0 && columnFilters.Count == 0 && string.IsNullOrEmpty(searchText))
            {
                Items.Filter = null;
                return;
            }
            Items.Filter = item => FilterDescriptors.All(filter => filter.SatisfiesFilter(item))
                && columnFilters.All(column => column.ColumnFilterDescriptor.SatisfiesFilter(item))
                && MatchesSearch(item);
        }

        private bool MatchesSearch(object item)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                return true;
            }
            return Columns.OfType<GridViewBoundColumnBase>()
                .Where(column => column.IsVisible)
                .Select(column => OperatorValueFilterDescriptorBase.GetMemberValue(item, column.GetDataMemberName()))
                .Any(value => (Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty)
                    .IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void Search(string text)
        {
            searchText = text;
            RefreshFilter();
        }

        private void ApplySort()
        {
            if (!Items.CanSort)
            {
                return;
            }
            using (Items.DeferRefresh())
            {
                Items.SortDescriptions.Clear();
                foreach (var sort in SortDescriptors)
                {
                    if (!string.IsNullOrEmpty(sort.SortMember))
                    {
                        Items.SortDescriptions.Add(new SortDescription(sort.SortMember, sort.SortDirection));
                    }
                }
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DataControl)d;
            if (control.synchronizingSelection)
            {
                return;
            }
            var removed = control.SelectedItems.ToList();
            control.synchronizingSelection = true;
            try
            {
                control.SelectedItems.Clear();
                if (e.NewValue != null)
                {
                    control.SelectedItems.Add(e.NewValue);
                }
            }
            finally
            {
                control.synchronizingSelection = false;
            }
            var added = e.NewValue == null ? new List<object>() : new List<object> { e.NewValue };
            control.SelectionChanged?.Invoke(control, new SelectionChangeEventArgs(removed.Except(added).ToList(), added.Except(removed).ToList()));
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (synchronizingSelection)
            {
                return;
            }
            synchronizingSelection = true;
            try
            {
                SetCurrentValue(SelectedItemProperty, SelectedItems.FirstOrDefault());
            }
            finally
            {
                synchronizingSelection = false;
            }
            var added = e.NewItems?.Cast<object>().ToList() ?? new List<object>();
            var removed = e.OldItems?.Cast<object>().ToList() ?? new List<object>();
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(removed, added));
        }
    }

    /// <summary>The data grid.</summary>
    public class RadGridView : DataControl
    {
        public static readonly DependencyProperty ShowSearchPanelProperty =
            DependencyProperty.Register(nameof(ShowSearchPanel), typeof(bool), typeof(RadGridView),
                new PropertyMetadata(false, OnShowSearchPanelChanged));

        public ObservableCollection<GridViewColumnGroup> ColumnGroups { get; } = new ObservableCollection<GridViewColumnGroup>();

        public bool ShowGroupPanel { get; set; } = true;

        public int LeftFrozenColumnCount { get; set; }

        public DataLoadMode DataLoadMode { get; set; }

        public Style RowStyle { get; set; }

        public Style AlternateRowStyle { get; set; }

        public bool ShowSearchPanel
        {
            get => (bool)GetValue(ShowSearchPanelProperty);
            set => SetValue(ShowSearchPanelProperty, value);
        }

        /// <summary>The row being edited. Rows are not drawn here, so no row is ever in edit mode.</summary>
        public GridViewRow RowInEditMode => null;

        public event EventHandler<VisibilityChangedEventArgs> SearchPanelVisibilityChanged;

        /// <summary>Raised after the user sorts by a column header (no headers are drawn here).</summary>
        public event EventHandler<EventArgs> Sorted;

        /// <summary>Raised when the user starts a new row (no new-row UI is drawn here).</summary>
        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        /// <summary>Raised when the user commits a row edit (no row editor is drawn here).</summary>
        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        /// <summary>Scrolls to an item. Rows are not drawn here, so there is nothing to scroll.</summary>
        public void ScrollIntoView(object dataItem)
        {
        }

        /// <summary>Scrolls to an item index. Rows are not drawn here, so there is nothing to scroll.</summary>
        public void ScrollIndexIntoView(int index)
        {
        }

        /// <summary>Starts editing the current row. Rows are not drawn here, so no edit starts (false).</summary>
        public bool BeginEdit()
        {
            return false;
        }

        private static void OnShowSearchPanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (RadGridView)d;
            grid.SearchPanelVisibilityChanged?.Invoke(grid, new VisibilityChangedEventArgs((bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));
        }
    }

    /// <summary>A grid of a hierarchy: each item's children come from the child table definitions.</summary>
    public class RadTreeListView : DataControl
    {
        public ObservableCollection<TreeListViewTableDefinition> ChildTableDefinitions { get; } = new ObservableCollection<TreeListViewTableDefinition>();
    }

    /// <summary>Where a tree list item's children come from (ItemsSource, bound per item).</summary>
    public class TreeListViewTableDefinition : DependencyObject
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(TreeListViewTableDefinition));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }

    /// <summary>The columns of a grid, also found by unique name.</summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        private readonly DataControl owner;

        internal GridViewColumnCollection(DataControl owner)
        {
            this.owner = owner;
        }

        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(column => column.UniqueName == uniqueName);

        public void AddRange(IEnumerable<GridViewColumn> columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        protected override void InsertItem(int index, GridViewColumn item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.AddColumn(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            owner.RemoveColumn(item);
            item.Owner = null;
            owner.RefreshFilter();
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items)
            {
                owner.RemoveColumn(item);
                item.Owner = null;
            }
            owner.RefreshFilter();
        }
    }

    /// <summary>A grid column: header, footer, cell template, visibility and order.</summary>
    public class GridViewColumn : FrameworkContentElement, IExportableColumn
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridViewColumn));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));

        private string uniqueName;

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public object Footer { get; set; }

        public DataTemplate CellTemplate { get; set; }

        public int DisplayIndex { get; set; }

        /// <summary>The column's key in the grid's Columns; a bound column defaults to its data member name.</summary>
        public string UniqueName
        {
            get => uniqueName ?? DefaultUniqueName;
            set => uniqueName = value;
        }

        public string ColumnGroupName { get; set; }

        public DataGridLength Width { get; set; } = DataGridLength.Auto;

        public bool IsFilterable { get; set; } = true;

        public bool IsReadOnly { get; set; }

        internal DataControl Owner { get; set; }

        internal virtual string DefaultUniqueName => null;

        /// <summary>Whether the user may sort by this column: a column with a data member can.</summary>
        public virtual bool CanSort()
        {
            return !string.IsNullOrEmpty(DefaultUniqueName);
        }
    }

    /// <summary>A column bound to a member of each item.</summary>
    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        public string DataFormatString { get; set; }

        /// <summary>The path of the bound member.</summary>
        public string GetDataMemberName()
        {
            return DataMemberBinding?.Path?.Path;
        }

        internal override string DefaultUniqueName => GetDataMemberName();
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public GridViewDataColumn()
        {
            ColumnFilterDescriptor = new ColumnFilterDescriptor(this);
        }

        /// <summary>The column's own filter, applied by the grid on the column's member.</summary>
        public ColumnFilterDescriptor ColumnFilterDescriptor { get; }
    }

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>A named group of columns with a common header.</summary>
    public class GridViewColumnGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridViewColumnGroup));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }

    /// <summary>A column's filter: its first condition (FieldFilter.Filter1) tests the column's member.</summary>
    public class ColumnFilterDescriptor
    {
        private readonly GridViewBoundColumnBase column;

        internal ColumnFilterDescriptor(GridViewBoundColumnBase column)
        {
            this.column = column;
            FieldFilter = new FieldFilterDescriptor(this);
        }

        public FieldFilterDescriptor FieldFilter { get; }

        internal bool IsActive => FieldFilter.Filter1.Value != null;

        /// <summary>Removes the condition, so every item passes.</summary>
        public void Clear()
        {
            FieldFilter.Filter1.Reset();
        }

        internal bool SatisfiesFilter(object item) =>
            FieldFilter.Filter1.Matches(OperatorValueFilterDescriptorBase.GetMemberValue(item, column.GetDataMemberName()));

        internal void Changed()
        {
            column.Owner?.RefreshFilter();
        }
    }

    public class FieldFilterDescriptor
    {
        internal FieldFilterDescriptor(ColumnFilterDescriptor owner)
        {
            Filter1 = new ColumnConditionFilterDescriptor(owner);
        }

        public OperatorValueFilterDescriptorBase Filter1 { get; }
    }

    /// <summary>A column's condition; each change re-filters the grid.</summary>
    internal class ColumnConditionFilterDescriptor : OperatorValueFilterDescriptorBase
    {
        private readonly ColumnFilterDescriptor owner;

        public ColumnConditionFilterDescriptor(ColumnFilterDescriptor owner)
        {
            this.owner = owner;
        }

        protected override void OnChanged()
        {
            owner.Changed();
        }
    }

    /// <summary>
    /// A pager: PageIndex, PageSize, the ItemCount it pages and the PageCount that gives. Paging the
    /// Source itself is not rebuilt here; the callers page their queries.
    /// </summary>
    public class RadDataPager : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(IEnumerable), typeof(RadDataPager));

        private int pageIndex;

        public IEnumerable Source
        {
            get => (IEnumerable)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public int PageSize { get; set; }

        public int ItemCount { get; set; }

        public int PageCount => PageSize > 0 ? (ItemCount + PageSize - 1) / PageSize : 1;

        public int PageIndex
        {
            get => pageIndex;
            set
            {
                if (pageIndex == value)
                {
                    return;
                }
                pageIndex = value;
                PageIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler PageIndexChanged;
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>A column as the exporter sees it.</summary>
    public interface IExportableColumn
    {
    }

    public enum DataLoadMode
    {
        Synchronous,
        Asynchronous,
    }

    /// <summary>A grid row. Rows are not drawn here; the type is what row lookups test for.</summary>
    public class GridViewRow : Control
    {
        public bool IsSelected { get; set; }
    }

    public class GridViewAddingNewEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>The edited item and the values its cells had before the edit, by column name.</summary>
    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public GridViewRowEditEndedEventArgs(object newData, IDictionary<string, object> oldValues)
        {
            NewData = newData;
            OldValues = oldValues;
        }

        public object NewData { get; }

        public IDictionary<string, object> OldValues { get; }
    }

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(Visibility newVisibility)
        {
            NewVisibility = newVisibility;
        }

        public Visibility NewVisibility { get; }
    }

    /// <summary>Sorts by a grid column's data member.</summary>
    public class ColumnSortDescriptor : SortDescriptorBase
    {
        public GridViewColumn Column { get; set; }

        internal override string SortMember => (Column as GridViewBoundColumnBase)?.GetDataMemberName();
    }
}

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    /// <summary>The grid's search box (not drawn here).</summary>
    public class GridViewSearchPanel : Control
    {
    }

    public static class GridViewSearchPanelCommands
    {
        /// <summary>Clears a grid's search text.</summary>
        public static ICommand ClearSearchValue { get; } = new RoutedUICommand("Clear search", nameof(ClearSearchValue), typeof(GridViewSearchPanelCommands));
    }
}
