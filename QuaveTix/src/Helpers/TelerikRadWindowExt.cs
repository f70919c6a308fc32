using QuaveTix.Controls;
using QuaveTix.Settings;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace QuaveTix.Helpers
{
    public static class TelerikRadWindowExt
    {
        /// <summary>
        /// Shows a rad window in taskbar as a standard win32 application.
        /// </summary>
        public static void ShowInTaskBar(this Telerik.Windows.Controls.RadWindow radWindow)
        {
            // Show comes first so that the RadWindow sits in a host Window that ParentOfType can
            // find.
            radWindow.Show();
            var window = (radWindow).ParentOfType<Window>();
            window.ShowInTaskbar = true;
            // Header must not be null, and Icon must be null or an Image, or these lines throw.
            window.Title = radWindow.Header.ToString();
            window.Icon = ((Image)radWindow.Icon)?.Source;
        }


        /// <summary>
        /// shows the users control in an overlay menu on top of the main window
        /// </summary>
        public static void ShowConfirmationDialogOverlay(this ConfirmationDialog confirmationDialogForOverlay, Action callback = null, bool showDontShowAgainOption = false)
        {
            // If the main window's content is not an ApexConfigManagerWindow, nothing is shown and
            // the callback never runs.
            var mainWindow = Application.Current.MainWindow?.Content as Views.ApexConfigManager.ApexConfigManagerWindow;

            if (mainWindow == null)
                return;

            // Saved answers are keyed by message text, so dialogs with the same text share one
            // choice.
            var preselectedResult = showDontShowAgainOption ? SettingsService.Current.GetConfirmationDialogPreselectedDialogResult(confirmationDialogForOverlay.MessageText) : null;

            // With a saved answer, the dialog is never shown: Result is set and the callback runs
            // at once.
            if (preselectedResult.HasValue)
            {
                confirmationDialogForOverlay.Result = preselectedResult.Value;

                callback?.Invoke();
            }
            else
            {
                if (showDontShowAgainOption)
                    confirmationDialogForOverlay.CheckBoxDontShowAgain.Visibility = Visibility.Visible;

                // The answer is stored only when the box is ticked, under the message text as it
                // is at close time.
                confirmationDialogForOverlay.CallbackOnClose = () => 
                {
                    if(showDontShowAgainOption)
                    {
                        if(confirmationDialogForOverlay.CheckBoxDontShowAgain.IsChecked == true)
                            SettingsService.Current.SetConfirmationDialogPreselectedDialogResult(confirmationDialogForOverlay.MessageText, confirmationDialogForOverlay.Result);
                    }
                    confirmationDialogForOverlay.HideOverlay();
                };
                
                mainWindow.MainOverlay.ShowOverlay(confirmationDialogForOverlay, callback);
            }
        }

        /// <summary>
        /// shows the users control in an overlay menu on top of the main window
        /// </summary>
        public static void ShowOverlay(this UserControl controlForOverlay, Action callback = null)
        {
            var mainWindow = Application.Current.MainWindow?.Content as Views.ApexConfigManager.ApexConfigManagerWindow;

            if (mainWindow == null)
                return;

            mainWindow.MainOverlay.ShowOverlay(controlForOverlay, callback);
        }



        /// <summary>
        /// shows the users control in an overlay menu on top of the main window
        /// </summary>
        public static async Task<bool>  ShowTaskOverlay(this LorledorTaskOverlay controlForOverlay)
        {
            var mainWindow = Application.Current.MainWindow?.Content as Views.ApexConfigManager.ApexConfigManagerWindow;

            if (mainWindow == null)
                return false;

            mainWindow.MainOverlay.ShowOverlay(controlForOverlay, null);
            // The overlay stays up until TaskCompletion completes; false comes only from the
            // missing main window above.
            var result = await controlForOverlay.TaskCompletion;
            controlForOverlay.HideOverlay();

            return result;
        }

        /// <summary>
        /// hides the overlay control
        /// </summary>
        public static void HideOverlay(this UserControl controlForOverlay)
        {
            var mainWindow = Application.Current.MainWindow?.Content as Views.ApexConfigManager.ApexConfigManagerWindow;

            if (mainWindow == null)
                return;

            mainWindow.MainOverlay.HideOverlay(controlForOverlay);
        }


        /// <summary>
        /// Shows a rad window as a modal window dialog. It needs to be called after initialization.
        /// This function can be used to display an error before the window is shown (constructor).
        /// </summary>
        public static void ShowDialogWithParent(this Telerik.Windows.Controls.RadWindow dialog, Telerik.Windows.Controls.RadWindow parent)
        {
            ShowDialogWithParent(dialog, (parent).ParentOfType<Window>());
        }

        public static void ShowDialogWithParent(this Telerik.Windows.Controls.RadWindow dialog, UserControl parent)
        {
            ShowDialogWithParent(dialog, (parent).ParentOfType<Window>());
        }

        /// <summary>
        /// The owner is set before CenterOwner so the dialog is placed over that window; ShowDialog
        /// blocks until it closes.
        /// </summary>
        private static void ShowDialogWithParent(Telerik.Windows.Controls.RadWindow dialog, Window parent)
        {
            dialog.Owner = parent;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dialog.ShowDialog();
        }
    }
}
