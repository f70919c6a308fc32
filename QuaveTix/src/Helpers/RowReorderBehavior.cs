using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Lets the user drag a row of a grid onto a row of the target grid to move it there. The
    /// item is moved in the target's ItemsSource (an IList); then DragDropCompleted is raised on
    /// the source grid, its data holding a DropIndicationDetails under "DropDetails" (target and
    /// index stay null when the drag is given up), for handlers that follow the move.
    /// </summary>
    public static class RowReorderBehavior
    {
        private static readonly DependencyProperty DragStartProperty = DependencyProperty.RegisterAttached("DragStart", typeof(Point?), typeof(RowReorderBehavior));

        public static void SetIsEnabled(RadGridView grid, bool value, RadGridView target)
        {
            grid.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            grid.PreviewMouseMove -= OnPreviewMouseMove;
            target.Drop -= OnDrop;
            target.AllowDrop = value;

            if (!value)
                return;

            grid.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            grid.PreviewMouseMove += OnPreviewMouseMove;
            target.Drop += OnDrop;
        }

        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var grid = (RadGridView)sender;
            grid.SetValue(DragStartProperty, e.GetPosition(grid));
        }

        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            var grid = (RadGridView)sender;
            var start = (Point?)grid.GetValue(DragStartProperty);
            if (e.LeftButton != MouseButtonState.Pressed || start == null)
                return;

            var moved = e.GetPosition(grid) - start.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            grid.ClearValue(DragStartProperty);
            var draggedItem = RowItem(grid, e.OriginalSource);
            if (draggedItem == null)
                return;

            var data = new DataObject("DropDetails", new DropIndicationDetails { DraggedFromSource = grid, CurrentDraggedItem = draggedItem });
            // Returns once the row is dropped or the drag is given up.
            DragDrop.DoDragDrop(grid, data, DragDropEffects.Move);
            grid.RaiseEvent(new DragDropCompletedEventArgs(DragDropManager.DragDropCompletedEvent, grid, data));
        }

        private static void OnDrop(object sender, DragEventArgs e)
        {
            var target = (RadGridView)sender;
            if (!(e.Data.GetData("DropDetails") is DropIndicationDetails details) || !(target.ItemsSource is IList items))
                return;

            var oldIndex = items.IndexOf(details.CurrentDraggedItem);
            var newIndex = items.IndexOf(RowItem(target, e.OriginalSource));
            if (oldIndex < 0 || newIndex < 0)
                return;

            items.RemoveAt(oldIndex);
            items.Insert(newIndex, details.CurrentDraggedItem);
            details.DraggedToTarget = target;
            details.DropIndex = newIndex;
        }

        /// <summary>
        /// The grid item under the element the mouse is on, or null.
        /// </summary>
        private static object RowItem(RadGridView grid, object originalSource)
        {
            var item = (originalSource as FrameworkElement)?.DataContext ?? (originalSource as FrameworkContentElement)?.DataContext;
            return item != null && grid.Items.Contains(item) ? item : null;
        }
    }
}
