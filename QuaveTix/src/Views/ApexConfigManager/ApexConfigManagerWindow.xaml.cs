using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BrivaTia.v200;
using BrivaTia.v210.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Controls.MainPanel;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.Views.ApexConfigView.Users;
using QuaveTix.Views.AutoDiscovery;
using QuaveTix.Views.UserAuthentication;
using Database.Model;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using Serilog;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigManager
{
    /// <summary>
    /// Interaction logic for ApexConfigManagerWindow.xaml
    /// </summary>
    public partial class ApexConfigManagerWindow : LorledorWindow
    {
        /// <summary>
        /// Until a tab whose Tag is a MainPanelType is selected, the window reports the dashboard
        /// as active.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register(nameof(ActivePanel), typeof(MainPanelType), typeof(ApexConfigManagerWindow), new PropertyMetadata(MainPanelType.Dashboard));

        public MainPanelType ActivePanel
        {
            get => (MainPanelType)GetValue(ActivePanelProperty);
            set => SetValue(ActivePanelProperty, value);
        }

        /// <summary>
        /// This is set in the constructor, so it refers to the most recently constructed window.
        /// </summary>
        public static ApexConfigManagerWindow Current { get; set; }

        /// <summary>
        /// One login control is kept for the window's lifetime and reset on each prompt instead of
        /// being recreated.
        /// </summary>
        private UserLoginControl UserLoginControl { get; } = new UserLoginControl();

        private bool IsClosing { get; set; }

        public ApexConfigManagerWindow()
        {
            // This is assigned before InitializeComponent, so code reached while the XAML loads
            // can already see this window.
            Current = this;

            // Set locale before InitializeComponent so that it localizes before loading XAML
            SettingsService.Current.Locale = SettingsService.Current.Locale;

            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// By default the tabs are hidden, so nothing behind the overlay is reachable until a login
        /// succeeds.
        /// </summary>
        public void PromptForUserLogin(bool hideMainTabControl = true, 
            bool allowServiceLogin = true,
            string requiredUsername = null,
            Action callback = null)
        {
            if (hideMainTabControl)
            {
                MainTabControl.Visibility = Visibility.Hidden;
            }

            UserLoginControl.TabItemUserLogin.IsSelected = true;
            UserLoginControl.ResetViewModel();
            UserLoginControl.SetRequiredUsername(requiredUsername);
            // The callback is handed to the overlay rather than run here, so it runs when the
            // overlay closes, not when it opens.
            MainOverlay.ShowOverlay(UserLoginControl, callback);

            // When the username box is disabled, focus goes to the password box.
            if (UserLoginControl.TextBoxUsername.IsEnabled)
            {
                UserLoginControl.TextBoxUsername.Focus();
            }
            else
            {
                UserLoginControl.UserPasswordBox.Focus();
            }
        }

        /// <summary>
        /// Exceptions are caught and logged as a warning, so a failing device disposal never stops
        /// the application from exiting.
        /// </summary>
        public void App_OnExit(object sender, ExitEventArgs e)
        {
            try
            {
                // The wait for the devices lock is capped at 5 seconds so exit cannot hang on a
                // discovery pass that holds it.
                if (System.Threading.Monitor.TryEnter(QuaveTix.ViewModels.AutoDiscovery.AutoDiscoveryViewModel.devicesLock, TimeSpan.FromSeconds(5)))
                {
                    try
                    {
                        DisposeLegacyDeviceConnections();
                    }
                    finally
                    {
                        // The lock is released in finally, so it is freed even if a Dispose call
                        // throws.
                        System.Threading.Monitor.Exit(QuaveTix.ViewModels.AutoDiscovery.AutoDiscoveryViewModel.devicesLock);
                    }
                }
                else
                {
                    // If the lock was not obtained within 5 seconds, the connections are disposed
                    // without holding it.
                    DisposeLegacyDeviceConnections();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was an issue closing legacy instruments on application exit.");
            }
        }

        /// <summary>
        /// Only LegacyInstrument entries with a non-null Instrument are disposed; other device
        /// types are left alone.
        /// </summary>
        private void DisposeLegacyDeviceConnections()
        {
            // ToArray takes a snapshot first, so changes to Devices during disposal do not disturb
            // the loop.
            foreach (var lineDevice in AutoDiscovery.ApexAutoDiscoveryList.AutoDiscoveryViewModel
                                            .Devices
                                            .OfType<LegacyInstrument>()
                                            .Where(instrument => instrument.Instrument != null)
                                            .Select(instrument => instrument.Instrument)
                                            .ToArray())
            {
                ((IDisposable)lineDevice).Dispose();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription if Loaded fires
            // more than once.
            UserLoginControl.UserLoggedIn -= UserLoginControlOnUserLoggedIn;
            UserLoginControl.UserLoggedIn += UserLoginControlOnUserLoggedIn;
            // Starts the activity clock at load time, so inactivity is measured from when the
            // window appears.
            AuthenticationService.Current.LastActivity = DateTime.UtcNow;

            // Prompt for login when loaded
            if (SettingsService.Current.IsUsersEnabled &&
                !AuthenticationService.Current.IsAuthenticated)
            {
                PromptForUserLogin();
            }
        }

        /// <summary>
        /// The overlay is hidden first in both branches. A failed login only closes the window when
        /// the tab control was still hidden, meaning no user had reached the main window.
        /// </summary>
        private void UserLoginControlOnUserLoggedIn(object sender, UserLoginControl.LoggedInEventArgs e)
        {
            MainOverlay.HideOverlay(UserLoginControl);

            // If the user has logged in (into the main app window)
            if (AuthenticationService.Current.IsAuthenticated)
            {
                MainTabControl.Visibility = Visibility.Visible;
            }
            else if(MainTabControl.Visibility != Visibility.Visible)
            {
                // If we are on the main window and we don't have a user logged in, shut down the app
                Close();
            }
        }

        /// <summary>
        /// Returning false cancels this close attempt. The closing branches then call Close() again
        /// later, once their asynchronous work is done.
        /// </summary>
        protected override bool OnClosing()
        {
            if(IsClosing)
            {
                // If we are already in the middle of closing due to the dialog, the return 'true' to close the app
                return true;
            }

            // If the user isn't viewing the instrument configuration, or they don't have unsaved changes
            // Then quickly discard any temp device file and close the app
            if (ConfigManager.InstrumentConfig.NavMenu.ViewModel?.UnsavedChanges != true &&
                ConfigManager.LegacyConfig.NavMenu.ViewModel?.UnsavedChanges != true && 
                ConfigManager.DDTPConfig.NavMenu.ViewModel?.UnsavedChanges != true)
            {
                // IsClosing must be set before the deferred Close() call, so that the re-entered
                // OnClosing returns true immediately.
                IsClosing = true;
                // Dispatcher.Invoke returns at the lambda's first incomplete await, so this method
                // returns false before NavigateHome finishes.
                Application.Current.Dispatcher.Invoke(async () =>
                {
                    await ConfigManager.InstrumentConfig.NavMenu.NavigateHome();
                    Close();
                });
                return false;
            }

            // If the login window is open, then discard the changes and close without asking
            if (MainOverlay.IsLoginWindowOpen)
            {
                // This path does not set IsClosing. The later Close() re-enters OnClosing, which
                // takes the first branch only if no unsaved changes remain.
                Application.Current.Dispatcher.Invoke(async () =>
                {
                    await DiscardChangesAndCloseAsync();
                    Close();
                });
                return false;
            }

            var prompt = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Information, null)
            {
                MessageText = (string)TryFindResource("Message_Discard_Changes_Confirmation")
            };

            // Otherwise ask the user if they want to close the app
            prompt.ShowConfirmationDialogOverlay(async () =>
            {
                if (prompt.Result != System.Windows.Forms.DialogResult.Yes)
                {
                    // If they click cancel, do nothing and allow them to keep editing
                    return;
                }

                // Clear resources and close the application
                await DiscardChangesAndCloseAsync();
            }, false);

            // The window stays open until the user answers Yes. A No answer leaves everything as
            // it was.
            return false;
        }

        /// <summary>
        /// Every path that ends with e.Handled = true reaches it without an await, so the flag is
        /// set before the event returns to the tab control.
        /// </summary>
        private async void MainTabControl_OnPreviewSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            var tab = e.AddedItems?.Count > 0 ? e.AddedItems[0] : null;
            var newTabToSelect = tab as RadTabItem;

            // Only continue if we are changing tabs
            if(newTabToSelect == null) return;

            // The following code only works when the tab is directly clicked
            // Or when manually changed not inside the sub navigation bar
            if(e.Source != sender)
            {
                // Selection events bubbling up from nested tab controls are ignored here.
                return;
            }

            // If we don't have unsaved changes, allow the save
            if(ConfigManager.ActivePanel == MainPanelType.InstrumentConfig)
            {
                // Returning without setting e.Handled lets the tab change go ahead after the clean
                // panel is reset.
                if(ConfigManager.InstrumentConfig.NavMenu.ViewModel?.UnsavedChanges != true)
                {
                    // Navigate home to reset the config manager
                    await ConfigManager.InstrumentConfig.NavMenu.NavigateHome();
                    return;
                }
            }

            // If we don't have unsaved changes, allow the save
            if (ConfigManager.ActivePanel == MainPanelType.DDTPConfig)
            {
                if (ConfigManager.DDTPConfig.NavMenu.ViewModel?.UnsavedChanges != true)
                {
                    ConfigManager.DDTPConfig.NavMenu.NavigateHome();
                    return;
                }
            }

            // If we don't have unsaved changes, allow the save
            if (ConfigManager.ActivePanel == MainPanelType.LegacyConfig)
            {
                if (ConfigManager.LegacyConfig.NavMenu.ViewModel?.UnsavedChanges != true)
                {
                    ConfigManager.LegacyConfig.NavMenu.NavigateHome();
                    return;
                }
            }

            // If the instrument config window has unsaved changes, or the graph panel is currently in
            // un-saved mode, ask the person if they are sure they want to navigate
            if (ConfigManager.InstrumentConfig.NavMenu.ViewModel?.UnsavedChanges == true ||
                ConfigManager.LegacyConfig.NavMenu.ViewModel?.UnsavedChanges == true ||
                ConfigManager.DDTPConfig.NavMenu.ViewModel?.UnsavedChanges == true ||
                DataPanel.NavMenu.DataTablePanel.EditDataTableControl.UnsavedChanges || 
                DataPanel.NavMenu.GraphPanel.UnsavedChanges)
            {
                // The dialog is non-blocking, so the selection is cancelled below straight away.
                // On Yes, the tab is re-selected by code once the discard has run.
                var prompt = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Information, null)
                {
                    MessageText = (string)TryFindResource("Message_Discard_Changes_Confirmation")
                };

                prompt.ShowConfirmationDialogOverlay(async () =>
                {
                    if (prompt.Result != System.Windows.Forms.DialogResult.Yes)
                    {
                        // If they click cancel, do nothing and allow them to keep editing
                        return;
                    }

                    // Clear the unsaved flag, and discard the changes
                    // This is used by the instrument configuration panel, to discard the
                    // currently inaccessible device
                    if (ConfigManager.InstrumentConfig.NavMenu.ViewModel?.UnsavedChanges == true)
                    {
                        // The instrument config is discarded and sent home before any other panel
                        // is reset.
                        await ConfigManager.InstrumentConfig.NavMenu.DiscardChanges();

                        // Once done discarding, navigate home
                        await ConfigManager.InstrumentConfig.NavMenu.NavigateHome();
                    }

                    // Clear the unsaved flag, and discard the changes
                    if(ConfigManager.DDTPConfig.NavMenu.ViewModel?.UnsavedChanges == true)
                    {
                        ConfigManager.DDTPConfig.NavMenu.DiscardChanges();

                        // Once done discarding, navigate home
                        ConfigManager.DDTPConfig.NavMenu.NavigateHome();
                    }

                    // Clear the unsaved flag, and discard the changes
                    if (ConfigManager.LegacyConfig.NavMenu.ViewModel?.UnsavedChanges == true)
                    {
                        ConfigManager.LegacyConfig.NavMenu.DiscardChanges();

                        // Once done discarding, navigate home
                        ConfigManager.LegacyConfig.NavMenu.NavigateHome();
                    }

                    // If the data panel is currently loaded and in the middle of editing
                    // Then discard the found temporary data column, by clearing defaults
                    if (DataPanel.NavMenu.DataTablePanel.EditDataTableControl.UnsavedChanges)
                    {
                        // Nulling both the selection and the saved hash returns the data table
                        // editor to its no-table state.
                        DataPanel.NavMenu.DataTablePanel.SelectedDataTable = null;
                        DataPanel.NavMenu.DataTablePanel.EditDataTableControl.LastSavedDataTableHash = null;
                    }

                    // If the graph panel is still loaded, reset the default values
                    if (DataPanel.NavMenu.GraphPanel.UnsavedChanges)
                    {
                        // The graph panel is reset the same way, through its selection and its
                        // saved hash.
                        DataPanel.NavMenu.GraphPanel.SelectedGraph = null;
                        DataPanel.NavMenu.GraphPanel.LastSavedGraphHash = null;
                    }

                    // Allow the navigation to continue by setting the new tab active
                    newTabToSelect.IsSelected = true;
                }, false);

                // Set this event has handled
                // This will keep the currently selected tab open, and not allow it to navigate
                e.Handled = true;
            }
        }

        private async void MainTabControl_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // If the active tab has changed, update the active panel
            if (e.AddedItems?.Count == 1)
            {
                // Tabs without a MainPanelType Tag leave ActivePanel unchanged.
                if (e.AddedItems[0] is RadTabItem tab && tab.Tag is MainPanelType mainPanel)
                {
                    ActivePanel = mainPanel;
                }
            }

            // Only continue if we are changing tabs
            if (e.AddedItems == null || e.AddedItems.Count == 0 || !(e.AddedItems[0] is RadTabItem newTabToSelect)) return;

            // This event is also fired when the tab control gets reset
            // This resets the bound ViewModel when we see that the tab changed
            // But the source is not actually the tab control
            if (e.Source != sender)
            {
                return;
            }

            // Users may have been edited in settings, so the list is reloaded on every tab change
            // made directly on the tab control.
            SettingsPanel.NavMenu.UsersPanel.RefreshUserData();

            if (newTabToSelect.Name == "TabItemDataPanel")
            {
                // If we are back on the data panel tab from the settings, then give a slight delay
                // to allow the settings to be commited so that they can be viewed on the graph
                if (e.RemovedItems?.Cast<RadTabItem>().FirstOrDefault()?.Name == "TabItemSettings")
                {
                    // Wait for 100ms to allow the settings to be commited
                    await Task.Delay(TimeSpan.FromSeconds(0.1));
                }

                // The table refresh is synchronous; the graph refresh is awaited so it runs after
                // the optional settings delay.
                DataPanel.NavMenu.DataTablePanel.RefreshLoadedDataTable();
                await DataPanel.NavMenu.GraphPanel.RefreshLoadedGraph();
            }
            // If the audit log tab is being navigated to, then update the audit log table
            else if (newTabToSelect.Name == "TabItemAuditLog")
            {
                // The audit query runs on a worker thread and is not awaited, so the tab opens
                // without waiting for the table.
                Task.Run(async () =>
                {
                    await AuditLogPanel.NavMenu.AuditLogTable.UpdateTableFromQuery(true);
                });

                // The date pickers follow the UI culture, which may have changed in settings since
                // the tab was last shown.
                AuditLogPanel.NavMenu.AuditLogTable.DateTimePickerAuditLogStart.Culture = CultureInfo.CurrentUICulture;
                AuditLogPanel.NavMenu.AuditLogTable.DateTimePickerAuditLogEnd.Culture = CultureInfo.CurrentUICulture;
            }
        }

        /// <summary>
        /// Only panels that report unsaved changes are discarded. The instrument config is awaited
        /// before the others are touched.
        /// </summary>
        private async Task DiscardChangesAndCloseAsync()
        {
            // On close, empty any temporary device lists which aren't connected
            // This will make it possible to discard the 'next' currently active device
            // Note this call has to cascade into the child items
            if (ConfigManager.InstrumentConfig.NavMenu.ViewModel?.UnsavedChanges == true)
            {
                await ConfigManager.InstrumentConfig.NavMenu.DiscardChanges();
            }

            if(ConfigManager.DDTPConfig.NavMenu.ViewModel?.UnsavedChanges == true)
            {
                ConfigManager.DDTPConfig.NavMenu.DiscardChanges();
            }

            if (ConfigManager.LegacyConfig.NavMenu.ViewModel?.UnsavedChanges == true)
            {
                ConfigManager.LegacyConfig.NavMenu.DiscardChanges();
            }

            // Close() re-enters OnClosing. With no unsaved changes left, it takes the
            // navigate-home branch and then closes.
            Close();
        }

        /// <summary>
        /// Logging out restarts the whole application rather than just showing the login overlay
        /// again.
        /// </summary>
        private async void Logout_OnClick(object sender, RadRoutedEventArgs e)
        {
            AuthenticationService.Current.Logout();
            await AuthenticationService.RestartApp();
        }

        private void ChangePassword_OnClick(object sender, RadRoutedEventArgs e)
        {
            var userConcrete = new BrivaTia.v210.Concretes.User();
            // Single throws unless exactly one user matches the name, ignoring case. The current
            // hash and salt are copied so the view model can check the old password.
            using (var dbContext = new ConfigDbContext())
            {
                // Grab the active user model
                var user = dbContext.Users.Single(u => u.Username.ToLower() ==
                    AuthenticationService.Current.AuthenticatedUsername.ToLower());

                // Copy the password settings to the concrete model for validating password
                userConcrete.password = user.HashedPassword;
                userConcrete.salt = user.HashedPasswordSalt;
            }

            // A MaxPasswordAgeInDays of 0 turns off RequireChangedPassword.
            var userViewModel = new ViewModels.Users.UserViewModelV210(userConcrete, null)
            {
                RequireComplexPassword = SettingsService.Current.RequireComplexUserPasswords,
                RequireChangedPassword = SettingsService.Current.MaxPasswordAgeInDays != 0
            };

            var setPasswordControl = new SetPasswordControl
            {
                DataContext = userViewModel
            };

            // This callback runs when the overlay closes. Cancelling or failing validation leaves
            // the database untouched.
            TelerikRadWindowExt.ShowOverlay(setPasswordControl, () =>
            {
                // Only update the password if it is set successfully
                if (!setPasswordControl.PasswordSetSuccessfully)
                {
                    return;
                }

                using (var dbContext = new ConfigDbContext())
                {
                    // The user is loaded again because the first context has already been
                    // disposed.
                    var user = dbContext.Users.Single(u => u.Username.ToLower() ==
                        AuthenticationService.Current.AuthenticatedUsername.ToLower());

                    // Every password change gets a new salt, so the stored hash changes even when
                    // the same password is entered again.
                    var salt = GalriNorPasswords.GenerateSalt();
                    user.HashedPasswordSalt = salt;
                    user.HashedPassword = GalriNorPasswords.CreateHash(userViewModel.Password, salt);
                    // Stored in UTC, this resets the age that MaxPasswordAgeInDays is measured
                    // against.
                    user.PasswordCreatedOn = DateTime.UtcNow;

                    // Update the audit log for the changed password event
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_App_User_Password_Changed"), 
                            user.Username),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, dbContext);

                    // The password change and the audit record share this context and are
                    // committed by one SaveChanges call.
                    dbContext.SaveChanges();
                }
            });
        }
        private void ApexConfigManagerWindow_OnAboutClicked(object sender, RoutedEventArgs e)
        {
            // The About window is modal and owned by this window.
            new Views.About.AboutWindow().ShowDialogWithParent(this);
        }
    }
}
