/*
 * A WPF navigation menu for editing a device configuration. When the data context changes it
 * rebuilds a list of menu items that depends on the bound view model's type, and for one type also
 * on its device model. Choosing an item selects the content tab whose header equals the item's
 * content type. Undo and redo, from buttons or Ctrl+Z/Ctrl+Y, take entries from the view model's
 * audit logger and reload their snapshots into the same view model. Saving first checks the device
 * serial number against the instrument's. Leaving for home may ask for confirmation, then reverts
 * unsaved edits, clears the data context and changes ActivePanel.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrivaTia.v200.Concretes;
using QuaveTix.Controls;
using QuaveTix.Controls.MainPanel;
using QuaveTix.Fonts;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Navigation;

namespace QuaveTix.Views.Navigation
{
    /// <summary>
    /// Interaction logic for DDTPConfigNavigationMenu.xaml
    /// </summary>
    public partial class DDTPConfigNavigationMenu : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to DDTPConfigSelection. Only assignments made through the ActivePanel CLR
        /// setter raise PropertyChanged; a binding or direct SetValue writes the dependency
        /// property without going through that setter.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty =
            DependencyProperty.Register(nameof(ActivePanel), typeof(MainPanelType), typeof(DDTPConfigNavigationMenu),
                new PropertyMetadata(MainPanelType.DDTPConfigSelection));

        /// <summary>
        /// Backing field for Items, the collection that OnDataContextChanged clears and refills
        /// with menu entries.
        /// </summary>
        private ObservableCollection<ConfigurationMenuItem> _items;

        /// <summary>
        /// The data context for which a menu was last built. It is assigned only in the branches
        /// that add items, so a context that matches no branch never updates it.
        /// </summary>
        private object previousDataContext;

        /// <summary>
        /// Items is created before InitializeComponent, so the collection already exists when the
        /// XAML loads. NavigationView is a XAML-named element and is null until InitializeComponent
        /// runs, which is why its SelectionChanged handler is attached afterwards.
        /// </summary>
        public DDTPConfigNavigationMenu()
        {
            Items = new ObservableCollection<ConfigurationMenuItem>();
            PreviewKeyDown += OnKeyDown;
            InitializeComponent();
            NavigationView.SelectionChanged += NavigationViewSelectionChanged;
            DataContextChanged += OnDataContextChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null whenever DataContext is not a DDTPConfigViewModel, including right after navigating
        /// home sets DataContext to null; every caller below checks for this.
        /// </summary>
        public DDTPConfigViewModel ViewModel => DataContext as DDTPConfigViewModel;

        /// <summary>
        /// Assigning the same instance returns early without a notification. Otherwise the old and
        /// new collections are passed as before and after to OnPropertyChanged.
        /// </summary>
        public ObservableCollection<ConfigurationMenuItem> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;

                var before = Items;
                _items = value;
                var after = Items;

                OnPropertyChanged(nameof(Items), before, after);
            }
        }

        /// <summary>
        /// The value is read back after SetValue, so "after" is what the dependency property
        /// actually holds. Example: setting ConfigSelection when it already holds ConfigSelection
        /// returns at the equality check and raises nothing.
        /// </summary>
        public MainPanelType ActivePanel
        {
            get => (MainPanelType) GetValue(ActivePanelProperty);
            set
            {
                if (ActivePanel == value) return;

                var before = ActivePanel;
                SetValue(ActivePanelProperty, value);
                var after = ActivePanel;

                OnPropertyChanged(nameof(ActivePanel), before, after);
            }
        }

        /// <summary>
        /// Raises PropertyChanged directly; the property setters do not call this themselves but go
        /// through OnPropertyChanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The actual raise is passed to PropertyChangedNotificationInterceptor.Intercept as a
        /// callback, together with the name and old/new values; the interceptor decides whether and
        /// when that callback runs.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName),
                propertyName, before, after);
        }

        /// <summary>
        /// Rebuilds the menu for the new view model. The next two checks also stop
        /// ApplyDataSnapshot from rebuilding it: that method sets DataContext to null, which
        /// returns at the first check, and then back to the same view model, which matches
        /// previousDataContext and returns at the second, so the menu and selected tab survive an
        /// undo or redo.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // WPF control like ComboBox seem to call this event after their selected value updates, but doesn't call
            // OnPropertyChanged for some reason, this blocks playback of changes in ComboBox.
            // Work around this by checking if the change was simply the event being called a second time.
            if (e.NewValue == null) return;
            if (previousDataContext != null && e.NewValue == previousDataContext) return;

            // Items is cleared before the type test. A view model that matches no case, or an Apex
            // view model with another device model or null Settings, therefore ends with an empty
            // menu.
            Items.Clear();
            switch (e.NewValue)
            {
                // For this view model the menu depends on Settings.DeviceModelType: ApexR gets
                // seven entries, ApexRXp gets six without the display entry, and any other value
                // gets none.
                case ApexRDDTPConfigViewModel apexRDDTpViewModel:
                    if (apexRDDTpViewModel.Settings?.DeviceModelType == DDTPViewModel.DeviceModel.ApexR)
                    {
                        // Recorded only once a menu is actually built, so a later repeat event for
                        // this same instance is ignored.
                        previousDataContext = e.NewValue;
                        // Each entry's ContentType must equal the Header of one of ContentTab's
                        // TabItems, or selecting it finds no tab. TryFindResource returns null for
                        // a missing key, which leaves the label or tooltip text null rather than
                        // throwing.
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Date_Settings"),
                            Icon = MaterialIcon.calendar,
                            ContentType = ConfigurationMenuType.Date,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Date_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Date_Time")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Sample_Settings"),
                            Icon = MaterialIcon.clock,
                            ContentType = ConfigurationMenuType.Sample,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Sample_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Sample_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Protocol_Settings"),
                            Icon = MaterialIcon.cog,
                            ContentType = ConfigurationMenuType.Protocol,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Protocol_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Protocol_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Channel_Settings"),
                            Icon = MaterialIcon.chart_bubble,
                            ContentType = ConfigurationMenuType.Channel,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Channel_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Channel_Settings")
                            }
                        });
                        // Display entry, present only in the ApexR branch; the ApexRXp branch
                        // below goes straight from channel settings to smart bracket.
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Display_Settings"),
                            Icon = MaterialIcon.monitor,
                            ContentType = ConfigurationMenuType.Display,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Display_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Display_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Smart_Bracket_Settings"),
                            Icon = MaterialIcon.router_network,
                            ContentType = ConfigurationMenuType.SmartBracket,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Smart_Bracket_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Smart_Bracket_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("Label_Report"),
                            Icon = MaterialIcon.file_certificate,
                            ContentType = ConfigurationMenuType.DDTPPdfReport,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("Label_Report"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_DDTP_Report")
                            }
                        });
                    }
                    else if (apexRDDTpViewModel.Settings?.DeviceModelType == DDTPViewModel.DeviceModel.ApexRXp)
                    {
                        // Same order as ApexR minus Display: Date, Sample, Protocol, Channel,
                        // SmartBracket, then the report entry.
                        previousDataContext = e.NewValue;
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Date_Settings"),
                            Icon = MaterialIcon.calendar,
                            ContentType = ConfigurationMenuType.Date,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Date_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Date_Time")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Sample_Settings"),
                            Icon = MaterialIcon.clock,
                            ContentType = ConfigurationMenuType.Sample,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Sample_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Sample_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Protocol_Settings"),
                            Icon = MaterialIcon.cog,
                            ContentType = ConfigurationMenuType.Protocol,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Protocol_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Protocol_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Channel_Settings"),
                            Icon = MaterialIcon.chart_bubble,
                            ContentType = ConfigurationMenuType.Channel,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Channel_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Channel_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("DDTP_Smart_Bracket_Settings"),
                            Icon = MaterialIcon.router_network,
                            ContentType = ConfigurationMenuType.SmartBracket,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("DDTP_Smart_Bracket_Settings"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_Smart_Bracket_Settings")
                            }
                        });
                        Items.Add(new ConfigurationMenuItem
                        {
                            MenuLabel = (string) TryFindResource("Label_Report"),
                            Icon = MaterialIcon.file_certificate,
                            ContentType = ConfigurationMenuType.DDTPPdfReport,
                            ToolTip = new LorledorToolTip
                            {
                                Heading = (string) TryFindResource("Label_Report"),
                                Message = (string) TryFindResource("Config_Menu_Tooltip_DDTP_Report")
                            }
                        });
                    }

                    break;
                // The manifold menu has nine entries: Date, Sequence, Protocol, Communication,
                // Alignment, Analog, ManualInterface, RealTime and the report, and it does not
                // depend on any device model setting.
                case ManifoldDDTPConfigViewModel _:
                    previousDataContext = e.NewValue;
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("DDTP_Date_Settings"),
                        Icon = MaterialIcon.calendar,
                        ContentType = ConfigurationMenuType.Date,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("DDTP_Date_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Date_Time")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Sequence_Settings"),
                        Icon = MaterialIcon.clock,
                        ContentType = ConfigurationMenuType.Sequence,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Sequence_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Sequence_Settings")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("DDTP_Protocol_Settings"),
                        Icon = MaterialIcon.cog,
                        ContentType = ConfigurationMenuType.Protocol,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("DDTP_Protocol_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Protocol_Settings")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Communication_Settings"),
                        Icon = MaterialIcon.transit_connection,
                        ContentType = ConfigurationMenuType.Communication,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Communication_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Communication_Settings")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Alignment_Settings"),
                        Icon = MaterialIcon.monitor,
                        ContentType = ConfigurationMenuType.Alignment,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Alignment_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Alignment_Settings")
                        }
                    });
                    // Its label and tooltip use the vacuum resources but its ContentType is
                    // Analog, so the tab this entry opens is the one whose header is Analog.
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Vacuum_Settings"),
                        Icon = MaterialIcon.chart_areaspline,
                        ContentType = ConfigurationMenuType.Analog,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Vacuum_Settings"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Vacuum_Settings")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Manual_Interface"),
                        Icon = MaterialIcon.cog,
                        ContentType = ConfigurationMenuType.ManualInterface,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Manual_Interface"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Manual_Interface")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Real_Time"),
                        Icon = MaterialIcon.clock,
                        ContentType = ConfigurationMenuType.RealTime,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Real_Time"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_Real_Time")
                        }
                    });
                    Items.Add(new ConfigurationMenuItem
                    {
                        MenuLabel = (string) TryFindResource("Label_Report"),
                        Icon = MaterialIcon.file_certificate,
                        ContentType = ConfigurationMenuType.DDTPPdfReport,
                        ToolTip = new LorledorToolTip
                        {
                            Heading = (string) TryFindResource("Label_Report"),
                            Message = (string) TryFindResource("Config_Menu_Tooltip_DDTP_Report")
                        }
                    });

                    break;
            }

            // Runs for every non-repeated, non-null data context, even when no case matched, so
            // the first content tab is shown; NavigationView's own selection is not changed here.
            ContentTab.SelectedIndex = 0;
        }

        private void ButtonHome_Click(object sender, RoutedEventArgs e)
        {
            NavigateHome();
        }

        /// <summary>
        /// Reverts the view model to its state before the first recorded change. It returns without
        /// doing anything unless UnsavedChanges is true, and it throws when there are unsaved
        /// changes but no audit entry holds a before-snapshot.
        /// </summary>
        public void DiscardChanges()
        {
            if (ViewModel?.UnsavedChanges != true)
            {
                // Do not discard unchanged settings
                return;
            }

            if (ViewModel != null)
            {
                // The earliest entry with a before-snapshot holds the state as it was loaded, so
                // applying it undoes every recorded edit at once.
                var firstLogDataSnapshot = ViewModel.AuditLogger.AuditLogEntries
                                                    .FirstOrDefault(auditLogEntry => auditLogEntry.DataSnapshotBefore != null);
                if (firstLogDataSnapshot != null)
                {
                    ApplyDataSnapshot(firstLogDataSnapshot);
                    // The snapshot is applied while the audit entries still exist; only then is
                    // the logger reset against the reverted view model, which starts a fresh
                    // history.
                    ViewModel.AuditLogger.ResetLogger(ViewModel, ViewModel.GetDataSnapshot);
                    return;
                }
            }

            throw new Exception(
                "A change was made to the view model, and that change was not recorded by the audit logger");
        }

        /// <summary>
        /// Without unsaved changes it leaves at once; the DiscardChanges call inside then returns
        /// early. With unsaved changes a Yes/No dialog is shown and the callback discards and
        /// leaves only on Yes; No keeps the user on this screen with edits intact.
        /// </summary>
        public void NavigateHome()
        {
            if (ViewModel?.UnsavedChanges != true)
            {
                DiscardChangesAndNavigateHome();
                return;
            }

            var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = (string) TryFindResource("Message_Discard_Changes_Confirmation")
            };

            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Yes)
                {
                    DiscardChangesAndNavigateHome();
                }

                return;
            });
        }

        /// <summary>
        /// The order matters. DiscardChanges needs ViewModel, so it runs before DataContext is
        /// cleared. Setting DataContext to null hits the null check in OnDataContextChanged, so
        /// Items is left unchanged. ActivePanel then moves to ConfigSelection, not to the
        /// DDTPConfigSelection default.
        /// </summary>
        private void DiscardChangesAndNavigateHome()
        {
            DiscardChanges();
            DataContext = null;
            ActivePanel = MainPanelType.ConfigSelection;
        }

        /// <summary>
        /// Handler for the redo control, following the same path as Ctrl+Y.
        /// </summary>
        private void RedoChanges(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            Redo();
        }

        /// <summary>
        /// Runs as an async void event handler, so all failures are caught inside and reported with
        /// a dialog. Flow: show an indeterminate overlay, read the serial number from the device,
        /// compare it with the instrument's stored serial, and only on a match save. Example:
        /// stored "A1", device "B2" shows the mismatch message and goes home; device "" shows the
        /// update failure and stays; device "A1" saves.
        /// </summary>
        private async void SaveChanges(object sender, RoutedEventArgs e)
        {
            LorledorProgressBar progressBar = null;
            try
            {
                progressBar = new LorledorProgressBar
                {
                    ProgressLabel = (string) TryFindResource("Label_Saving_Configuration"),
                    ProgressBar =
                    {
                        IsIndeterminate = true
                    }
                };

                progressBar.ShowOverlay();

                var originalSerial = ViewModel.Instrument.SerialNumber;
                var serialNumber = await ViewModel.GetSerialNumberFromDevice();
                // A mismatch only counts when the device returned a serial. The overlay is hidden
                // before the awaited dialog. Once that dialog is dismissed, unsaved edits are
                // reverted and the view goes home, because they belong to a different instrument.
                if (!string.IsNullOrEmpty(serialNumber) && originalSerial != serialNumber)
                {
                    progressBar.HideOverlay();
                    await new ConfirmationDialog
                          {
                              MessageText = string.Format(
                                  (string) TryFindResource("Message_Error_Instrument_Mismatch"),
                                  originalSerial,
                                  serialNumber)
                          }
                          .ShowTaskOverlay();
                    DiscardChangesAndNavigateHome();
                    return;
                }

                // Reached only when no mismatch was found, so this covers a null or empty serial
                // from the device: the save is skipped, edits are kept, and the generic update
                // failure is shown.
                if (string.IsNullOrEmpty(serialNumber))
                {
                    progressBar.HideOverlay();
                    await new ConfirmationDialog
                          {
                              MessageText =
                                  (string) TryFindResource("Error_Legacy_Configuration_Update_Failure")
                          }
                          .ShowTaskOverlay();
                    return;
                }


                // The audit logger is notified whether the save returned true or false, before the
                // overlay is hidden and the outcome dialog is chosen.
                var result = await ViewModel.SaveChanges();
                ViewModel.AuditLogger.OnPropertyChanged();

                progressBar.HideOverlay();

                if (result)
                {
                    // Unlike the mismatch dialog these result dialogs are not awaited, so the
                    // handler finishes while the message is still shown.
                    new ConfirmationDialog
                    {
                        MessageText =
                            (string) TryFindResource("Label_DDTP_Instrument_Update_Message")
                    }.ShowConfirmationDialogOverlay();
                }
                else
                {
                    new ConfirmationDialog
                    {
                        MessageText =
                            (string) TryFindResource("Error_Legacy_Configuration_Update_Failure")
                    }.ShowConfirmationDialogOverlay();
                }
            }
            catch (Exception failure)
            {
                // progressBar is null if the failure happened while constructing it, hence the
                // null-conditional hide.
                Serilog.Log.Warning(failure, "Error saving the DDTP configuration changes");
                progressBar?.HideOverlay();
                new ConfirmationDialog
                {
                    MessageText = (string) TryFindResource("Error_Legacy_Configuration_Update_Failure")
                }.ShowConfirmationDialogOverlay();
            }
        }


        /// <summary>
        /// Handler for the undo control, following the same path as Ctrl+Z.
        /// </summary>
        private void UndoChanges(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            Undo();
        }

        /// <summary>
        /// Reloads the view model from an entry's DataSnapshotBefore. It returns without change
        /// when there is no view model, the entry is null, or the snapshot is not a DDTPViewModel,
        /// which is what happens when undo or redo yields no entry.
        /// </summary>
        private void ApplyDataSnapshot(AuditLogEntry auditLogEntry)
        {
            if (ViewModel == null) return;
            var viewModel = ViewModel;
            if (!(auditLogEntry?.DataSnapshotBefore is DDTPViewModel dataSnapshot)) return;

            // The same list instance is put back after loading, so the undo/redo history survives
            // while LoadDataSnapshot runs with no entry list on the logger.
            var tempAuditLogEntries = viewModel.AuditLogger.AuditLogEntries;

            viewModel.AuditLogger.AuditLogEntries = null;
            // Detaching and then reattaching the same view model makes every binding under this
            // control read its values again after the load. The repeated data context is ignored
            // by OnDataContextChanged, so the menu is not rebuilt.
            DataContext = null;
            viewModel.LoadDataSnapshot(dataSnapshot);
            DataContext = viewModel;
            viewModel.AuditLogger.AuditLogEntries = tempAuditLogEntries;
            // The applied entry becomes the logger's current position, which GetNextDataSnapshot
            // and GetPreviousDataSnapshot then move from.
            viewModel.AuditLogger.CurrentLogIndex = auditLogEntry;

            ViewModel.AuditLogger.OnPropertyChanged();
        }

        /// <summary>
        /// Maps the chosen menu item to a tab by comparing each TabItem Header with the item's
        /// ContentType. Cast&lt;TabItem&gt; throws if ContentTab holds anything else, and when no
        /// header matches, contentTab is null and the tab selection is cleared.
        /// </summary>
        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = NavigationView.SelectedItem;
            if (!(selectedItem is ConfigurationMenuItem selectedMenuItem))
            {
                return;
            }

            TabItem contentTab = ContentTab.Items
                                           .Cast<TabItem>()
                                           .FirstOrDefault(tab =>
                                               tab.Header.Equals(selectedMenuItem.ContentType));
            // Assigning only when the tab differs avoids re-selecting the tab that is already
            // shown.
            if (ContentTab.SelectedItem == null || !ContentTab.SelectedItem.Equals(contentTab))
            {
                ContentTab.SelectedItem = contentTab;
            }
        }

        /// <summary>
        /// Hooked to PreviewKeyDown, which tunnels down from this control before focused children
        /// receive the key, so Ctrl+Z and Ctrl+Y reach the audit-log undo and redo first; marking
        /// them handled stops a focused text box from running its own undo. HasFlag also matches
        /// Ctrl+Shift, so Ctrl+Shift+Z undoes as well.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (e.Key == Key.Z)
                {
                    Undo();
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
        /// Asks the logger for the next entry and applies that entry's before-snapshot; nothing
        /// happens when the logger returns no usable entry.
        /// </summary>
        private void Redo()
        {
            if (ViewModel == null)
            {
                return;
            }

            var dataSnapshot = ViewModel.AuditLogger.GetNextDataSnapshot();

            ApplyDataSnapshot(dataSnapshot);
        }


        /// <summary>
        /// Asks the logger for the previous entry and applies its before-snapshot through the same
        /// path as redo.
        /// </summary>
        private void Undo()
        {
            if (ViewModel == null)
            {
                return;
            }

            var dataSnapshot = ViewModel.AuditLogger.GetPreviousDataSnapshot(false);

            ApplyDataSnapshot(dataSnapshot);
        }
    }
}
