/*
 * Extension helpers: one shows an error message from application resources in a confirmation
 * overlay and then closes the control's window; the other finds the first visual descendant of a
 * type.
 */
using QuaveTix.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace QuaveTix.Helpers
{
    internal static class UserControlHelpers
    {
        public static void ErrorAndClose(this UserControl userControl)
        {
            Window window = userControl.ParentOfType<Window>();
            // No window means no message and no close.
            if(window != null)
            {
                new ConfirmationDialog
                {
                    MessageText = (string)System.Windows.Application.Current.TryFindResource("Error_Instrument_Communication_Failure")

                }.ShowConfirmationDialogOverlay();

                window.Close();
            }
        }

        public static T GetChildOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject == null) return null;

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);
                // The search is depth-first, so each child's whole subtree is searched before the
                // next sibling, and the first match in that order wins.
                var result = (child as T) ?? child.GetChildOfType<T>();

                if (result != null) return result;
            }
            return null;
        }
    }
}
