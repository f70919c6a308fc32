/*
 * Builds the side menu for a legacy configuration screen from the type of view model bound as the
 * data context, and switches the content tab to match the chosen menu entry. Undo, redo and
 * discard each fetch an audit log entry and pass it to ApplyDataSnapshot, which reloads the view
 * model from that entry's before-snapshot while the control is briefly unbound. Ctrl+Z and Ctrl+Y
 * reach the same Undo and Redo paths as the buttons. NavigateHome asks for confirmation when there
 * are unsaved changes, then discards them, clears the data context and sets ActivePanel. Another
 * button imports locations from an Express database file on a worker task, behind a progress
 * overlay that can be cancelled.
 */
using BrivaTia.v200.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Controls.MainPanel;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Locations;
using QuaveTix.ViewModels.Navigation;
using Database.Model;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace QuaveTix.Views.Navigation
{
    /// <summary>
    /// Interaction logic for LegacyConfigNavigationMenu.xaml
    /// </summary>
    public partial class LegacyConfigNavigationMenu : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to LegacyConfigSelection. DiscardChangesAndNavigateHome sets it to
        /// ConfigSelection when leaving the screen, and the CLR setter also raises PropertyChanged
        /// through the interceptor.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty =
            DependencyProperty.Register(
                nameof(ActivePanel),
                typeof(MainPanelType),
                typeof(LegacyConfigNavigationMenu),
                new PropertyMetadata(MainPanelType.LegacyConfigSelection));

        /// <summary>
        /// Backing list for the menu entries. OnDataContextChanged clears and refills it each time
        /// a new view model arrives.
        /// </summary>
        private ObservableCollection<ConfigurationMenuItem> _items;
        /// <summary>
        /// The last view model that built the menu. It lets OnDataContextChanged skip a rebuild
        /// when the same instance is bound again, as ApplyDataSnapshot does after nulling
        /// DataContext and restoring it.
        /// </summary>
        private object previousDataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyConfigNavigationMenu"/> class.
        /// </summary>
        public LegacyConfigNavigationMenu()
        {
            // Assigned before anything can raise DataContextChanged, so Items is never null when
            // OnDataContextChanged clears it.
            Items = new ObservableCollection<ConfigurationMenuItem>();

            // PreviewKeyDown runs on the tunnelling pass, so Ctrl+Z and Ctrl+Y reach OnKeyDown
            // before child controls such as text boxes can act on them.
            this.PreviewKeyDown += OnKeyDown;

            InitializeComponent();

            // Named elements such as NavigationView exist only once InitializeComponent has run,
            // so these handlers are attached after it.
            NavigationView.SelectionChanged += NavigationViewSelectionChanged;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Gets the configuration menu items.
        /// </summary>
        /// <value>
        /// The menu configuration items.
        /// </value>
        public ObservableCollection<ConfigurationMenuItem> Items
        {
            get => _items;
            set
            {
                // Assigning the same collection again raises no notification.
                if (Equals(_items, value))
                {
                    return;
                }

                // The old and new values are read back through the getter so the interceptor
                // receives both.
                var oldValue = Items;
                _items = value;
                var newValue = Items;
                OnPropertyChanged(nameof(Items), oldValue, newValue);
            }
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public LegacyInstrumentConfigViewModel ViewModel => DataContext as LegacyInstrumentConfigViewModel;

        public MainPanelType ActivePanel
        {
            get => (MainPanelType)GetValue(ActivePanelProperty);
            set
            {
                // Setting the current panel again is a no-op and sends no notification.
                if (ActivePanel == value)
                {
                    return;
                }

                var oldValue = ActivePanel;
                SetValue(ActivePanelProperty, value);
                var newValue = ActivePanel;
                OnPropertyChanged(nameof(ActivePanel), oldValue, newValue);
            }
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Invokes the <see cref="PropertyChanged"/> event and the property value changed action manager for unit tests.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="before">The value before the property value has changed.</param>
        /// <param name="after">The value after the property value has changed.</param>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Invoking OnPropertyChanged in this method implementation allows for unit tests to intercept the PropertyChanged event handler and provide custom integration tests through the PropertyValueAction value
            var onPropertyChanged = new Action(() => { OnPropertyChanged(propertyName); }); // Action for unit testing
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }

        #endregion

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null data context comes from ApplyDataSnapshot or DiscardChangesAndNavigateHome
            // unbinding the view model. The menu and previousDataContext are left as they are.
            if (e.NewValue == null)
            {
                return;
            }

            // Rebinding the same instance keeps the current menu and its selection, so applying a
            // snapshot does not send the user back to the first entry.
            if (previousDataContext != null &&
                e.NewValue == previousDataContext)
            {
                return;
            }

            // If the new data context is neither legacy view model type, the menu stays empty and
            // the selection below becomes null.
            Items.Clear();

            // The manifold case must stay ahead of the instrument case. The switch on ViewModel in
            // ApplyDataSnapshot can only match LegacyManifoldConfigViewModel if it is also a
            // LegacyInstrumentConfigViewModel, so reversing the order would give manifolds the
            // Location menu.
            switch (e.NewValue)
            {
                // Hidden keeps the Express button's layout space but makes it invisible. The
                // manifold menu has a single Manual Interface entry.
                case LegacyManifoldConfigViewModel _:
                    // ignore the Express integration for manifolds.
                    ButtonExpressDownload.Visibility = Visibility.Hidden;

                    // Manual Mode
                    previousDataContext = e.NewValue;
                    Items.Add(new ConfigurationMenuItem()
                    {
                        MenuLabel = (string)TryFindResource("Label_Manual_Interface_Settings"),
                        Icon = Fonts.MaterialIcon.chart_gantt, // Settings is already used, using alternate icon
                        ContentType = ConfigurationMenuType.ManualInterface,
                        ToolTip = new LorledorToolTip()
                        {
                            Heading = (string)TryFindResource("Label_Manual_Interface_Settings"),
                            Message = (string)TryFindResource("Config_Menu_Tooltip_Manual_Interface_Settings")
                        }
                    });

                    break;
                // Instrument configurations show the Express import button and get a single
                // Location entry.
                case LegacyInstrumentConfigViewModel _:
                    ButtonExpressDownload.Visibility = Visibility.Visible;

                    // Location
                    previousDataContext = e.NewValue;
                    Items.Add(new ConfigurationMenuItem()
                              {
                                  MenuLabel = (string)TryFindResource("Label_Location"),
                                  Icon = Fonts.MaterialIcon.chart_gantt, // Settings is already used, using alternate icon
                                  ContentType = ConfigurationMenuType.Location,
                                  ToolTip = new LorledorToolTip()
                                            {
                                                Heading = (string)TryFindResource("Label_Location"),
                                                Message = (string)TryFindResource("Tooltip_Location_Name")
                                            }
                              });

                    break;
            }

            // Select the first item in the list
            NavigationView.SelectedItem = Items.FirstOrDefault();
        }

        /// <summary>
        /// Goes through NavigateHome so the unsaved-changes prompt still applies.
        /// </summary>
        private void ButtonHome_Click(object sender, RoutedEventArgs e) => NavigateHome();

        /// <summary>
        /// Discards the changes.
        /// </summary>
        public void DiscardChanges()
        {
            // A null view model makes the comparison null != true, so it returns here just as it
            // does when there are no unsaved changes.
            if (ViewModel?.UnsavedChanges != true)
            {
                return;
            }

            if (ViewModel != null)
            {
                // Takes the first entry in the logger's list that holds a before-snapshot.
                // Restoring it and then resetting the logger against the view model's current
                // snapshot clears the undo history.
                var lastDataSnapshot = ViewModel.AuditLogger.AuditLogEntries
                                                .FirstOrDefault(auditLogEntry => auditLogEntry.DataSnapshotBefore != null);

                if (lastDataSnapshot != null)
                {
                    ApplyDataSnapshot(lastDataSnapshot);
                    ViewModel.AuditLogger.ResetLogger(ViewModel, ViewModel.GetDataSnapshot);
                    return;
                }
            }

            // Reached only when unsaved changes are flagged but no entry carries a
            // before-snapshot.
            throw new Exception("A change was made to the view model, and that change was not recorded by the audit logger");
        }

        /// <summary>
        /// Navigates the home.
        /// </summary>
        public void NavigateHome()
        {
            // With no view model or no unsaved changes, it leaves at once without asking.
            if (ViewModel?.UnsavedChanges != true)
            {
                DiscardChangesAndNavigateHome();

                return;
            }

            var confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Information)
                                     {
                                         MessageText = (string)TryFindResource("Message_Discard_Changes_Confirmation")
                                     };

            // The callback runs after the overlay closes. Only Yes discards and leaves; any other
            // answer keeps the screen and its edits.
            confirmationDialog.ShowConfirmationDialogOverlay(() =>
                                                      {
                                                          if (confirmationDialog.Result == DialogResult.Yes)
                                                          {
                                                              DiscardChangesAndNavigateHome();
                                                          }
                                                      });
        }

        private async void ButtonExpressDownload_OnClick(object sender, RoutedEventArgs e)
        {
            // The filter lists only files named main.db3.
            var dialog = new OpenFileDialog
                         {
                             DefaultExt = "db3",
                             Filter = "Express database|main.db3",
                             InitialDirectory = @"C:\LMS Express 8"
                         };
            // Cancelling the file dialog returns before any overlay is shown.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The same token goes to the progress dialog, the import and Task.Run. If it is
            // cancelled before the task starts, the awaited task is cancelled and the catch shows
            // the import error.
            var cancellationTokenSource = new CancellationTokenSource();
            var progressBarDialog = new LorledorProgressBar
                                    {
                                        ProgressLabel = (string)TryFindResource("Message_Importing_Locations"),
                                        ProgressBar =
                                        {
                                            Value = 0.0
                                        },
                                        CancellationTokenSource = cancellationTokenSource
                                    };

            progressBarDialog.ShowOverlay();

            // Read on the UI thread before Task.Run. DataContext is a dependency property, and
            // reading it from the worker thread would throw.
            var locationList = ViewModel.LocationList;

            try
            {
                // count is whatever the import returns. Both the dialog and the audit record
                // format it into the same resource string, so 12 imported locations fill
                // placeholder {0} with 12 in each.
                var count = await Task.Run(() => DatabaseHelper.ImportLocationsFromExpress(
                                               dialog.FileName,
                                               progressBarDialog.ProgressBar,
                                               cancellationTokenSource.Token,
                                               locationList),
                                           cancellationTokenSource.Token);

                var confirmationDialog = new ConfirmationDialog
                                         {
                                             MessageText = string.Format((string)TryFindResource("AuditLog_Locations_Imported_From_Express"), count)
                                         };

                confirmationDialog.ShowConfirmationDialogOverlay();

                // The audit record is written only after a successful import, stamped with UTC
                // time and the signed-in username.
                DatabaseHelper.Record(new Database.Model.AuditLog
                                      {
                                          Identifier = string.Format((string)TryFindResource("AuditLog_Locations_Imported_From_Express"), count),
                                          Username = AuthenticationService.Current.AuthenticatedUsername,
                                          CreatedOn = DateTime.UtcNow
                                      });
            }
            catch
            {
                // Every failure, including cancellation, shows the same generic import error and
                // writes no audit record.
                var confirmationDialog = new ConfirmationDialog
                                         {
                                             MessageText = (string)TryFindResource("Message_Error_Data_Imported_From_Express")
                                         };

                confirmationDialog.ShowConfirmationDialogOverlay();
            }
            finally
            {
                // Runs on success, failure and cancellation, so the overlay never stays up.
                progressBarDialog.HideOverlay();
            }
        }

        /// <summary>
        /// Discards the changes and navigate home.
        /// </summary>
        private void DiscardChangesAndNavigateHome()
        {
            // If DiscardChanges throws for an unrecorded change, the data context and active panel
            // are left unchanged.
            DiscardChanges();
            // Unbinding returns early in OnDataContextChanged, so the old menu items stay in Items
            // and previousDataContext still holds the old view model.
            DataContext = null;

            // Switches the main panel to ConfigSelection, the non-legacy value, rather than the
            // LegacyConfigSelection default.
            ActivePanel = MainPanelType.ConfigSelection;
        }

        /// <summary>
        /// Redoes the changes made.
        /// </summary>
        private void RedoChanges(object sender, RoutedEventArgs e) => Redo();

        /// <summary>
        /// Saves the changes made.
        /// </summary>
        private async void SaveChanges(object sender, RoutedEventArgs e)
        {
            try
            {
                // Save the audit log and the view model to the database
                var savingSuccess = await ViewModel.SaveChanges();

                // Force the statusbar to refresh undo/redo counts
                ViewModel.AuditLogger.OnPropertyChanged();

                // A false result gets the same message as an exception, but it is not logged.
                if (!savingSuccess)
                {
                    var confirmationDialog = new ConfirmationDialog
                                             {
                                                 MessageText = (string)TryFindResource("Error_Legacy_Configuration_Update_Failure")
                                             };
                    confirmationDialog.ShowConfirmationDialogOverlay();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings and then reported through the same failure
                // dialog.
                Log.Warning(ex, "Error saving the legacy configuration changes", ex);

                var confirmationDialog = new ConfirmationDialog
                                         {
                                             MessageText = (string)TryFindResource("Error_Legacy_Configuration_Update_Failure")
                                         };
                confirmationDialog.ShowConfirmationDialogOverlay();
            }
        }

        /// <summary>
        /// Discards the changes made.
        /// </summary>
        private void UndoChanges(object sender, RoutedEventArgs e) => Undo();

        /// <summary>
        /// Applies the data snapshot to the view model.
        /// </summary>
        private void ApplyDataSnapshot(AuditLogEntry auditLogEntry)
        {
            // ApplyDataSnapshot is reached from Undo, Redo and DiscardChanges. Each case checks
            // that the snapshot type matches its view model.
            switch (ViewModel)
            {
                case LegacyManifoldConfigViewModel legacyManifoldConfigViewModel:
                {
                    // A null entry, such as when there is nothing left to undo, or a snapshot of
                    // another type returns without touching the view model or refreshing the
                    // status bar.
                    var legacyViewModel = auditLogEntry?.DataSnapshotBefore as LegacyViewModel;
                    if (legacyViewModel == null)
                    {
                        return;
                    }

                    var auditLogEntries = legacyManifoldConfigViewModel.AuditLogger.AuditLogEntries;

                    // The log entries are kept aside while the snapshot loads, and DataContext is
                    // nulled so bindings detach during the load. The same instance is then
                    // rebound, which OnDataContextChanged treats as unchanged.
                    legacyManifoldConfigViewModel.AuditLogger.AuditLogEntries = null;
                    DataContext = null;

                    legacyManifoldConfigViewModel.LoadDataSnapshot(legacyViewModel);

                    DataContext = legacyManifoldConfigViewModel;
                    legacyManifoldConfigViewModel.AuditLogger.AuditLogEntries = auditLogEntries;
                    // The applied entry becomes the logger's current position, which the next undo
                    // or redo steps from.
                    legacyManifoldConfigViewModel.AuditLogger.CurrentLogIndex = auditLogEntry;

                    break;
                }
                case LegacyInstrumentConfigViewModel legacyInstrumentConfigViewModel:
                {
                    // Instrument configurations snapshot a LegacyLocationListViewModel, whereas
                    // manifolds use LegacyViewModel.
                    var locationListViewModel = auditLogEntry?.DataSnapshotBefore as LegacyLocationListViewModel;
                    if (locationListViewModel == null)
                    {
                        return;
                    }

                    // We need to save AuditLogEntries because this needs to be preserved and they should not be apart of the snapshot copy
                    // Set AuditLogEntries to null to reduce the time to apply the data snapshot
                    var auditLogEntries = legacyInstrumentConfigViewModel.AuditLogger.AuditLogEntries;

                    legacyInstrumentConfigViewModel.AuditLogger.AuditLogEntries = null;
                    // Unbound for the same reason as the manifold case: bindings are detached
                    // while the snapshot loads and reattached to the same instance.
                    DataContext = null;

                    legacyInstrumentConfigViewModel.LoadDataSnapshot(locationListViewModel);

                    DataContext = legacyInstrumentConfigViewModel;
                    legacyInstrumentConfigViewModel.AuditLogger.AuditLogEntries = auditLogEntries;
                    // Records the applied entry as the current position so the next undo or redo
                    // continues from it.
                    legacyInstrumentConfigViewModel.AuditLogger.CurrentLogIndex = auditLogEntry;

                    break;
                }
                // A null ViewModel or an unhandled type does nothing.
                default:
                    return;
            }

            // Forcing a status bar update for undo/redo buttons
            ViewModel.AuditLogger.OnPropertyChanged();
        }

        /// <summary>
        /// Updates the configuration tab content.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection becomes null when the menu is cleared or rebuilt, and such events are
            // ignored.
            var selectedItem = NavigationView.SelectedItem;
            var selectedMenuItem = selectedItem as ConfigurationMenuItem;
            if (selectedMenuItem == null)
            {
                return;
            }

            // Tabs are found by comparing each TabItem Header with the entry's ContentType enum
            // value. No match yields null, which deselects the tab control.
            var selectedTab = ContentTab.Items.Cast<TabItem>().FirstOrDefault(tab => tab.Header.Equals(selectedMenuItem.ContentType));
            // Reassigning the tab that is already selected is skipped.
            if (ContentTab.SelectedItem == null || !ContentTab.SelectedItem.Equals(selectedTab))
            {
                ContentTab.SelectedItem = selectedTab;
            }
        }

        /// <summary>
        /// Called when [key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // HasFlag only checks that Control is held, so Ctrl+Shift+Z also undoes.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (e.Key == Key.Z)
                {
                    Undo();
                    // Marking the event handled stops it from reaching child controls.
                    e.Handled = true;
                }
                else if (e.Key == Key.Y)
                {
                    Redo();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Reapplies an undone change to the view model.
        /// </summary>
        private void Redo()
        {
            // With no legacy view model bound, Redo does nothing.
            if (ViewModel is not { } viewModel)
            {
                return;
            }

            // A null result, when there is nothing to redo, is ignored by ApplyDataSnapshot.
            var previousDataSnapshot = viewModel.AuditLogger.GetNextDataSnapshot();
            ApplyDataSnapshot(previousDataSnapshot);
        }

        /// <summary>
        /// Undoes changes to the view model.
        /// </summary>
        private void Undo()
        {
            if (ViewModel is not { } viewModel)
            {
                return;
            }

            // The entry is applied through its before-snapshot, just as Redo applies the entry
            // that GetNextDataSnapshot returns.
            var previousDataSnapshot = viewModel.AuditLogger.GetPreviousDataSnapshot(false);
            ApplyDataSnapshot(previousDataSnapshot);
        }
    }
}
