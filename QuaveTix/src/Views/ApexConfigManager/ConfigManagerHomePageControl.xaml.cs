/*
 * Manages instrument configurations from one panel. The user picks a discovered instrument and a
 * stored configuration file, then edits one of three config kinds (GalriNor, legacy or DDTP),
 * imports, exports or upgrades files, downloads a configuration from an instrument, or uploads a
 * file to one. Most instrument actions first go through ValidateInstrument, which reconnects and
 * checks the serial number. Auto-discovered GalriNor devices then pass
 * GetUserInstrumentPermissions, which checks that the device is idle, checks its firmware and may
 * ask the user to log in. Editors open through the Open*View methods, which set a view-context
 * dependency property and switch ActivePanel. Slow work runs in Task.Run, with UI changes sent
 * through Application.Current.Dispatcher, and the UpdateInProgress flag and
 * NavMenu.ViewModelClosed timestamp are shared across methods.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BrivaTia;
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v210;
using BrivaTia.v210.Concretes;
using BrivaTia.v220;
using BrivaTia.v230;
using BrivaTia.v240;
using BrivaTia.v250;
using BrivaTia.v260;
using BrivaTia.v260.Concretes;
using BrivaTia.Helper;
using BrivaTia.Instrument;
using BrivaTia.Instrument.JsonInterfaces;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;
using Database.Model;
using DDTPControls;
using LegacyPortableDriver;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using Newtonsoft.Json;
using Serilog;
using Telerik.Windows.Controls;
using QuaveTix.ViewModels.AutoDiscovery;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Navigation;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.DataTags;
using QuaveTix.Views.ApexUploadConfig;
using QuaveTix.Views.AutoDiscovery;
using QuaveTix.Views.InstrumentAuthentication;
using QuaveTix.Views.Legacy;
using QuaveTix.Views.Legacy.Connection;
using Path = System.IO.Path;

namespace QuaveTix.Views.ApexConfigManager
{
    /// <summary>
    /// Interaction logic for ConfigManagerHomePageControl.xaml
    /// </summary>
    public partial class ConfigManagerHomePageControl : LorledorMainPanel, INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Registered as a bubbling routed event, so handlers on this control or on any ancestor
        /// can receive it through the CLR wrapper below.
        /// </summary>
        public static readonly RoutedEvent AddGalriNorConfigFileClickedEvent = EventManager.RegisterRoutedEvent(
            "AddGalriNorConfigFileClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ConfigManagerHomePageControl));

        /// <summary>
        /// Wrapper that stores and removes handlers in the routed event system instead of in a
        /// delegate field, so XAML and code subscriptions share one list.
        /// </summary>
        public event RoutedEventHandler AddGalriNorConfigFileClicked
        {
            add => AddHandler(AddGalriNorConfigFileClickedEvent, value);
            remove => RemoveHandler(AddGalriNorConfigFileClickedEvent, value);
        }

        /// <summary>
        /// Raised by LorledorPanelHeader_OnEditButtonClicked, and Init subscribes
        /// ConfigFileList.OnEditConfig to it, so the header's edit button reaches the config list
        /// through this event.
        /// </summary>
        public static readonly RoutedEvent EditGalriNorConfigFileClickedEvent = EventManager.RegisterRoutedEvent(
            "EditGalriNorConfigFileClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ConfigManagerHomePageControl));

        public event RoutedEventHandler EditGalriNorConfigFileClicked
        {
            add => AddHandler(EditGalriNorConfigFileClickedEvent, value);
            remove => RemoveHandler(EditGalriNorConfigFileClickedEvent, value);
        }

        /// <summary>
        /// Raised by LorledorPanelHeader_OnDeleteButtonClicked, and Init subscribes the local
        /// removal handler, which deletes the selected config and then clears any legacy location
        /// list that pointed at it.
        /// </summary>
        public static readonly RoutedEvent RemoveGalriNorConfigFileClickedEvent = EventManager.RegisterRoutedEvent(
            "RemoveGalriNorConfigFileClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ConfigManagerHomePageControl));

        public event RoutedEventHandler RemoveGalriNorConfigFileClicked
        {
            add => AddHandler(RemoveGalriNorConfigFileClickedEvent, value);
            remove => RemoveHandler(RemoveGalriNorConfigFileClickedEvent, value);
        }

        /// <summary>
        /// Holds the GalriNor view model shown in the instrument config panel, null by default. It
        /// is set by OpenConfigView and cleared when the inner menu loses its context, when
        /// OnEditConfig hits an ArgumentException, and when a progress sequence ends.
        /// </summary>
        public static readonly DependencyProperty ConfigViewContextProperty = DependencyProperty.Register(
            nameof(ConfigViewContext), typeof(IGalriNorViewModel), typeof(ConfigManagerHomePageControl), new PropertyMetadata(default(IGalriNorViewModel)));

        /// <summary>
        /// Holds the legacy view model shown in the legacy config panel, set by
        /// OpenLegacyConfigView from OnEditConfig and EditManifoldManualMode.
        /// </summary>
        public static readonly DependencyProperty LegacyConfigViewContextProperty = DependencyProperty.Register(
            nameof(LegacyConfigViewContext), typeof(LegacyInstrumentConfigViewModel), typeof(ConfigManagerHomePageControl), new PropertyMetadata(default(LegacyInstrumentConfigViewModel)));
        
        /// <summary>
        /// Holds the DDTP view model shown in the DDTP config panel, set by OpenDDTPConfigView from
        /// both OnEditConfig and EditDDTPInstrument.
        /// </summary>
        public static readonly DependencyProperty DDTPConfigViewContextProperty = DependencyProperty.Register(
            nameof(DDTPConfigViewContext), typeof(DDTPConfigViewModel), typeof(ConfigManagerHomePageControl), new PropertyMetadata(default(DDTPConfigViewModel)));

        /// <summary>
        /// The setter reads the value back after SetValue so the notice carries the effective
        /// value, and it passes both old and new values to OnPropertyChanged. WPF bindings call
        /// SetValue directly, so only code that assigns through this setter raises the notice.
        /// </summary>
        public IGalriNorViewModel ConfigViewContext
        {
            get => (IGalriNorViewModel) GetValue(ConfigViewContextProperty);
            set
            {
                // Uses the static object.Equals, so two nulls or the same instance count as equal
                // and nothing is written or raised.
                if (Equals(ConfigViewContext, value))
                {
                    return;
                }

                var before = ConfigViewContext;
                SetValue(ConfigViewContextProperty, value);
                var after = ConfigViewContext;
                OnPropertyChanged(nameof(ConfigViewContext), before, after);
            }
        }

        /// <summary>
        /// Same read-back and notify pattern as ConfigViewContext, applied to the legacy view
        /// model.
        /// </summary>
        public LegacyInstrumentConfigViewModel LegacyConfigViewContext
        {
            get => (LegacyInstrumentConfigViewModel) GetValue(LegacyConfigViewContextProperty);
            set
            {
                if (Equals(LegacyConfigViewContext, value))
                {
                    return;
                }

                var before = LegacyConfigViewContext;
                SetValue(LegacyConfigViewContextProperty, value);
                var after = LegacyConfigViewContext;
                OnPropertyChanged(nameof(LegacyConfigViewContext), before, after);
            }
        }

        /// <summary>
        /// Same read-back and notify pattern as ConfigViewContext, applied to the DDTP view model.
        /// </summary>
        public DDTPConfigViewModel DDTPConfigViewContext
        {
            get => (DDTPConfigViewModel)GetValue(DDTPConfigViewContextProperty);
            set
            {
                if (Equals(DDTPConfigViewContext, value))
                {
                    return;
                }

                var before = DDTPConfigViewContext;
                SetValue(DDTPConfigViewContextProperty, value);
                var after = DDTPConfigViewContext;
                OnPropertyChanged(nameof(DDTPConfigViewContext), before, after);
            }
        }

        /// <summary>
        /// Selects which panel the view shows. The default ConfigSelection matches the argument
        /// passed to the base constructor, the Open*View methods switch it to an editor panel, and
        /// the error and completion paths switch it back to selection.
        /// </summary>
        public static readonly DependencyProperty ActivePanelProperty = DependencyProperty.Register(nameof(ActivePanel), typeof(MainPanelType), typeof(ConfigManagerHomePageControl), new PropertyMetadata(MainPanelType.ConfigSelection));

        /// <summary>
        /// Enum values are compared directly, so assigning the current panel again raises no
        /// notice.
        /// </summary>
        public MainPanelType ActivePanel
        {
            get => (MainPanelType) GetValue(ActivePanelProperty);
            set
            {
                if (ActivePanel == value)
                {
                    return;
                }

                var before = ActivePanel;
                SetValue(ActivePanelProperty, value);
                var after = ActivePanel;
                OnPropertyChanged(nameof(ActivePanel), before, after);
            }
        }

        /// <summary>
        /// Uses just the first of possibly several selected instruments, and yields null while the
        /// ApexList element does not exist or nothing is selected.
        /// </summary>
        public ILorledorInstrument SelectedInstrument => ApexList?.SelectedInstruments.FirstOrDefault();

        /// <summary>
        /// Computed from SelectedInstrument, so its change notice comes from
        /// ApexList_OnSelectedInstrumentChanged rather than from a setter.
        /// </summary>
        public bool EditEnabled => SelectedInstrument != null;

        /// <summary>
        /// The as cast gives null when the grid has no selection or the selected row is not a
        /// config view model, which makes SelectedInstrumentCanUploadConfigFile false.
        /// </summary>
        public IInstrumentConfigViewModel SelectedConfigFile => ConfigFileList?.ConfigGridView.SelectedItem as IInstrumentConfigViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One overlay shared by every progress sequence reported through
        /// InstrumentOnProgressStatus. Its maximum is set to 100 in the constructor, so a reported
        /// percentage such as 40 is placed on the bar unchanged.
        /// </summary>
        private readonly LorledorProgressBar ProgressBarProgressStatusUpdate;

        /// <summary>
        /// Set by the first in-progress report and cleared by the end report; the close callback of
        /// the upload overlay polls it before closing the connection.
        /// </summary>
        private bool _UpdateInProgress = false;
        /// <summary>
        /// Private, but it still goes through OnPropertyChanged so the interceptor sees its before
        /// and after values like the public properties.
        /// </summary>
        private bool UpdateInProgress
        {
            get => _UpdateInProgress;
            set
            {
                if (_UpdateInProgress == value)
                {
                    return;
                }

                var before = UpdateInProgress;
                _UpdateInProgress = value;
                var after = UpdateInProgress;
                OnPropertyChanged(nameof(UpdateInProgress), before, after);
            }
        }

        /// <summary>
        /// Raises the event on the calling thread without any check; OnPropertyChanged reaches it
        /// through the interceptor callback.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each property setter calls this method. The interceptor gets the property name, the old
        /// and new values, and a callback that raises the event, and the interceptor decides
        /// whether and when that callback runs.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            QuaveTix.ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName, before, after);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The order matters here. The overlay is built first, then Init runs InitializeComponent,
        /// and only after that do the named XAML elements NavMenu and InstrumentConfig exist, so
        /// their events can be subscribed.
        /// </summary>
        public ConfigManagerHomePageControl()
            : base(MainPanelType.ConfigSelection)
        {
            // TryFindResource yields null when the resource key is missing, and the cast then
            // gives a null label instead of throwing.
            ProgressBarProgressStatusUpdate = new LorledorProgressBar {ProgressLabel = (string) Application.Current.TryFindResource("Message_Progress_Status_Update")};
            ProgressBarProgressStatusUpdate.ProgressBar.Maximum = 100;

            Init();
            NavMenu.NavigationView.SelectionChanged += NavigationView_SelectionChanged;
            InstrumentConfig.NavMenu.DataContextChanged += NavMenuOnDataContextChanged;
        }

        /// <summary>
        /// Subscribed in the constructor to the DataContextChanged event of the menu inside
        /// InstrumentConfig. A change to a non-null context leaves ConfigViewContext as it is.
        /// </summary>
        private void NavMenuOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the inner menu loses its context, the stale GalriNor view reference is dropped
            // here too.
            if (e.NewValue == null && ConfigViewContext != null)
            {
                ConfigViewContext = null;
            }
        }

        /// <summary>
        /// Selection changes to items that are not ConfigurationManagerMenuItem, and a cleared
        /// selection, leave the layout unchanged.
        /// </summary>
        private void NavigationView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(NavMenu.NavigationView.SelectedItem is ConfigurationManagerMenuItem selectedNavItem))
            {
                return;
            }

            // The legacy menu hides the GalriNor panel and lets the menu fill the width.
            if (selectedNavItem.ContentType.Equals(ConfigurationManagerMenuType.Legacy))
            {
                // Any menu type other than Legacy restores the GalriNor panel and left-aligns the
                // menu, so switching back undoes the legacy layout.
                GalriNorConfig.Visibility = Visibility.Collapsed;
                NavMenu.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
            else
            {
                GalriNorConfig.Visibility = Visibility.Visible;
                NavMenu.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// InitializeComponent has to run before the subscriptions, because ConfigFileList is a
        /// named XAML element. Edit clicks go straight to the list, while remove clicks go to a
        /// local handler that also clears legacy location lists.
        /// </summary>
        private void Init()
        {
            InitializeComponent();

            EditGalriNorConfigFileClicked += ConfigFileList.OnEditConfig;
            RemoveGalriNorConfigFileClicked += ConfigManagerHomePageControl_RemoveGalriNorConfigFileClicked;
        }

        /// <summary>
        /// Async void event handler, so exceptions not caught below surface on the dispatcher and
        /// not in the caller.
        /// </summary>
        private async void ConfigManagerHomePageControl_RemoveGalriNorConfigFileClicked(object sender, RoutedEventArgs e)
        {
            // Read before the removal so the location list of the config being removed is still
            // available afterwards. For any non-legacy config it is null, and the only thing that
            // happens is the removal.
            var locationList = (ConfigFileList.SelectedConfigProp as LegacyInstrumentConfigViewModel)?.LocationList;
            // RemoveSelectedConfig is always awaited. Cleanup runs only when it returns true and
            // the removed config had a location list.
            if (await ConfigFileList.RemoveSelectedConfig() && (locationList != null))
            {
                // remove the location list from any legacy instruments
                try
                {
                    using (var db = new ConfigDbContext())
                    {
                        // Every instrument row that points at the removed list's ID has both its
                        // navigation property and its foreign key cleared, and a single
                        // SaveChanges then commits all of them.
                        var instruments = db.Instruments.Where(i => i.LegacyLocationListId == locationList.LegacyLocationListId).ToArray();

                        foreach (var instrument in instruments)
                        {
                            instrument.LegacyLocationList = null;
                            instrument.LegacyLocationListId = null;
                        }

                        db.SaveChanges();
                    }

                    // Takes the static devicesLock from AutoDiscoveryViewModel, so this cleanup
                    // does not interleave with other code that holds the same lock while changing
                    // the device collection.
                    lock (AutoDiscoveryViewModel.devicesLock)
                    {
                        // In memory, only discovered legacy instruments that used the removed
                        // location list lose it. The list is copied under devicesLock before it
                        // is changed.
                        foreach (var instrument in ApexAutoDiscoveryList.AutoDiscoveryViewModel.Devices.OfType<LegacyInstrument>().ToList())
                        {
                            // Matched by LegacyLocationListId and not by reference, so an
                            // instrument holding a different object loaded for the same list is
                            // cleared as well.
                            if (instrument.LocationList?.LegacyLocationListId == locationList.LegacyLocationListId)
                            {
                                instrument.LocationList = null;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures are only logged. By this point the config itself has already been
                    // removed and stays removed.
                    Log.Warning(exception, "There was an issue removing the legacy location list from existing instruments.");
                }
            }
        }
        #endregion

        #region Configuration File Selection
        /// <summary>
        /// Drops the discovery list entry with this connection name, and is used after a failed
        /// connection so that the stale device disappears from the list.
        /// </summary>
        private void RemoveFailedConnection(string connectionName)
        {
            ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(connectionName);
        }
        #endregion

        #region Edit Configuration
        /// <summary>
        /// Used by GetUserInstrumentPermissions. Firmware whose version compares below
        /// FirmwareVersion20 is refused with the minimum-firmware message.
        /// </summary>
        public static bool ValidFirmware(AutoDiscoveryFirmware firmware)
            => ConfigurationHelper.GetVersion(firmware) >= Configuration.FirmwareVersion20;

        /// <summary>
        /// True only when a config file is selected, the instrument is IDLE (case-insensitive) or
        /// cached, and the types match. Types match when they are equal, or when neither is an
        /// GalriNor type, so two different non-GalriNor types still pass.
        /// </summary>
        public bool SelectedInstrumentCanUploadConfigFile
        {
            get
            {
                // A cached connection passes the status test whatever its RunningStatus is,
                // because the status of the real device is only checked later, in
                // ValidateInstrument and GetUserInstrumentPermissions.
                bool deviceIsCached = SelectedInstrument is CachedInstrumentConnection;
                // The static string.Equals returns false when there is no instrument or no status,
                // so in that case only a cached device can pass.
                bool instrumentStatusIdle = string.Equals(SelectedInstrument?.RunningStatus, "IDLE",
                    StringComparison.OrdinalIgnoreCase);

                // Without a selected config file the whole property is false, no matter how the
                // instrument looks.
                bool instrumentIdleOrCached = SelectedConfigFile != null && (instrumentStatusIdle || deviceIsCached);

                // Converts the instrument's model name back into a configuration type, so it can
                // be compared with the config file's ConfigType.
                var instrumentConfigType =
                    ValueConverters.ConfigurationTypeToName.Current.ConvertBack(SelectedInstrument?.ModelName);
                bool configurationTypesMatch = instrumentConfigType.Equals(SelectedConfigFile?.ConfigType) ||
                                               (!ValueConverters.ConfigurationTypeIsGalriNor.Current.Convert(instrumentConfigType) &&
                                               !ValueConverters.ConfigurationTypeIsGalriNor.Current.Convert(SelectedConfigFile?.ConfigType));

                // Both parts have to hold. For example, an idle instrument whose type is equal to
                // the file's type gives true, and the same pair with the instrument running gives
                // false.
                return instrumentIdleOrCached && configurationTypesMatch;
            }
        }

        /// <summary>
        /// The configure button acts on the first selected instrument, and does nothing when no
        /// instrument is selected.
        /// </summary>
        private void ButtonConfigureInstrument_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedInstrument != null)
            {
                OnEditInstrument(sender, SelectedInstrument);
            }
        }

        /// <summary>
        /// Opens the editor for a stored config. The steps run in this order: file permission check
        /// (which may show a login), menu permission update, loading overlay, initialization on a
        /// worker thread, then the view opens on the dispatcher. If the permission check fails, the
        /// method returns without showing anything.
        /// </summary>
        public async Task OnEditConfig(object sender, IInstrumentConfigViewModel instrumentConfig)
        {
            // Exactly one of these casts matches a known config type, and the other two stay null,
            // which selects the branch taken below.
            var viewModel = instrumentConfig as LegacyInstrumentConfigViewModel;
            var configFile = instrumentConfig as GalriNorConfigFileViewModel;
            var ddtpConfig = instrumentConfig as DDTPConfigViewModel;

            // Legacy and DDTP configs always return configurable with null permissions. A GalriNor
            // file either skips login, when its settings disable users, or shows the login window.
            var (perms_configurable, perms_loggedInUserPermission) = GetUserConfigFilePermissions(instrumentConfig);
            if (!perms_configurable)
            {
                return;
            }

            UserGroup loggedInUserPermissions = perms_loggedInUserPermission;
            // The About tab stays hidden for files. The update runs even when permissions are
            // null, and its result is used only when permissions are present.
            var navMenuPermissionsUpdated = InstrumentConfig.UpdateNavMenuPermissions(loggedInUserPermissions, showAboutTab: false);
            // Null permissions mean no user system, and the check is skipped. Otherwise
            // settingScreen.edit has to be true and the menu update has to succeed. For example,
            // edit true with a failed update is still refused.
            if (loggedInUserPermissions != null
                && !(loggedInUserPermissions.mainScreenPermissions?.settingScreen?.edit == true && navMenuPermissionsUpdated))
            {
                // On the refused path, a GalriNor file view model is closed before the message is
                // shown; legacy and DDTP configs never take this branch.
                if (configFile != null)
                {
                    await configFile.Close();
                }
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)FindResource("UserNotAuthorizedToChangeConfig")
                });
                return;
            }

            var progressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)TryFindResource("Label_Opening_Configuration"),
                ProgressBar = { IsIndeterminate = true }
            };
            TelerikRadWindowExt.ShowOverlay(progressBar);

            try
            {
                // Initialization and audit logger setup run off the UI thread, and each UI change
                // inside goes back through Dispatcher.Invoke.
                await Task.Run(async () =>
                {
                    // Reset before Initialize, so each open of the same view model starts again
                    // from a not-initiated state.
                    instrumentConfig.IsInitiated = false;
                    await instrumentConfig.Initialize();

                    // A DDTP config keeps its own AuditLogger, set while Initialize loads the
                    // device settings, and opens as EditDDTPInstrument opens one.
                    if (ddtpConfig != null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            OpenDDTPConfigView(ddtpConfig);
                            ddtpConfig.OnSettingsLoaded();
                        });
                        return;
                    }

                    // The logger is created on the first open and reset with the current snapshot
                    // source on later opens. Only a new legacy logger also receives
                    // AuditLoggerTypes; a reset does not pass them.
                    if (instrumentConfig.AuditLogger == null)
                    {
                        instrumentConfig.AuditLogger = viewModel == null
                            ? new AuditLogger(instrumentConfig, configFile.GetDataSnapshot)
                            : new AuditLogger(instrumentConfig, viewModel.GetDataSnapshot, viewModel.AuditLoggerTypes);
                    }
                    else if (viewModel == null)
                    {
                        instrumentConfig.AuditLogger.ResetLogger(instrumentConfig, configFile.GetDataSnapshot);
                    }
                    else
                    {
                        instrumentConfig.AuditLogger.ResetLogger(instrumentConfig, viewModel.GetDataSnapshot);
                    }

                    // View switching changes dependency properties, so it has to run on the
                    // dispatcher thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (viewModel != null)
                        {
                            OpenLegacyConfigView(viewModel);
                        }
                        else
                        {
                            OpenConfigView(configFile);
                            // The null-conditional leaves legacy opens unaffected. For GalriNor
                            // files the active directory user is recorded once the view has
                            // opened.
                            configFile?.UpsertLoggedInActiveDirectoryUser();
                        }
                    });
                });
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is handled here. It returns to config selection, closes
                // and clears any open GalriNor view and shows the exception text, while other
                // exceptions propagate after finally runs.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ActivePanel = MainPanelType.ConfigSelection;
                    // Closes any open GalriNor view before returning to selection, so no view keeps a
                    // half-opened config.
                    ConfigViewContext?.Close()?.Wait();
                    ConfigViewContext = null;
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = e.Message
                    });
                });
            }
            finally
            {
                // The finally block hides the overlay on every exit path, including the early DDTP
                // return and exceptions that are not caught.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    TelerikRadWindowExt.HideOverlay(progressBar);
                });

            }
        }

        /// <summary>
        /// Async void button path. The instrument is revalidated first, so a device that changed or
        /// dropped off returns early, and then the runtime type picks the editor.
        /// </summary>
        private async void OnEditInstrument(object sender, ILorledorInstrument selectedInstrument)
        {
            // The validated object can differ from the selected one, for example a fresh
            // LegacyInstrument wrapper or a DDTP instrument pulled out of a dual.
            selectedInstrument = await ValidateInstrument(selectedInstrument);
            if (selectedInstrument == null)
            {
                return;
            }

            switch (selectedInstrument)
            {
                case AutoDiscoverResponse galriNorInstrument:
                    {
                        await EditGalriNorInstrument(galriNorInstrument);
                        break;
                    }
                case DDTPInstrument ddtpInstrument:
                    {
                        await EditDDTPInstrument(ddtpInstrument);
                        break;
                    }
                // Legacy instruments are handled only when "IAQ" appears anywhere in the model
                // name, in any case; a model such as "x-iaq-200" matches. Other legacy models fall
                // through to the not-available message.
                case LegacyInstrument legacyInstrument when legacyInstrument.ModelName.IndexOf("IAQ", StringComparison.InvariantCultureIgnoreCase) != -1:
                    {
                        EditIaqParticleDensity(legacyInstrument);
                        break;
                    }
                case DualInstrument dualInstrument:
                    {
                        // Picks the first DDTP sub-instrument of the dual. A dual without one gets
                        // the not-available message.
                        if (dualInstrument.SupportedInstruments.FirstOrDefault((st) => st is DDTPInstrument) is DDTPInstrument ddtpSubInstrument)
                        {
                            await EditDDTPInstrument(ddtpSubInstrument);
                        }
                        else
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)FindResource("Message_Configuration_Not_Available")
                            });
                        }
                        break;
                    }
                // AutoDiscoverResponse is tested before the other cases, so a type that fits no
                // case above, for example a non-IAQ legacy instrument, ends here.
                default:
                    {
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)FindResource("Message_Configuration_Not_Available")
                        });
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds and initializes a manifold view model and opens it in the legacy panel. Any
        /// exception is swallowed, so a failure leaves the panel as it was and shows no message.
        /// </summary>
        private async Task EditManifoldManualMode(LegacyInstrument selectedInstrument)
        {
            try
            {
                var legacyConfig = new LegacyManifoldConfigViewModel(selectedInstrument);
                await legacyConfig.Initialize();

                Application.Current.Dispatcher.Invoke(() =>
                {
                    OpenLegacyConfigView(legacyConfig);
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Edits one driver setting stored as a uint in thousandths. The current value is read,
        /// shown as a decimal in a numeric dialog, then scaled back and written when the user
        /// confirms.
        /// </summary>
        private void EditIaqParticleDensity(LegacyInstrument selectedInstrument)
        {
            try
            {
                var ppSetting = selectedInstrument.Instrument.Driver.GetSetting("Assumed Particle Density");

                // An instrument without this setting returns without a message.
                if (ppSetting == null)
                {
                    return;
                }

                double? value = null;

                // The return value is discarded. The result is read from ppSetting.Data
                // afterwards, and anything other than a positive uint leaves the dialog starting
                // empty.
                _ = selectedInstrument.Instrument.Driver.Read(ppSetting);

                if (ppSetting.Data is uint pp && pp > 0)
                {
                    // Example: a raw value of 1650 becomes 1.65, shown in the dialog.
                    value = pp / (double)1000;
                }

                var particleDensityConfigControl = new LegacyIaqConfigurationControl
                {
                    AssumedParticleDensityNumericUpDown = { Value = value }
                };

                // The callback runs when the overlay closes. Any result other than OK, or an empty
                // field, writes nothing.
                TelerikRadWindowExt.ShowOverlay(particleDensityConfigControl, () =>
                {
                    if (particleDensityConfigControl.Result != System.Windows.Forms.DialogResult.OK ||
                        (particleDensityConfigControl.AssumedParticleDensityNumericUpDown.Value == null))
                    {
                        return;
                    }

                    try
                    {
                        // Example: 1.65 becomes 1650. The cast to uint truncates, so any digits
                        // past thousandths are dropped.
                        ppSetting.Data = (uint)(particleDensityConfigControl
                                .AssumedParticleDensityNumericUpDown.Value.Value * 1000);

                        // A false result from Write is turned into an exception, so it is handled
                        // the same way as a thrown one: log, dispose, remove from the list and
                        // show the connection-failed message.
                        if (selectedInstrument.Instrument.Driver.Write(ppSetting))
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)FindResource("Label_Settings_Update_Message")
                            });
                        }
                        else
                        {
                            throw new Exception(
                                "Failed to write 'Assumed Particle Density' setting to instrument");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e,
                            "Error attempting to set 'Assumed Particle Density' to legacy IAQ instrument: {@ILorledorInstrument}",
                            selectedInstrument);

                        selectedInstrument.Dispose();
                        RemoveFailedConnection(selectedInstrument.ConnectionName);
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)FindResource("Message_Error_Connection_Failed")
                        });
                    }
                });
            }
            catch (Exception e)
            {
                // Covers the read and the dialog setup. Failures here log, dispose the instrument
                // and remove it from the list, but show no message.
                Log.Warning(e,
                    "Error attempting to read 'Assumed Particle Density' from legacy IAQ instrument: {@ILorledorInstrument}",
                    selectedInstrument);

                selectedInstrument.Dispose();
                RemoveFailedConnection(selectedInstrument.ConnectionName);
            }
        }

        /// <summary>
        /// Opens a DDTP editor chosen by model name. The overlay is shown before the try block, so
        /// the finally block removes it on every path.
        /// </summary>
        private async Task EditDDTPInstrument(DDTPInstrument selectedInstrument)
        {
            var progressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)TryFindResource("Label_Opening_Configuration"),
                ProgressBar = { IsIndeterminate = true }
            };
            TelerikRadWindowExt.ShowOverlay(progressBar);
            try
            {
                // Lowercased once, so "ApexR5" becomes "apexr5" and matches "apex". A model
                // containing "umc" gets the unsupported message, and any other model closes the
                // overlay without doing anything.
                var instrumentModel = selectedInstrument.ModelName.ToLowerInvariant();
                if (instrumentModel.Contains("apex"))
                {
                    // Construction and Initialize run off the UI thread. The view opens on the
                    // dispatcher, and OnSettingsLoaded is called only after the view context has
                    // been set.
                    await Task.Run(async () =>
                    {
                        var apexRDdtpConfig = new ApexRDDTPConfigViewModel(selectedInstrument);
                        await apexRDdtpConfig.Initialize();

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            OpenDDTPConfigView(apexRDdtpConfig);
                            apexRDdtpConfig.OnSettingsLoaded();
                        });
                    });
                }
                else if (instrumentModel.Contains("umc"))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)FindResource("Message_Error_Unsupported_Legacy_Instrument")
                    });
                }

                // The return leaves the try block, and the finally block still hides the overlay.
                return;
            }
            catch (Exception e)
            {
                // A failure is logged, the instrument is disposed and removed from the list, and
                // no message is shown to the user.
                Log.Warning(e, "Error connecting to instrument for configuration: {@ILorledorInstrument}", selectedInstrument);
                selectedInstrument.Dispose();
                RemoveFailedConnection(selectedInstrument.ConnectionName);
            }
            finally
            {
                TelerikRadWindowExt.HideOverlay(progressBar);
            }
        }

        /// <summary>
        /// Opens the GalriNor editor for a live instrument. The steps run in this order:
        /// permissions (connect, busy, firmware, login), menu update with the About tab, a wait of
        /// at least 10 seconds since the last view closed, a persistent connection, progress
        /// subscription, view model initialization, then the view opens.
        /// </summary>
        private async Task EditGalriNorInstrument(AutoDiscoverResponse selectedInstrument)
        {
            var (perms_configurable, perms_loggedInUserPermission) = await GetUserInstrumentPermissions(selectedInstrument);
            if (!perms_configurable)
            {
                return;
            }

            UserGroup loggedInUserPermissions = perms_loggedInUserPermission;
            var navMenuPermissionsUpdated = InstrumentConfig.UpdateNavMenuPermissions(loggedInUserPermissions, showAboutTab: true);
            // Same refusal rule as in OnEditConfig. On this path a persistent connection is opened
            // and closed with both buffer-clearing flags before the message is shown.
            if (loggedInUserPermissions != null
                && !(loggedInUserPermissions.mainScreenPermissions?.settingScreen?.edit == true && navMenuPermissionsUpdated))
            {
                var instrument = await ApexFactory.Connect(
                    selectedInstrument, persistent: true, timeout: 20000);

                await instrument.Close(
                    clearBufferThroughSource: true, clearBufferThroughImmediately: true);

                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)FindResource("UserNotAuthorizedToChangeConfig")
                });
                return;
            }

            var progressBar = new LorledorProgressBar
            {
                ProgressLabel = (string)TryFindResource("Label_Opening_Configuration"),
                ProgressBar = { IsIndeterminate = true }
            };
            TelerikRadWindowExt.ShowOverlay(progressBar);

            // Example: if the last view closed 3 seconds ago, the method waits 7 seconds; if it
            // closed 12 seconds ago, it continues at once. The same spacing and timestamp are used
            // in OnSaveConfigFiles.
            var closedAtInterval = TimeSpan.FromSeconds(10);
            var runningTime = DateTime.UtcNow - InstrumentConfig.NavMenu.ViewModelClosed;
            if (runningTime < closedAtInterval)
            {
                await Task.Delay(closedAtInterval - runningTime);
            }

            // Declared outside Task.Run so the catch block can close a view model that was built
            // but failed to initialize or open.
            GalriNorViewModel viewModel = null;
            try
            {
                await Task.Run(async () =>
                {
                    // Connections that do not implement IGalriNorInstrumentWithStandardConcretes
                    // raise NotSupportedException, which goes to the catch path and its
                    // communication-failure message.
                    if (await ApexFactory.Connect(selectedInstrument, persistent: true,
                            timeout: 20000).ConfigureAwait(true) is IGalriNorInstrumentWithStandardConcretes instrument)
                    {
                        // Progress reports from this connection drive InstrumentOnProgressStatus,
                        // which shows the shared overlay and, when the sequence ends, closes the
                        // open view.
                        instrument.OnProgressStatus += (progressStatus) =>
                            InstrumentOnProgressStatus(progressStatus.InProgress, progressStatus.ProgressPercentage);

                        viewModel = new GalriNorViewModel(instrument)
                        {
                            LoggedInUser = selectedInstrument.LoggedInUser,
                            LoggedInUserPermissions = loggedInUserPermissions
                        };

                        // Initialized before the view opens, so the panel never shows a view model
                        // that has not loaded.
                        await viewModel.Initialize();

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            OpenConfigView(viewModel);
                        });
                    }
                    else
                    {
                        throw new NotSupportedException($"XChange doesn't support editing GalriNor Instrument {selectedInstrument}");
                    }
                });

            }
            catch (Exception e)
            {
                // Any exception from connecting, initializing or opening leads here: the view
                // model is closed if it exists, the error is logged, the failure message is shown
                // and the device is removed from the list.
                if (viewModel != null)
                {
                    await viewModel.Close();
                }

                Log.Warning(e, "Error connecting to instrument for configuration: {@ILorledorInstrument}", selectedInstrument);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)TryFindResource("Error_Instrument_Communication_Failure")
                    });
                    RemoveFailedConnection(selectedInstrument.ConnectionName);
                });
            }
            finally
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    TelerikRadWindowExt.HideOverlay(progressBar);
                });
            }
        }

        /// <summary>
        /// Handles Continue in the legacy connection window; the new instrument is added to the
        /// discovery list and saved to the cache, and a null instrument is ignored.
        /// </summary>
        private void AddInstrumentHandler(object sender, LegacyConnectionEventArgs e)
        {
            if (e.Instrument != null)
            {
                ApexAutoDiscoveryList.AutoDiscoveryViewModel.AddInstrument(e.Instrument, saveToCache: true);
            }
        }

        /// <summary>
        /// Runs from driver progress callbacks, so all UI work goes through the dispatcher. The
        /// first in-progress report shows the shared overlay, and later ones only move the bar. The
        /// end report closes any open GalriNor view, returns to config selection and shows the
        /// completion message.
        /// </summary>
        private void InstrumentOnProgressStatus(bool inProgress, int progressPercentage)
        {
            // The flag is set before dispatching, so a later in-progress report takes the
            // bar-update branch instead of showing the overlay a second time.
            if (inProgress && !UpdateInProgress)
            {
                UpdateInProgress = true;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ProgressBarProgressStatusUpdate.ProgressBar.Value = progressPercentage;
                    TelerikRadWindowExt.ShowOverlay(ProgressBarProgressStatusUpdate);
                });
            }
            else
            {
                // Only the end report reaches this branch. Any in-progress report that arrives
                // while the flag is set goes to the else below and only moves the bar.
                if (!inProgress)
                {
                    UpdateInProgress = false;

                    // The lambda is async, so Invoke returns at its first await. The close of the
                    // view, the panel switch and the completion message then finish later on the
                    // dispatcher.
                    Application.Current.Dispatcher.Invoke(async () =>
                    {
                        if (ConfigViewContext != null)
                        {
                            await ConfigViewContext.Close();
                            ConfigViewContext = null;
                        }

                        ActivePanel = MainPanelType.ConfigSelection;
                        TelerikRadWindowExt.HideOverlay(ProgressBarProgressStatusUpdate);
                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                        {
                            MessageText = (string)TryFindResource("Message_Progress_Status_Completed")
                        });
                    });
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ProgressBarProgressStatusUpdate.ProgressBar.Value = progressPercentage;
                    });
                }
            }
        }

        /// <summary>
        /// Setting null first makes reopening the same instance a real change. Without it, the
        /// equality check in the setter would return early and nothing would be notified. The panel
        /// switch comes last.
        /// </summary>
        private void OpenConfigView(IGalriNorViewModel viewModel)
        {
            ConfigViewContext = null;
            ConfigViewContext = viewModel;
            ActivePanel = MainPanelType.InstrumentConfig;
        }

        /// <summary>
        /// Same null-then-assign pattern as OpenConfigView, so reopening the same legacy view model
        /// still refreshes the legacy panel.
        /// </summary>
        private void OpenLegacyConfigView(LegacyInstrumentConfigViewModel instrument)
        {
            LegacyConfigViewContext = null;
            LegacyConfigViewContext = instrument;
            ActivePanel = MainPanelType.LegacyConfig;
        }

        /// <summary>
        /// Same null-then-assign pattern, so reopening the same DDTP view model refreshes the panel
        /// before OnSettingsLoaded runs.
        /// </summary>
        private void OpenDDTPConfigView(DDTPConfigViewModel viewModel)
        {
            DDTPConfigViewContext = null;
            DDTPConfigViewContext = viewModel;
            ActivePanel = MainPanelType.DDTPConfig;
        }

        /// <summary>
        /// Async void wrapper that opens the chosen config through OnEditConfig with a null sender;
        /// exceptions other than ArgumentException surface on the dispatcher.
        /// </summary>
        private async void ConfigFileListOnConfigFileSelected(IInstrumentConfigViewModel instrumentConfigProp)
        {
            await OnEditConfig(null, instrumentConfigProp);
        }
        #endregion

        #region Permissions        
        /// <summary>
        /// Returns the firmware's UsersEnabled flag. A null flag throws NotSupportedException,
        /// which GetUserInstrumentPermissions catches and reports as a communication failure.
        /// </summary>
        private bool InstrumentNeedsAuth(AutoDiscoverResponse selectedInstrument)
        {
            if (selectedInstrument.CurrentStatus.UsersEnabled.HasValue)
            {
                return selectedInstrument.CurrentStatus.UsersEnabled.Value;
            }

            throw new NotSupportedException("Can't log in to this older firmware version");
        }

        /// <summary>
        /// Shows the login window modally over this control and returns whether the user
        /// authenticated, together with that user's permission group.
        /// </summary>
        private (bool LoggedIn, UserGroup LoggedInUserPermissions) LogInToConfiguration(IGalriNorInstrumentBase selectedInstrument)
        {
            var loginWindow = new GalriNorLoginWindow(selectedInstrument, enableLocalMode: true);
            TelerikRadWindowExt.ShowDialogWithParent(loginWindow, this);
            return (loginWindow.ViewModel.IsAuthenticated, loginWindow.ViewModel.LoggedInUserPermissions);
        }

        /// <summary>
        /// Same login flow, run against a config file's settings instead of a live connection.
        /// </summary>
        private (bool LoggedIn, UserGroup LoggedInUserPermissions) LogInToConfiguration(GalriNorConfigFileViewModel selectedConfigFile)
        {
            var loginWindow = new GalriNorLoginWindow(selectedConfigFile, enableLocalMode: true);
            TelerikRadWindowExt.ShowDialogWithParent(loginWindow, this);
            return (loginWindow.ViewModel.IsAuthenticated, loginWindow.ViewModel.LoggedInUserPermissions);
        }
        #endregion

        #region Instrument Configuration File
        /// <summary>
        /// Imports a file from disk as a new Personal configuration marked Imported. JSON files are
        /// converted through the v200 config type and saved again in the current format, while
        /// other files are stored byte-for-byte. The row and its audit entries are committed
        /// together.
        /// </summary>
        private void OnImportConfigFiles(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = "LSCx Files(*.LSCx;)|*.LSCx;|Json Files(*.json;)|*.json;";
                // The dialog result is not checked. Cancel leaves FileName empty, which ends the
                // import here.
                openFileDialog.ShowDialog();
                if (string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    return;
                }

                using (var db = new ConfigDbContext())
                {
                    var configFile = new ConfigurationFile
                    {
                        Name = Path.GetFileNameWithoutExtension(openFileDialog.FileName),
                        Type = ConfigurationFileType.Personal,
                        CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow,
                        GeneratedFrom = ConfigurationFileGeneratedFrom.Imported
                    };
                    // The row is added before its content is set. It is only written at
                    // SaveChanges, so the early return on bad JSON leaves nothing in the database.
                    db.ConfigurationFiles.Add(configFile);

                    // The extension check ignores case, so ".JSON" is also converted.
                    if (openFileDialog.FileName.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                    {
                        string jsonConfig = File.ReadAllText(openFileDialog.FileName);
                        try
                        {
                            // Conversion has to produce an IInstrumentConfigBase. Any other
                            // result, or a thrown parse error, leads to the invalid-file message.
                            if (ConfigurationHelper.Convert<BrivaTia.v200.Concretes.InstrumentConfig>(jsonConfig) is IInstrumentConfigBase v200Config)
                            {
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    ConfigurationHelper.SaveConfigToStream(v200Config, memoryStream);
                                    configFile.FileContent = memoryStream.ToArray();
                                }

                                // A converted JSON import records two audit entries, this upgrade
                                // entry and the import entry below, and both are saved together.
                                DatabaseHelper.Record(new Database.Model.AuditLog
                                {
                                    Identifier = string.Format((string)TryFindResource("AuditLog_Upgrade_Config_File"), configFile.Name),
                                    Username = AuthenticationService.Current.AuthenticatedUsername,
                                    CreatedOn = DateTime.UtcNow
                                }, db);
                            }
                            else
                            {
                                throw new Exception("Json file did not contain a valid instrument configuration");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, "Error upgrading old .json configuration file from v101");

                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)TryFindResource("Message_Error_Invalid_Configuration_File")
                            });
                            // Returning inside the using block disposes the context without
                            // SaveChanges, so neither the row nor its audit entries are kept.
                            return;
                        }
                    }
                    else
                    {
                        configFile.FileContent =
                            File.ReadAllBytes(openFileDialog.FileName);
                    }

                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_Import_Config_File"), configFile.Name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);

                    // One save commits the new row and every audit entry recorded on this context.
                    db.SaveChanges();

                    ConfigFileList.LoadConfigFile(configFile);
                }
            }
        }

        /// <summary>
        /// Downloads the selected instrument's configuration into the config list. The instrument
        /// is validated, the user's permissions are checked, the save runs by instrument type, and
        /// a download audit entry is recorded only after success.
        /// </summary>
        private async void OnSaveConfigFiles(object sender, RoutedEventArgs e)
        {
            if (!(await ValidateInstrument(SelectedInstrument) is ILorledorInstrument instrument))
            {
                return;
            }

            // Permission checks are skipped only for an auto-discovered instrument whose parsed
            // firmware is below FirmwareVersion20. Without this skip, such firmware would be
            // refused by the ValidFirmware check in GetUserInstrumentPermissions.
            if (!(instrument is AutoDiscoverResponse apexResponse
                  && ConfigurationHelper.GetVersion(apexResponse.Firmware) is Version firmwareVersion
                  && firmwareVersion < Configuration.FirmwareVersion20))
            {
                var (perms_configurable, loggedInUserPermissions) = await GetUserInstrumentPermissions(instrument);
                if (!perms_configurable)
                {
                    return;
                }

                // Downloading needs both settingScreen.edit and configuration.execute. Null
                // permissions pass, and a missing node counts as not granted.
                if (loggedInUserPermissions != null
                    && (loggedInUserPermissions.mainScreenPermissions?.settingScreen?.edit != true
                        || loggedInUserPermissions.settingScreenPermissions?.instrument?.configuration?.execute != true))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)FindResource("UserNotAuthorizedToDownloadConfig")
                    });
                    return;
                }
            }

            switch (instrument)
            {
                case LegacyInstrument legacyInstrument:
                    {
                        // A false result from SaveLegacyConfig returns without an audit entry.
                        if (!await ConfigFileList.SaveLegacyConfig(legacyInstrument))
                        {
                            return;
                        }

                        break;
                    }

                case AutoDiscoverResponse apexInstrument:
                    {
                        var progressBar = new LorledorProgressBar {
                            ProgressLabel = (string)TryFindResource("Label_Saving_Configuration"),
                            ProgressBar = { IsIndeterminate = true }
                        };
                        TelerikRadWindowExt.ShowOverlay(progressBar);

                        // Same 10-second spacing as in EditGalriNorInstrument, measured from the same
                        // timestamp.
                        var closedAtInterval = TimeSpan.FromSeconds(10);
                        var runningTime = DateTime.UtcNow - InstrumentConfig.NavMenu.ViewModelClosed;
                        if (runningTime < closedAtInterval)
                        {
                            await Task.Delay(closedAtInterval - runningTime);
                        }


                        // The save runs after the 10-second spacing. ViewModelClosed is stamped
                        // right after, so a following edit or save also waits 10 seconds from this
                        // point.
                        var doneSaving = await ConfigFileList.SaveInstrumentConfig(apexInstrument);

                        InstrumentConfig.NavMenu.ViewModelClosed = DateTime.UtcNow;
                        TelerikRadWindowExt.HideOverlay(progressBar);

                        if (!doneSaving)
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)TryFindResource("Error_Instrument_Communication_Failure")
                            });

                            // A failed save shows the communication message, removes the device
                            // from the list and skips the audit entry.
                            RemoveFailedConnection(apexInstrument.ConnectionName);
                            return;
                        }

                        break;
                    }

                default:
                    {
                        // Only legacy and auto-discovered instruments are handled here; every
                        // other validated type throws.
                        throw new NotImplementedException("Instrument object not implemented");
                    }
            }

            // Records the download under the instrument's serial number, using the Record overload
            // that takes no database context.
            DatabaseHelper.Record(new Database.Model.AuditLog
            {
                Identifier = string.Format((string)TryFindResource("AuditLog_Configuration_Downloaded"), instrument.SerialNumber),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            });
        }

        /// <summary>
        /// Returns whether the instrument can be configured and the user's permissions, where null
        /// means no user system. Legacy and DDTP instruments pass without checks, and other
        /// non-discovered types fail. Auto-discovered devices get a fresh status over a
        /// non-persistent connection, which the finally block closes.
        /// </summary>
        private async Task<(bool, UserGroup)> GetUserInstrumentPermissions(ILorledorInstrument instrument)
        {
            if ((instrument is LegacyInstrument ||
                 instrument is DDTPInstrument))
            {
                return (true, null);
            }
            if (!(instrument is AutoDiscoverResponse device))
            {
                return (false, null);
            }

            // Declared before the try block so the finally block can close it after any early
            // return or exception.
            IGalriNorInstrumentBase connection = null;
            try
            {
                connection = await ApexFactory.Connect(device, persistent: false, timeout: 20000).ConfigureAwait(true);
                var updatedInstrument = await connection.GetInstrumentInfo();

                if (updatedInstrument == null)
                {
                    return (false, null);
                }

                // Re-Add DeviceIP after deserialization.
                updatedInstrument.DeviceIp = instrument.DeviceIp;

                bool? isIdle = default;
                isIdle = await connection.GetRemoteMode();

                // The device is treated as busy when its status is not IDLE in any case, including
                // a null status, or when GetRemoteMode returns true.
                if (string.Compare(updatedInstrument.CurrentStatus.RunningStatus, "IDLE", StringComparison.OrdinalIgnoreCase) != 0
                    || isIdle == true)
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)TryFindResource("Message_Instrument_Busy")
                    });

                    return (false, null);
                }

                // Firmware is checked after the busy test, so a busy device with old firmware
                // shows the busy message.
                if (!ValidFirmware(updatedInstrument.Firmware))
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = string.Format((string)TryFindResource("Message_Minimum_Instrument_Firmware"), Configuration.FirmwareVersion20)
                    });
                    return (false, null);
                }

                // InstrumentNeedsAuth can throw on firmware that does not report UsersEnabled. The
                // catch below turns that into a communication failure.
                if (!InstrumentNeedsAuth(updatedInstrument))
                {
                    // The fresh info is copied into the list entry, including the restored
                    // DeviceIp, only on paths that return configurable.
                    device.Copy(updatedInstrument);
                    return (true, null);
                }

                (bool LoggedIn, UserGroup LoggedInUserPermissions) userPerms = LogInToConfiguration(connection);

                // The login window uses the open connection. A failed login returns false with
                // whatever permissions the login produced, and the list entry is not refreshed.
                if (userPerms.LoggedIn)
                {
                    device.Copy(updatedInstrument);
                }

                return userPerms;
            }
            catch (Exception e)
            {
                // The catch logs, shows the failure message and removes the device from the list,
                // then falls through to the final false result.
                Log.Warning(e, "Error checking if instrument is configurable");
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Error_Instrument_Communication_Failure")
                });
                RemoveFailedConnection(instrument.ConnectionName);
            }
            finally
            {
                if (connection != null)
                {
                    await connection.Close();
                }
            }

            return (false, null);
        }

        /// <summary>
        /// Decides synchronously whether a stored config can be edited. Legacy and DDTP configs
        /// pass with null permissions, and any other type fails.
        /// </summary>
        private (bool, UserGroup) GetUserConfigFilePermissions(IInstrumentConfigViewModel configFileViewModel)
        {
            if (configFileViewModel is LegacyInstrumentConfigViewModel
                || configFileViewModel is DDTPConfigViewModel)
            {
                return (true, null);
            }

            if (configFileViewModel is GalriNorConfigFileViewModel galriNorConfigFileViewModel)
            {
                try
                {
                    // Only an explicit false skips login. Example: null Settings or a null
                    // authenticationParam makes the comparison false, so the login window is
                    // shown.
                    if (galriNorConfigFileViewModel.Settings?.authenticationParam?.enableUsers == false)
                    {
                        return (true, null);
                    }

                    return LogInToConfiguration(galriNorConfigFileViewModel);
                }
                catch (Exception e)
                {
                    Log.Warning(e, "Error checking if config file is configurable");
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)FindResource("Error_Instrument_Communication_Failure")
                    });
                }
            }

            return (false, null);
        }

        /// <summary>
        /// Uploads the selected config file to the selected instrument after validating it. Legacy
        /// instruments go to the config list's legacy upload. Auto-discovered instruments need a
        /// GalriNor file, a permission check, a version check and one or two confirmations.
        /// </summary>
        private async void OnUploadConfig(object sender, RoutedEventArgs e)
        {
            var instrument = await ValidateInstrument(SelectedInstrument);
            if (instrument == null)
            {
                return;
            }

            switch (instrument)
            {
                case LegacyInstrument legacyInstrument:
                    {
                        ConfigFileList.UploadLegacyConfig(legacyInstrument);
                        break;
                    }

                // The when clause means that an auto-discovered instrument paired with a
                // non-GalriNor file reaches the default case and throws.
                case AutoDiscoverResponse instrumentResponse when SelectedConfigFile is GalriNorConfigFileViewModel galriNorConfigFileViewModel:
                    {
                        var (perms_configurable, loggedInUserPermissions) = await GetUserInstrumentPermissions(instrumentResponse);
                        if (!perms_configurable)
                        {
                            break;
                        }

                        // Opens a persistent connection. Each exit below that does not start an
                        // upload closes it with both buffer-clearing flags.
                        var galriNorInstrumentConnection = await ApexFactory.Connect(
                            instrumentResponse, persistent: true, timeout: 20000)
                            .ConfigureAwait(true);

                        // Same permission rule as downloading: edit and configuration.execute are
                        // both required, and null permissions pass.
                        if (loggedInUserPermissions != null
                            && (loggedInUserPermissions.mainScreenPermissions?.settingScreen?.edit != true
                                || loggedInUserPermissions.settingScreenPermissions?.instrument?.configuration
                                    ?.execute != true))
                        {
                            await galriNorInstrumentConnection.Close(
                                clearBufferThroughSource: true, clearBufferThroughImmediately: true);

                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)FindResource("UserNotAuthorizedToChangeConfig")
                            });
                            break;
                        }

                        var galriNorInstrumentWithStandardConcretes = galriNorInstrumentConnection as IGalriNorInstrumentWithStandardConcretes;

                        // Refuses files the connected driver cannot take. Each driver class is
                        // paired with the next version string (v200 with "2.01", up to v260 with
                        // "2.7"), and a file reporting that string as supported is refused. A file
                        // with no version, or a connection without standard concretes, is refused
                        // too.
                        if (galriNorInstrumentWithStandardConcretes == null
                            || galriNorConfigFileViewModel.Validation?.Version == null
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v200.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.01") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v210.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.02") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v220.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.03") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v230.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.4") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v240.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.5") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v250.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.6") == true)
                            || (galriNorInstrumentWithStandardConcretes is BrivaTia.v260.GalriNorInstrument && galriNorConfigFileViewModel.IsConfigurationVersionSupported("2.7") == true))
                        {
                            await galriNorInstrumentConnection.Close(
                                clearBufferThroughSource: true, clearBufferThroughImmediately: true);

                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)FindResource("Message_Error_Upload_New_Config_To_Old_Instrument")
                            });

                            break;
                        }

                        // Local function, so both confirmation paths start the upload the same
                        // way. Progress goes to the shared overlay, and the connection closes only
                        // after the upload overlay closes and UpdateInProgress has cleared.
                        void StartConfigUpload()
                        {
                            galriNorInstrumentWithStandardConcretes.OnProgressStatus += (progressStatus) =>
                                InstrumentOnProgressStatus(progressStatus.InProgress, progressStatus.ProgressPercentage);

                            TelerikRadWindowExt.ShowOverlay(
                                new ApexUploadConfigControl(galriNorInstrumentWithStandardConcretes, galriNorConfigFileViewModel),
                                async () =>
                                {
                                    // Polls every 10 seconds. Example: if progress ends 25 seconds
                                    // after the overlay closes, the connection closes after the
                                    // third check, at about 30 seconds.
                                    while (UpdateInProgress)
                                    {
                                        await Task.Delay(TimeSpan.FromSeconds(10));
                                    }

                                    await galriNorInstrumentWithStandardConcretes.Close(
                                        clearBufferThroughSource: true, clearBufferThroughImmediately: true);
                                });
                        }

                        // The first confirmation names the file and the instrument. Answering
                        // anything other than Yes closes the connection.
                        var confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
                        {
                            MessageText = string.Format(
                                (string)TryFindResource("Message_Confirm_Instrument_Upload"),
                                galriNorConfigFileViewModel.Name, instrumentResponse.Name)
                        };

                        TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, async () =>
                        {
                            if (confirmationDialog.Result != System.Windows.Forms.DialogResult.Yes)
                            {
                                await galriNorInstrumentConnection.Close(
                                    clearBufferThroughSource: true, clearBufferThroughImmediately: true);
                                return;
                            }

                            // Checked for v220 to v260 drivers only; earlier drivers give false.
                            // It is true when the device holds data records and its ordered data
                            // tag names differ from the file's. Example: [a,b] against [b,a]
                            // differs, and a file with null DataTags serializes as "null", which
                            // also differs.
                            bool dataTagsModified =
                                (galriNorInstrumentConnection is BrivaTia.v220.GalriNorInstrument v220Instrument
                                 && await v220Instrument.GetDataRecordsCount() > 0
                                 && await v220Instrument.GetConfig() is BrivaTia.v220.Concretes.InstrumentConfig v220Config
                                 && JsonConvert.SerializeObject(v220Config.DataTags.Select(d => new { name = d.name }))
                                    != JsonConvert.SerializeObject(galriNorConfigFileViewModel.DataTags?.Select(d => new { name = d.DataTag.name })))
                                || (galriNorInstrumentConnection is BrivaTia.v230.GalriNorInstrument v230Instrument
                                    && await v230Instrument.GetDataRecordsCount() > 0
                                    && await v230Instrument.GetConfig() is BrivaTia.v230.Concretes.InstrumentConfig v230Config
                                    && JsonConvert.SerializeObject(v230Config.DataTags.Select(d => new { name = d.name }))
                                       != JsonConvert.SerializeObject(galriNorConfigFileViewModel.DataTags?.Select(d => new { name = d.DataTag.name })))
                                || (galriNorInstrumentConnection is BrivaTia.v240.GalriNorInstrument v240Instrument
                                    && await v240Instrument.GetDataRecordsCount() > 0
                                    && await v240Instrument.GetConfig() is BrivaTia.v240.Concretes.InstrumentConfig v240Config
                                    && JsonConvert.SerializeObject(v240Config.DataTags.Select(d => new { name = d.name }))
                                       != JsonConvert.SerializeObject(galriNorConfigFileViewModel.DataTags?.Select(d => new { name = d.DataTag.name })))
                                || (galriNorInstrumentConnection is BrivaTia.v250.GalriNorInstrument v250Instrument
                                    && await v250Instrument.GetDataRecordsCount() > 0
                                    && await v250Instrument.GetConfig() is BrivaTia.v250.Concretes.InstrumentConfig v250Config
                                    && JsonConvert.SerializeObject(v250Config.DataTags.Select(d => new { name = d.name }))
                                       != JsonConvert.SerializeObject(galriNorConfigFileViewModel.DataTags?.Select(d => new { name = d.DataTag.name })))
                                || (galriNorInstrumentConnection is BrivaTia.v260.GalriNorInstrument v260Instrument
                                    && await v260Instrument.GetDataRecordsCount() > 0
                                    && await v260Instrument.GetConfig() is BrivaTia.v260.Concretes.InstrumentConfig v260Config
                                    && JsonConvert.SerializeObject(v260Config.DataTags.Select(d => new { name = d.name }))
                                       != JsonConvert.SerializeObject(galriNorConfigFileViewModel.DataTags?.Select(d => new { name = d.DataTag.name })));

                            if (dataTagsModified)
                            {
                                // Second confirmation: Cancel closes the connection, Yes downloads
                                // the stored data first, and No uploads without downloading.
                                confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk)
                                {
                                    MessageText = (string)TryFindResource("Message_Confirm_Instrument_Upload_Modified_Data_Tags")
                                };

                                TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog, async () =>
                                {
                                    if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        await galriNorInstrumentConnection.Close(
                                            clearBufferThroughSource: true, clearBufferThroughImmediately: true);
                                        return;
                                    }

                                    // The download reuses the open connection through the data
                                    // import manager of the ApexConfigManagerWindow ancestor. A
                                    // failed download closes the connection and skips the upload.
                                    if (confirmationDialog.Result == System.Windows.Forms.DialogResult.Yes && !await (this.ParentOfType<ApexConfigManagerWindow>()).DataPanel.NavMenu.DataImportManager.DownloadDataWithExistingConnection(galriNorInstrumentConnection, useRemoteMode: false, loggedInUserPermissions))
                                    {
                                        await galriNorInstrumentConnection.Close(
                                            clearBufferThroughSource: true, clearBufferThroughImmediately: true);
                                        return;
                                    }

                                    StartConfigUpload();
                                });
                            }
                            else
                            {
                                StartConfigUpload();
                            }
                        });

                        // The break runs right after the dialog is shown. Everything after the
                        // confirmation happens in the callbacks.
                        break;
                    }
                default:
                    {
                        throw new NotImplementedException("Upload Config not implemented for this instrument object type");
                    }
            }
        }
        #endregion

        #region Instrument Scan/Find
        /// <summary>
        /// Opens the legacy connection window modally, centred on the owning window. Continue sends
        /// the new instrument to AddInstrumentHandler.
        /// </summary>
        private void FindInstrument(object sender, RoutedEventArgs e)
        {
            var window = new LegacyConnectionWindow
            {
                Owner = this.ParentOfType<Window>(),
                ContinueButtonVisibility = Visibility.Visible,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.ContinueClicked += AddInstrumentHandler;
            window.ShowDialog();
        }

        /// <summary>
        /// Saves the selected instrument to the database without its connection details, then
        /// removes it from the discovery list; nothing happens when nothing is selected.
        /// </summary>
        private void HideInstrument(object sender, RoutedEventArgs e)
        {
            if (SelectedInstrument == null)
            {
                return;
            }

            DatabaseHelper.Upsert(SelectedInstrument, saveConnectionDetails: false);
            ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(SelectedInstrument);
        }

        /// <summary>
        /// Reconnects according to the instrument's type to get a current object, then requires the
        /// same serial number as the selected entry. Failures and mismatches show a message and
        /// return null, and the finally block removes the overlay on every path.
        /// </summary>
        private async Task<ILorledorInstrument> ValidateInstrument(ILorledorInstrument instrument)
        {
            string serialNumber = instrument.SerialNumber;
            ILorledorInstrument newInstrument = instrument;

            var progressBar = new LorledorProgressBar {
                ProgressLabel = (string)TryFindResource("Label_Connecting"),
                ProgressBar = { IsIndeterminate = true }
            };
            TelerikRadWindowExt.ShowOverlay(progressBar);

            try
            {
                // Cached entries connect through ApexList, and the connected instrument it returns
                // replaces the cached one.
                if (instrument is CachedInstrumentConnection cachedDevice)
                {
                    newInstrument = await ApexList.ConnectToCachedInstrument(cachedDevice);
                }
                else if (instrument is LegacyInstrument)
                {
                    ILegacyInstrumentPoint legacyInstrument = (instrument as LegacyInstrument)?.Instrument;
                    // A true status update gives a fresh wrapper around the same point. False
                    // gives null and the connection-failed message.
                    bool updated = await legacyInstrument?.UpdateStatus();
                    newInstrument = updated ? new LegacyInstrument(legacyInstrument) : null;
                }
                else if (instrument is AutoDiscoverResponse)
                {
                    // Only models starting with "GalriNor" use the Apex driver. Any other
                    // auto-discovered device is reached over Modbus and added to the list as a
                    // legacy instrument with caching on.
                    if (instrument.ModelName?.StartsWith("GalriNor") == true)
                    {
                        // The non-persistent connection is used only to read InstrumentInfo and is
                        // closed right after.
                        IGalriNorInstrumentBase conn = await ApexFactory.Connect(instrument as AutoDiscoverResponse, persistent: false, timeout: 20000);
                        newInstrument = conn?.InstrumentInfo;
                        await conn?.Close();
                    }
                    else
                    {
                        // Example: Port "5020" connects on 5020, while an empty or non-numeric
                        // port falls back to 502, the standard Modbus TCP port.
                        if (int.TryParse(instrument.Port, out int port))
                        {
                            var legacyInstrument = await DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(instrument.DeviceIp), port, 1);
                            newInstrument = new LegacyInstrument(legacyInstrument);
                        }
                        else
                        {
                            const int defaultPort = 502;

                            var legacyInstrument = await DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(instrument.DeviceIp), defaultPort, 1);
                            newInstrument = new LegacyInstrument(legacyInstrument);
                        }

                        ApexAutoDiscoveryList.AutoDiscoveryViewModel.AddInstrument(newInstrument, saveToCache: true);
                    }
                }
                else if (instrument is DDTPInstrument)
                {
                    var ddtpInstrument = (instrument as DDTPInstrument);
                    // A new wrapper over the same underlying instrument and IP. No connection is
                    // attempted at this point.
                    newInstrument = new DDTPInstrument(ddtpInstrument.Instrument, ddtpInstrument.DeviceIp);
                }
                else if (instrument is DualInstrument dualInstrument)
                {
                    // A dual without a DDTP sub-instrument keeps the original object, which then
                    // passes the serial check unchanged. Other types not matched above are
                    // returned as they are too.
                    var ddtpInstrument = dualInstrument.SupportedInstruments?.OfType<DDTPInstrument>().FirstOrDefault();
                    if (ddtpInstrument != null)
                    {
                        newInstrument = new DDTPInstrument(ddtpInstrument.Instrument, ddtpInstrument.DeviceIp);
                    }
                }

                if (newInstrument == null)
                {
                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = (string)TryFindResource("Message_Error_Connection_Failed")
                    });
                    return null;
                }

                // Example: the entry was saved as "A1" but the device at that address now reports
                // "B2", so the entry is removed, the message shows both serials, and null is
                // returned.
                if (!newInstrument.SerialNumber.Equals(serialNumber))
                {
                    try
                    {
                        ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(instrument);
                    }
                    catch
                    {
                        // Ignore it if the driver already deleted the device
                    }

                    TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                    {
                        MessageText = string.Format((string)TryFindResource("Message_Error_Instrument_Mismatch"), serialNumber, newInstrument?.SerialNumber)
                    });
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any exception removes the entry and logs the model and serial, then shows the
                // connection-failed message and returns null.
                try
                {
                    ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(instrument);
                }
                catch
                {
                    // Ignore it if the driver already deleted the device
                }

                Log.Error(e, "Error connecting to potentially disconnected instrument: " + instrument.ModelName + " (" + instrument.SerialNumber + ")");
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)TryFindResource("Message_Error_Connection_Failed")
                });
                return null;
            }
            finally
            {
                TelerikRadWindowExt.HideOverlay(progressBar);
            }

            return newInstrument;
        }

        /// <summary>
        /// Delegates a manual USB scan to the instrument list, and does nothing before ApexList
        /// exists.
        /// </summary>
        private void OnManuallyUsbScan(object sender, RoutedEventArgs e)
        {
            ApexList?.UsbManualScan();
        }

        #endregion

        #region GalriNor Config mgmt

        /// <summary>
        /// Turns the header's edit button into the routed edit event, which Init routes to
        /// ConfigFileList.OnEditConfig.
        /// </summary>
        private void LorledorPanelHeader_OnEditButtonClicked(object sender, RoutedEventArgs e)
        {
            var editConfigFile = new RoutedEventArgs(EditGalriNorConfigFileClickedEvent);
            RaiseEvent(editConfigFile);
        }

        /// <summary>
        /// Turns the header's delete button into the routed remove event, which the removal handler
        /// subscribed in Init receives.
        /// </summary>
        private void LorledorPanelHeader_OnDeleteButtonClicked(object sender, RoutedEventArgs e)
        {
            var removeConfigFile = new RoutedEventArgs(RemoveGalriNorConfigFileClickedEvent);
            RaiseEvent(removeConfigFile);
        }

        /// <summary>
        /// Asks for the type, name and version of a new config in a modal window. Any DialogResult
        /// other than true, including null, stops here.
        /// </summary>
        private void LorledorPanelHeader_OnAddButtonClicked(object sender, RoutedEventArgs e)
        {
            var createGalriNorConfigFileWindow = new CreateGalriNorConfigFileWindow();
            TelerikRadWindowExt.ShowDialogWithParent(createGalriNorConfigFileWindow, this);
            if (!createGalriNorConfigFileWindow.DialogResult.Equals(true))
            {
                return;
            }

            // GalriNor3 and GalriNor50 (the types the window offers file types and versions for) get a
            // new GalriNor file, and every other type a legacy config.
            if (createGalriNorConfigFileWindow.ConfigurationType.Equals(ConfigurationType.GalriNor3)
                || createGalriNorConfigFileWindow.ConfigurationType.Equals(ConfigurationType.GalriNor50))
            {
                // The typed combo box text is passed alongside the chosen name and version.
                ConfigFileList.CreateNewConfig(
                    createGalriNorConfigFileWindow.InstrumentConfigFileName,
                    createGalriNorConfigFileWindow.InstrumentConfigFileNameComboBox.Text,
                    createGalriNorConfigFileWindow.InstrumentConfigVersion);
            }
            else
            {
                ConfigFileList.CreateLegacyConfig(createGalriNorConfigFileWindow.ConfigurationType);
            }
        }

        /// <summary>
        /// SelectedInstrument, SelectedInstrumentCanUploadConfigFile and EditEnabled are computed
        /// properties, so their notices are raised here directly, without the interceptor.
        /// </summary>
        private void ApexList_OnSelectedInstrumentChanged(object sender, SelectionChangeEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedInstrument)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedInstrumentCanUploadConfigFile)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EditEnabled)));
        }

        /// <summary>
        /// A new config selection can change whether upload is allowed, so both dependent notices
        /// are raised.
        /// </summary>
        private void ConfigFileList_OnSelectedConfigChanged(object sender, SelectionChangeEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedInstrumentCanUploadConfigFile)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedConfigFile)));
        }

        /// <summary>
        /// Exports the stored bytes of a GalriNor file to a chosen path and records an audit entry.
        /// Legacy and DDTP selections throw, and a null selection matches no case and does nothing.
        /// </summary>
        private void CopyConfig_OnClick(object sender, RoutedEventArgs e)
        {
            switch (SelectedConfigFile)
            {
                case LegacyInstrumentConfigViewModel _:
                case DDTPConfigViewModel _:
                    throw new NotImplementedException();

                case GalriNorConfigFileViewModel galriNorConfigFileViewModel:
                    using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        saveFileDialog.Filter = "LSCx Files(*.LSCx;)|*.LSCx;|All files (.)|*.*";
                        // A cancelled dialog or an empty file name ends the export without writing
                        // anything.
                        if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || String.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            return;
                        }

                        try
                        {
                            // The bytes are written exactly as stored. A failed write or audit
                            // entry shows the export-error message.
                            File.WriteAllBytes(saveFileDialog.FileName, galriNorConfigFileViewModel.ConfigurationFile.FileContent);

                            DatabaseHelper.Record(new Database.Model.AuditLog
                            {
                                Identifier = string.Format((string)TryFindResource("AuditLog_Copy_Config_File"), Path.GetFileNameWithoutExtension(galriNorConfigFileViewModel.Name)),
                                Username = AuthenticationService.Current.AuthenticatedUsername,
                                CreatedOn = DateTime.UtcNow
                            });
                        }
                        catch
                        {
                            TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                            {
                                MessageText = (string)TryFindResource("Label_Exporting_Configuration_File_Error")
                            });
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts the selected GalriNor file to the v260 config type and stores the result as a
        /// new Personal row marked XChange with the same name. The original row is kept, and the
        /// list then loads the new file.
        /// </summary>
        private async void UpgradeButton_OnClick(object sender, RoutedEventArgs e)
        {
            IInstrumentConfigViewModel instrumentConfigViewModel = SelectedConfigFile;
            if (!(instrumentConfigViewModel is GalriNorConfigFileViewModel apexConfig))
            {
                return;
            }
            try
            {
                // A conversion that does not produce a v260 config returns silently, without a
                // message.
                if (!(
                        ConfigurationHelper.Convert<BrivaTia.v260.Concretes.InstrumentConfig>(
                            apexConfig.GetConfig()) is
                            BrivaTia.v260.Concretes.InstrumentConfig v2Config))
                {
                    return;
                }

                // The version comes from the converted config. If it is null, that part of the
                // audit text is blank.
                var configVersion = v2Config.Validation?.Version;

                using (ConfigDbContext db = new ConfigDbContext())
                {
                    var upgradedConfigurationFile = new ConfigurationFile
                    {
                        Name = apexConfig.Name,
                        Type = ConfigurationFileType.Personal,
                        CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow,
                        GeneratedFrom = ConfigurationFileGeneratedFrom.XChange,
                    };

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        ConfigurationHelper.SaveConfigToStream(v2Config, memoryStream);
                        upgradedConfigurationFile.FileContent = memoryStream.ToArray();
                    }

                    db.ConfigurationFiles.Add(upgradedConfigurationFile);
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)TryFindResource("AuditLog_Upgrade_Config_File_With_Version"), apexConfig.Name, configVersion),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, db);
                    // The new row and its audit entry are saved together before the list loads the
                    // file.
                    await db.SaveChangesAsync();
                    ConfigFileList.LoadConfigFile(upgradedConfigurationFile);
                }
            }
            catch (Exception exception)
            {
                // Logs the file name and the original file's version, then shows the upgrade-error
                // message.
                Log.Warning(exception, $"Error upgrading configuration file {apexConfig.Name}, config file version {apexConfig.Validation?.Version}");

                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = (string)FindResource("Label_Upgrading_Configuration_File_Error")
                });

            }
        }
        #endregion
    }
}
