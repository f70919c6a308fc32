/*
 * Code-behind for the configuration editor's navigation menu: it builds the section list, switches
 * the content tab to match the selected section, and swaps the Users panel to suit the loaded
 * configuration's version. Undo, redo and discard all go through the view model's audit logger: an
 * entry's before-snapshot is reloaded into the view model while the DataContext is briefly
 * detached. Saving may first ask to delete empty groups. On a GalriNorViewModel it may also
 * compare data tags with the connected instrument and offer a data download. Going home discards
 * unsaved changes, closes the view model, stamps ViewModelClosed and clears the DataContext, in
 * that order.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BrivaTia.v200.Concretes;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.DataTags;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;
using Newtonsoft.Json;
using Serilog;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MainPanel = QuaveTix.Controls.MainPanel;

namespace QuaveTix.Views.Navigation
{
    public partial class ConfigurationNavigationMenu : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The default panel is ConfigSelection, which DiscardChangesAndNavigateHome also sets when
        /// leaving the editor.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register(nameof (ActivePanel), typeof (MainPanel.MainPanelType), typeof (ConfigurationNavigationMenu), new PropertyMetadata(MainPanel.MainPanelType.ConfigSelection));

        /// <summary>
        /// Holds the UTC time of the last close. Each close writes a new value, so a change
        /// notification is raised every time a view model is closed.
        /// </summary>
        private DateTime viewModelClosed;
        /// <summary>
        /// Marked non-null with null! because the constructor assigns it before anything else runs.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<QuaveTix.ViewModels.Navigation.ConfigurationMenuItem> items = null!;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Null when the DataContext is null or does not implement the view model interface; most
        /// members check it or assert it with !.
        /// </summary>
        public QuaveTix.ViewModels.IGalriNorViewModel? ViewModel => this.DataContext as QuaveTix.ViewModels.IGalriNorViewModel;

        public DateTime ViewModelClosed
        {
          get => this.viewModelClosed;
          set
          {
            // Equal values return early, so no notification is raised for them.
            if (DateTime.Equals(this.viewModelClosed, value))
              return;
            DateTime oldValue = this.ViewModelClosed;
            this.viewModelClosed = value;
            DateTime newValue = this.ViewModelClosed;
            this.OnPropertyChanged(nameof (ViewModelClosed), oldValue, newValue);
          }
        }

        public System.Collections.ObjectModel.ObservableCollection<QuaveTix.ViewModels.Navigation.ConfigurationMenuItem> Items
        {
          get => this.items;
          set
          {
            // Equals on collections compares references, so assigning the same collection again
            // raises nothing.
            if (object.Equals(this.items, value))
              return;
            System.Collections.ObjectModel.ObservableCollection<QuaveTix.ViewModels.Navigation.ConfigurationMenuItem> oldValue = this.Items;
            this.items = value;
            System.Collections.ObjectModel.ObservableCollection<QuaveTix.ViewModels.Navigation.ConfigurationMenuItem> newValue = this.Items;
            this.OnPropertyChanged(nameof (Items), oldValue, newValue);
          }
        }

        public MainPanel.MainPanelType ActivePanel
        {
          // The value is kept in the dependency property. Only this CLR setter raises
          // PropertyChanged; a direct SetValue (for example from a binding) skips that.
          get => (MainPanel.MainPanelType) this.GetValue(ConfigurationNavigationMenu.ActivePanelProperty);
          set
          {
            if (this.ActivePanel == value)
              return;
            MainPanel.MainPanelType oldValue = this.ActivePanel;
            this.SetValue(ConfigurationNavigationMenu.ActivePanelProperty, value);
            MainPanel.MainPanelType newValue = this.ActivePanel;
            this.OnPropertyChanged(nameof (ActivePanel), oldValue, newValue);
          }
        }

        public ConfigurationNavigationMenu()
        {
          // Built before InitializeComponent, so the collection is already filled when the markup
          // is loaded.
          this.Items = new System.Collections.ObjectModel.ObservableCollection<QuaveTix.ViewModels.Navigation.ConfigurationMenuItem>();
          // One item per section; ApexConfigManager.UpdateNavMenuPermissions looks each up by its
          // ContentType, and each selects the tab whose Header is that ContentType.
          foreach (var (contentType, label, icon) in new[]
          {
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Location, "Header_Locations", QuaveTix.Fonts.MaterialIcon.chart_bubble),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Group, "Header_Groups", QuaveTix.Fonts.MaterialIcon.chart_gantt),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Preset, "Header_Presets", QuaveTix.Fonts.MaterialIcon.clock),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Routine, "Header_Routines", QuaveTix.Fonts.MaterialIcon.calendar),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Certification, "Header_Certifications", QuaveTix.Fonts.MaterialIcon.file_certificate),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.User, "Header_Users", QuaveTix.Fonts.MaterialIcon.monitor),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.Connectivity, "Label_Connectivity", QuaveTix.Fonts.MaterialIcon.router_network),
            (QuaveTix.ViewModels.Navigation.ConfigurationMenuType.InstrumentSettings, "Label_Instrument_Settings", QuaveTix.Fonts.MaterialIcon.cog),
          })
          {
            // TryFindResource returns null for a missing key, and the cast then leaves MenuLabel
            // null rather than throwing.
            this.Items.Add(new QuaveTix.ViewModels.Navigation.ConfigurationMenuItem
            {
              MenuLabel = (string) this.TryFindResource(label),
              Icon = icon,
              ContentType = contentType,
            });
          }
          // PreviewKeyDown tunnels, so Ctrl+Z and Ctrl+Y reach this handler before the focused
          // child control sees them.
          this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.OnKeyDown);
          this.InitializeComponent();
          // Hooked after InitializeComponent because NavigationView only exists once the markup
          // has loaded.
          this.NavigationView.SelectionChanged += new SelectionChangedEventHandler(this.NavigationViewSelectionChanged);
          this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.OnDataContextChanged);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
          this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
          // Raising is handed to the interceptor as a callback, along with the old and new values;
          // the interceptor decides how the event is raised.
          QuaveTix.ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, new Action(() => this.RaisePropertyChanged(propertyName)), propertyName, before, after);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          // Version "2.00" gets the V200 Users panel. The panel is created only if the tab does
          // not already hold one, so the existing panel and its state survive repeated DataContext
          // changes.
          if (this.ViewModel?.Validation?.Version == "2.00")
          {
            if (this.TabItemUsers.Content is Views.ApexConfigView.Users.UsersPanelV200)
              return;
            this.TabItemUsers.Content = new Views.ApexConfigView.Users.UsersPanelV200();
          }
          else
          {
            string? version = this.ViewModel?.Validation?.Version;
            // Ordinal comparison: "2.10" sorts after "2.00" and gets the V210 panel. A null
            // version, as when the DataContext is cleared, or any version sorting at or below
            // "2.00" leaves the current content unchanged.
            if (version == null || string.CompareOrdinal(this.ViewModel!.Validation.Version, "2.00") <= 0 || this.TabItemUsers.Content is Views.ApexConfigView.Users.UsersPanelV210)
              return;
            this.TabItemUsers.Content = new Views.ApexConfigView.Users.UsersPanelV210();
          }
        }

        private async void ButtonHome_Click(object sender, RoutedEventArgs e)
        {
          await this.NavigateHome();
        }

        public async Task DiscardChanges()
        {
          // Also returns when ViewModel is null, since null != true.
          if (this.ViewModel?.UnsavedChanges != true)
            return;
          if (!(this.ViewModel is QuaveTix.ViewModels.GalriNorViewModelBase viewModel))
            throw new Exception("A change was made to the view model, and that change was not recorded by the audit logger");
          // Rollback uses the first entry, in collection order, that carries a before-snapshot.
          // Without one there is nothing to restore to, so the method throws.
          AuditLogEntry auditLogEntryWithDataSnapshot = viewModel.AuditLogger.AuditLogEntries.FirstOrDefault<AuditLogEntry>(auditLogEntry => auditLogEntry.DataSnapshotBefore != null);
          if (auditLogEntryWithDataSnapshot == null)
            throw new Exception("A change was made to the view model, and that change was not recorded by the audit logger");
          LorledorProgressBar progressBar = new LorledorProgressBar()
          {
            ProgressLabel = (string) this.TryFindResource("Label_Closing_Configuration"),
            ProgressBar = {
              IsIndeterminate = true
            }
          };
          // An indeterminate progress overlay stays up from here until HideOverlay below.
          TelerikRadWindowExt.ShowOverlay(progressBar, null);
          await Task.Run(async () =>
          {
            await Task.Delay(10);
            // ApplyDataSnapshot changes DataContext, which is a UI-thread member, so it is
            // marshalled through the dispatcher. The logger is reset afterwards so the history
            // starts from the restored data.
            Application.Current.Dispatcher.Invoke(() => this.ApplyDataSnapshot(auditLogEntryWithDataSnapshot));
            viewModel.AuditLogger.ResetLogger(viewModel, new Func<object>(viewModel.GetDataSnapshot));
          });
          TelerikRadWindowExt.HideOverlay(progressBar);
        }

        public async Task NavigateHome()
        {
          // With no unsaved changes (or no view model) there is nothing to confirm, so it leaves
          // at once.
          if (this.ViewModel?.UnsavedChanges != true)
          {
            await this.DiscardChangesAndNavigateHome();
          }
          else
          {
            ConfirmationDialog confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
            {
              MessageText = ((string) this.TryFindResource("Message_Discard_Changes_Confirmation"))
            };
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, new Action(async () =>
            {
              // Only an explicit Yes discards; No or closing the dialog keeps the editor open.
              if (confirmationDialog.Result != DialogResult.Yes)
                return;
              await this.DiscardChangesAndNavigateHome();
            }));
          }
        }

        private async Task DiscardChangesAndNavigateHome()
        {
          ConfigurationNavigationMenu navigationMenu = this;
          // Changes are rolled back before Close so the view model closes with its original data.
          await navigationMenu.DiscardChanges();
          if (navigationMenu.ViewModel != null)
          {
            await navigationMenu.ViewModel.Close();
            navigationMenu.ViewModelClosed = DateTime.UtcNow;
          }
          // Clearing the DataContext runs OnDataContextChanged with a null view model, which
          // leaves the Users tab as it is.
          navigationMenu.DataContext = null;
          navigationMenu.ActivePanel = MainPanel.MainPanelType.ConfigSelection;
        }

        private void RedoChanges(object sender, RoutedEventArgs e)
        {
          this.Redo();
        }

        private async void SaveChanges(object sender, RoutedEventArgs e)
        {
          // Targets every group except the "no group" entry that has no selected locations. For
          // example, a group whose locations were all removed is listed here.
          List<GroupViewModel> groupsToDelete = this.ViewModel!.Groups.Where<GroupViewModel>(group => !group.IsNoGroup() && !group.SelectedLocations.Any<LocationViewModel>()).ToList<GroupViewModel>();
          if (groupsToDelete.Any<GroupViewModel>())
          {
            ConfirmationDialog confirmationDialog = new ConfirmationDialog(MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk)
            {
              MessageText = ((string) Application.Current.TryFindResource("Message_Confirm_Delete_Empty_Groups"))
            };
            // On Cancel nothing is deleted or saved. On OK the empty groups are deleted first, so
            // the save does not include them.
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, new Action(async () =>
            {
              if (confirmationDialog.Result != DialogResult.OK)
                return;
              foreach (GroupViewModel group in groupsToDelete)
                this.ViewModel.DeleteGroup(group);
              await this.SaveChanges();
            }));
          }
          else
            await this.SaveChanges();
        }

        private async Task SaveChanges()
        {
          try
          {
            // Only an GalriNorViewModel is checked against the instrument's tags. Any other view
            // model saves straight away.
            if (this.ViewModel is QuaveTix.ViewModels.GalriNorViewModel galriNorViewModel && await this.HasModifiedDataTags(galriNorViewModel))
            {
              ConfirmationDialog confirmationDialog = new ConfirmationDialog(MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk)
              {
                MessageText = ((string) this.TryFindResource("Message_Confirm_Instrument_Upload_Modified_Data_Tags"))
              };
              // Cancel aborts the save. Yes downloads the instrument's data first and abandons the
              // save if that download reports failure. No saves without downloading.
              TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, new Action(async () =>
              {
                if (confirmationDialog.Result == DialogResult.Cancel)
                  return;
                if (confirmationDialog.Result == DialogResult.Yes)
                {
                  // The DataImportManager is reached through the parent ApexConfigManagerWindow,
                  // so this only works while the menu is hosted inside that window.
                  QuaveTix.Views.Data.DataImport.DataImportManager dataImportManager = Telerik.Windows.Controls.ParentOfTypeExtensions.ParentOfType<QuaveTix.Views.ApexConfigManager.ApexConfigManagerWindow>(this).DataPanel.NavMenu.DataImportManager;
                  if (!await dataImportManager.DownloadDataWithExistingConnection(galriNorViewModel.Instrument, false, galriNorViewModel.LoggedInUserPermissions))
                    return;
                }
                await this.SaveViewModelChanges();
              }));
            }
            else
              await this.SaveViewModelChanges();
          }
          catch (Exception ex)
          {
            // Failures are logged as warnings and shown as an instrument communication error
            // rather than rethrown.
            Log.Warning(ex, "Error saving configuration changes");
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
            {
              MessageText = ((string) this.TryFindResource("Error_Instrument_Communication_Failure"))
            });
          }
        }

        private async Task<bool> HasModifiedDataTags(QuaveTix.ViewModels.GalriNorViewModel galriNorViewModel)
        {
          // Each supported instrument version is tried in turn. A check is true only if the
          // instrument holds at least one data record, its config is of the matching type, and the
          // tag names differ. GetConfig is not called when the record count is zero, and any other
          // instrument type yields false.
          if (galriNorViewModel.Instrument is BrivaTia.v220.GalriNorInstrument instrument220 && await instrument220.GetDataRecordsCount() > 0 && await instrument220.GetConfig() is BrivaTia.v220.Concretes.InstrumentConfig config220 && this.DataTagsDiffer(config220.DataTags))
            return true;
          if (galriNorViewModel.Instrument is BrivaTia.v230.GalriNorInstrument instrument230 && await instrument230.GetDataRecordsCount() > 0 && await instrument230.GetConfig() is BrivaTia.v230.Concretes.InstrumentConfig config230 && this.DataTagsDiffer(config230.DataTags))
            return true;
          if (galriNorViewModel.Instrument is BrivaTia.v240.GalriNorInstrument instrument240 && await instrument240.GetDataRecordsCount() > 0 && await instrument240.GetConfig() is BrivaTia.v240.Concretes.InstrumentConfig config240 && this.DataTagsDiffer(config240.DataTags))
            return true;
          if (galriNorViewModel.Instrument is BrivaTia.v250.GalriNorInstrument instrument250 && await instrument250.GetDataRecordsCount() > 0 && await instrument250.GetConfig() is BrivaTia.v250.Concretes.InstrumentConfig config250 && this.DataTagsDiffer(config250.DataTags))
            return true;
          return galriNorViewModel.Instrument is BrivaTia.v260.GalriNorInstrument instrument260 && await instrument260.GetDataRecordsCount() > 0 && await instrument260.GetConfig() is BrivaTia.v260.Concretes.InstrumentConfig config260 && this.DataTagsDiffer(config260.DataTags);
        }

        private bool DataTagsDiffer(IEnumerable<DataTag> instrumentDataTags)
        {
          // Only tag names are compared, as JSON text, so order matters. Instrument tags [A, B]
          // against view-model tags [B, A] serialize differently and count as differing.
          string instrumentTagNames = JsonConvert.SerializeObject(instrumentDataTags.Select(d => new { d.name }));
          ObservableCollection<DataTagViewModel> dataTags = this.ViewModel!.DataTags;
          // If the view model has no tag collection, this is null and serializes to "null". That
          // never equals a serialized list, not even an empty "[]".
          var viewModelTags = dataTags?.Select(d => new { d.DataTag.name });
          string viewModelTagNames = JsonConvert.SerializeObject(viewModelTags);
          return instrumentTagNames != viewModelTagNames;
        }

        private async Task SaveViewModelChanges()
        {
          bool saved = await this.ViewModel!.SaveChanges();
          // The audit logger is notified whatever the save result, so anything bound to it
          // refreshes even after a failed save.
          this.ViewModel.AuditLogger.OnPropertyChanged();
          if (!saved)
            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog()
            {
              MessageText = ((string) this.TryFindResource("Error_Instrument_Communication_Failure"))
            });
        }

        private void UndoChanges(object sender, RoutedEventArgs e)
        {
          this.Undo();
        }

        /// <summary>
        /// Restores a view model to the snapshot taken before the given entry. It does nothing when
        /// the entry is null, has no snapshot, or the view model is not a GalriNorViewModelBase.
        /// </summary>
        private void ApplyDataSnapshot(AuditLogEntry? auditLogEntry)
        {
          QuaveTix.ViewModels.GalriNorViewModelBase? galriNorViewModelBase = this.ViewModel as QuaveTix.ViewModels.GalriNorViewModelBase;
          QuaveTix.ViewModels.GalriNorDataSnapshot? obj;
          if (galriNorViewModelBase == null)
            return;
          obj = auditLogEntry?.DataSnapshotBefore as QuaveTix.ViewModels.GalriNorDataSnapshot;
          if (obj == null)
            return;
          ObservableCollection<AuditLogEntry> auditLogEntries = galriNorViewModelBase.AuditLogger.AuditLogEntries;
          // The log entries are detached while the snapshot loads and then reattached, so the same
          // history collection remains after the load.
          galriNorViewModelBase.AuditLogger.AuditLogEntries = null;
          // Detaching and reattaching the DataContext makes bindings re-read the loaded data and
          // runs OnDataContextChanged again.
          this.DataContext = null;
          galriNorViewModelBase.LoadDataSnapshot(obj);
          this.DataContext = galriNorViewModelBase;
          galriNorViewModelBase.AuditLogger.AuditLogEntries = auditLogEntries;
          // Marks the applied entry as the logger's current position, which later undo and redo
          // steps move from.
          galriNorViewModelBase.AuditLogger.CurrentLogIndex = auditLogEntry;
          this.ViewModel!.AuditLogger.OnPropertyChanged();
        }

        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          object selectedItem = this.NavigationView.SelectedItem;
          if (!(selectedItem is QuaveTix.ViewModels.Navigation.ConfigurationMenuItem itemToDisplay))
            return;
          // Tabs are matched by comparing the tab Header with the item's ContentType. With no
          // match, tabItem is null and the tab selection is cleared.
          TabItem tabItem = this.ContentTab.Items.Cast<TabItem>().FirstOrDefault<TabItem>(tab => tab.Header.Equals(itemToDisplay.ContentType));
          // Skips reassigning a tab that is already selected.
          if (this.ContentTab.SelectedItem != null && this.ContentTab.SelectedItem.Equals(tabItem))
            return;
          this.ContentTab.SelectedItem = tabItem;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
          // Only Ctrl combinations are handled; every other key passes through untouched.
          if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            return;
          if (e.Key == Key.Z)
          {
            this.Undo();
            // Marking the key handled keeps the focused control from also applying its own undo.
            e.Handled = true;
          }
          else
          {
            if (e.Key != Key.Y)
              return;
            this.Redo();
            e.Handled = true;
          }
        }

        private void Redo()
        {
          if (!(this.ViewModel is QuaveTix.ViewModels.GalriNorViewModelBase viewModel))
            return;
          // The logger supplies the entry to move forward to; a null result leaves the data
          // unchanged.
          AuditLogEntry auditLogEntry = viewModel.AuditLogger.GetNextDataSnapshot();
          this.ApplyDataSnapshot(auditLogEntry);
        }

        private void Undo()
        {
          if (!(this.ViewModel is QuaveTix.ViewModels.GalriNorViewModelBase viewModel))
            return;
          // The false argument is passed through to the logger's lookup as it stands. As with
          // Redo, a null entry means nothing is applied.
          AuditLogEntry auditLogEntry = viewModel.AuditLogger.GetPreviousDataSnapshot(false);
          this.ApplyDataSnapshot(auditLogEntry);
        }
    }
}
