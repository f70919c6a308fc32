// Stand-in for Telerik UI for WPF: tab control and navigation view, written from QuaveTix's callers
// and XAML.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    /// <summary>The added and removed items of a selection change; Handled on a preview cancels it.</summary>
    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, IList removedItems, IList addedItems)
            : base(routedEvent, removedItems, addedItems)
        {
        }
    }

    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    /// <summary>
    /// Tabs (RadTabItem children). Setting SelectedItem first raises PreviewSelectionChanged (a handler
    /// that sets Handled keeps the old tab), then marks the tab selected and raises SelectionChanged.
    /// As tabs are added with nothing selected, the tab marked IsSelected, else the first, is selected.
    /// Its events carry RadSelectionChangedEventArgs, so it is an ItemsControl with its own selection
    /// rather than a WPF TabControl, whose SelectionChanged has another handler type.
    /// </summary>
    public class RadTabControl : ItemsControl
    {
        public static readonly RoutedEvent PreviewSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(PreviewSelectionChanged), RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTabControl));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTabControl));

        private object selectedItem;

        public event RadSelectionChangedEventHandler PreviewSelectionChanged
        {
            add => AddHandler(PreviewSelectionChangedEvent, value);
            remove => RemoveHandler(PreviewSelectionChangedEvent, value);
        }

        public event RadSelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        public object SelectedItem
        {
            get => selectedItem;
            set => Select(value);
        }

        internal void Select(object item)
        {
            if (Equals(selectedItem, item))
            {
                return;
            }
            var removed = selectedItem == null ? new object[0] : new[] { selectedItem };
            var added = item == null ? new object[0] : new[] { item };
            var preview = new RadSelectionChangedEventArgs(PreviewSelectionChangedEvent, removed, added);
            RaiseEvent(preview);
            if (preview.Handled)
            {
                (item as RadTabItem)?.SetCurrentValue(RadTabItem.IsSelectedProperty, false);
                return;
            }
            var previous = selectedItem as RadTabItem;
            selectedItem = item;
            previous?.SetCurrentValue(RadTabItem.IsSelectedProperty, false);
            (item as RadTabItem)?.SetCurrentValue(RadTabItem.IsSelectedProperty, true);
            RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, removed, added));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (selectedItem == null && Items.Count > 0)
            {
                // The first tab (or the one marked selected) is selected as tabs are added, without
                // selection events, so a page can read its selected tab before it is loaded.
                selectedItem = Items.OfType<RadTabItem>().FirstOrDefault(tab => tab.IsSelected) ?? Items[0];
                (selectedItem as RadTabItem)?.SetCurrentValue(RadTabItem.IsSelectedProperty, true);
            }
            else if (selectedItem != null && !Items.Contains(selectedItem))
            {
                Select(Items.Count > 0 ? Items[0] : null);
            }
        }
    }

    /// <summary>A tab: its header, content, and whether it is the selected one.</summary>
    public class RadTabItem : HeaderedContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(RadTabItem),
                new PropertyMetadata(false, OnIsSelectedChanged));

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tab = (RadTabItem)d;
            if ((bool)e.NewValue && LogicalTreeHelper.GetParent(tab) is RadTabControl owner)
            {
                owner.Select(tab);
            }
        }
    }

    /// <summary>A navigation list (a Selector over its items) beside a content area.</summary>
    [ContentProperty(nameof(Content))]
    public class RadNavigationView : Selector
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(Content), typeof(object), typeof(RadNavigationView),
                new PropertyMetadata(null, OnContentChanged));

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        // The content is a logical child, so its pages inherit the view's DataContext and resources.
        protected override IEnumerator LogicalChildren => LogicalChildrenWithContent();

        private IEnumerator LogicalChildrenWithContent()
        {
            var items = base.LogicalChildren;
            while (items != null && items.MoveNext())
            {
                yield return items.Current;
            }
            if (Content != null)
            {
                yield return Content;
            }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (RadNavigationView)d;
            if (e.OldValue != null)
            {
                view.RemoveLogicalChild(e.OldValue);
            }
            if (e.NewValue != null)
            {
                view.AddLogicalChild(e.NewValue);
            }
        }
    }
}
