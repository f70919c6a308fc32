using QuaveTix.ViewModels.Instrument;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using Serilog;
using Telerik.Windows.Controls;
using System;

namespace QuaveTix.Views.InstrumentAuthentication
{
    /// <summary>
    /// Instrument Login Control
    /// </summary>
    public partial class GalriNorLoginControl
    {
        /// <summary>
        /// Use local authentication.
        /// Default value is true.
        /// </summary>
        public bool EnableLocalMode { get; set; } = true;
        
        /// <summary>
        /// Null until a login view model is set as the DataContext; the handlers below then fail on
        /// use.
        /// </summary>
        private GalriNorUserLoginViewModel ViewModel => this.DataContext as GalriNorUserLoginViewModel;
        
        /// <summary>
        /// Initializes and sets up UI
        /// </summary>
        public GalriNorLoginControl()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Listener for UI element
        /// Sends login credentials to instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            if (button == null) return;
            // Disabling the button blocks a second login while one is still running, and finally
            // always enables it again.
            button.IsEnabled = false;
            try
            {
                var result = await ViewModel.Auth(EnableLocalMode);
                if (result)
                {
                    // The window closes only on success; a false result leaves it open for another
                    // try.
                    this.ParentOfType<Window>()?.Close();
                }
            }
            catch (NotSupportedException) when(ViewModel.Instrument?.InstrumentInfo?.Firmware?.Mean?.StartsWith("1.01") ?? false)
            {
                var window = this.ParentOfType<Window>();
                window?.Close();
                
                var resultConfirmationDialog = new ConfirmationDialog
                {
                    MessageText = (string)this.TryFindResource("Message_Error_Old_Firmware_Cant_Login")
                };
                resultConfirmationDialog.ShowConfirmationDialogOverlay();

            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error logging in to instrument: {@Instrument}", ViewModel.Instrument);
            }
            finally
            {
                button.IsEnabled = true;
            }
        }

        /// <summary>
        /// Listener for UI element
        /// Passes the entered password to the view model
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadPasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var control = sender as RadPasswordBox;
            ViewModel.Password = control?.Password;
        }
    }
}
