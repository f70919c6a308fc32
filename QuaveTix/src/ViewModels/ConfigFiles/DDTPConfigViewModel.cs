/*
 * Loads the settings of one connected instrument into a DDTPViewModel, tracks edits by hashing
 * that model, and supports writing changed values back to the instrument. Every instrument value
 * is read or written as a string through Instrument.Instrument, keyed by the decimal text of a
 * DeviceInterface.Properties member. Initialize calls LoadData, which reads the firmware numbers,
 * sets the model and feature flags and the instrument version, and then reads only the groups of
 * properties those flags allow. The GetUpdated methods compare Settings with an unmodified copy
 * and return only the changed keys; SetProperties writes such a dictionary with fixed pauses, and
 * GetSavingCommands supplies the save command. SaveChanges runs SaveData and, on success, stores
 * the audit log rows in the database and records the new hash.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using DDTPControls;
using DDTPInterface.Model;
using DDTPDevice = DDTPInterface.Model.DDTPDevice;
using Database.Model;
using Newtonsoft.Json;
using Serilog;
using QuaveTix.Authentication;
using Microsoft.EntityFrameworkCore;

namespace QuaveTix.ViewModels.ConfigFiles
{
    /// <summary>
    /// The private flags below are instance state filled in by GetSupportedFeatures and
    /// GetInstrumentVersion during LoadData. They are read later by LoadData itself and by
    /// GetUpdatedEthernetSettings, so they describe the instrument as of the most recent load.
    /// </summary>
    public class DDTPConfigViewModel: ValidationViewModel, IInstrumentConfigViewModel, IDisposable
    {
        #region members
        /// <summary>
        /// Value that GetSavingCommands pairs with the SaveValuesCommand property key.
        /// </summary>
        public const string SaveCommand = "1";
        /// <summary>
        /// Pause in milliseconds that SetProperties takes after every single property write, passed
        /// to Thread.Sleep.
        /// </summary>
        public const int WriteDelay = 50;
        /// <summary>
        /// Extra pause in milliseconds after writing SbSetModbusAddress. It is added on top of
        /// WriteDelay, so that one write holds the calling thread for 2500 + 50 = 2550 ms in all.
        /// </summary>
        public const int SmartBracketLocationAddressWriteDelay = 2500;
        private string _name;
        private bool _isInitiated;
        /// <summary>
        /// Set by GetInstrumentVersion. LoadData uses it to decide whether MAC, network and DHCP
        /// values are read and which protocols are offered.
        /// </summary>
        private InstrumentVersion instrumentVersion;
        /// <summary>
        /// Read from the instrument only when protocolSupport is true; otherwise it keeps whatever
        /// value it already had. LoadData checks it to skip the DHCP values when the protocol is
        /// PR_PROTOCOL.
        /// </summary>
        private ProtocolType protocolType;
        /// <summary>
        /// True when IsApexWithPump matches the model name. It switches GetSupportedFeatures to a
        /// separate set of firmware thresholds and lets GetInstrumentVersion consult the board
        /// configuration.
        /// </summary>
        private bool apexWithPump;
        /// <summary>
        /// dhcpSupport, gammaSupport, macAddressSupport, protocolSupport, smartBracketSupport and
        /// mrFlowSettingsSupport are only ever set to true in GetSupportedFeatures and are never
        /// cleared. A reload on the same instance therefore keeps any flag raised by an earlier
        /// load.
        /// </summary>
        private bool dhcpSupport;
        private bool gammaSupport;
        private bool macAddressSupport;
        private bool protocolSupport;
        private bool smartBracketSupport;
        /// <summary>
        /// Assigned directly from EthernetExists on every load, so unlike the flags above it can go
        /// back to false.
        /// </summary>
        private bool ethernetSupport;
        private bool mrFlowSettingsSupport;
        /// <summary>
        /// Backing field for ModbusDelaySupport. It is recomputed on every load from the firmware
        /// version.
        /// </summary>
        private bool _modbusDelaySupport;
        private DDTPViewModel _settings;

        /// <summary>
        /// Created by LoadDataSnapshot when it is null. SaveChanges uses it without a null check
        /// after a successful save, so either LoadDataSnapshot or a direct assignment has to come
        /// first.
        /// </summary>
        public AuditLogger AuditLogger { get; set; }

        #endregion

        #region events

        /// <summary>
        /// These events are raised by the matching On methods below, always with null EventArgs.
        /// </summary>
        public event EventHandler SettingsLoaded;
        public event EventHandler SmartBracketModeChanged;
        public event EventHandler InstrumentUpdated;
        public event EventHandler DHCPSettingsRefreshed;

        #endregion

        #region properties

        /// <summary>
        /// Initialize returns early while this is true; DiscardChanges clears it to force a full
        /// reload. The setter raises a change notification only when the value actually differs.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true)]
        public bool IsInitiated
        {
            get => _isInitiated;
            set
            {
                if (_isInitiated == value)
                    return;
                // The before and after values are read back through the getter and passed to
                // OnPropertyChanged as the pair that describes the change.
                var before = IsInitiated;
                _isInitiated = value;
                var after = IsInitiated;
                OnPropertyChanged(nameof(IsInitiated), before, after);
            }
        }

        /// <summary>
        /// Device wrapper whose string indexer is used for every read and write in this class.
        /// Dispose also disposes it, so this view model owns it once it has been passed to the
        /// constructor.
        /// </summary>
        public DDTPControls.DDTPInstrument Instrument { get; set; }

        /// <summary>
        /// Set by GetSupportedFeatures: pump models need firmware 105 or later, all other models
        /// 109 or later. When false, LoadData sets ModbusDelay to 0 instead of reading it, and
        /// GetUpdatedProtocolSettings never writes it.
        /// </summary>
        public bool ModbusDelaySupport { get => _modbusDelaySupport; private set
            {
                if (_modbusDelaySupport == value)
                    return;
                var before = ModbusDelaySupport;
                _modbusDelaySupport = value;
                var after = ModbusDelaySupport;
                OnPropertyChanged(nameof(ModbusDelaySupport), before, after);
            } 
        }

        /// <summary>
        /// LoadData fills this with the model name and serial number joined by one space.
        /// SaveChanges stores it as ConfigFileName on every audit row. The ordinal comparison means
        /// a change in letter case alone still counts as a change.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;

                var before = Name;
                _name = value;
                var after = Name;
                OnPropertyChanged(nameof(Name), before , after);
            }
        }

        /// <summary>
        /// Fixed configuration type that SaveChanges writes on every audit row for this view model.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public ConfigurationType ConfigType => ConfigurationType.SAMPLE_TRAIN_INSTRUMENT;

        /// <summary>
        /// Replaced as a whole object by LoadData and LoadDataSnapshot rather than edited field by
        /// field. A notification is raised only when Equals reports a different value.
        /// </summary>
        public DDTPViewModel Settings
        {
            get => _settings;
            private set
            {
                if (Equals(_settings, value))
                    return;
                var before = Settings;
                _settings = value;
                var after = Settings;
                OnPropertyChanged(nameof(Settings), before, after);
            }
        }

        /// <summary>
        /// The count properties return null because this configuration has no groups, locations,
        /// sample plans or users to count.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true)]
        public int? GroupCount => null;

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        public int? LocationCount => null;

        [AuditLogging(DisableChangeLogging = true)]
        public int? SamplePlanCount => null;

        [AuditLogging(DisableChangeLogging = true)]
        public int? UserCount => null;

        /// <summary>
        /// Set only after a successful SaveChanges. While it is still null, UnsavedChanges is true
        /// whenever GetDataHash succeeds, because a real hash never equals null.
        /// </summary>
        protected string LastUpdatedHash { get; set; }
        /// <summary>
        /// Recomputed on every read by serializing and hashing Settings. The test is on content,
        /// not on edit history: if a field is changed and then set back, the JSON is the same again
        /// and this returns false.
        /// </summary>
        public virtual bool UnsavedChanges => GetDataHash() != LastUpdatedHash;

        #endregion

        #region constructors

        /// <summary>
        /// The Upsert runs before Instrument is assigned, so the database row exists even if no
        /// later load happens.
        /// </summary>
        public DDTPConfigViewModel(DDTPInstrument instrument)
        {
            //this code covers the instance where the application was updated from a version without the database or if the database was deleted
            DatabaseHelper.Upsert(instrument);
            Instrument = instrument;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Disposes only the instrument. The Settings model and the audit logger are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            Instrument?.Dispose();
        }

        /// <summary>
        /// Each On method raises its event with null EventArgs. They are virtual, so a derived
        /// class can replace or extend the raising.
        /// </summary>
        public virtual void OnSettingsLoaded()
        {
            SettingsLoaded?.Invoke(this, null);
        }

        public virtual void OnDHCPSettingsRefreshed()
        {
            DHCPSettingsRefreshed?.Invoke(this, null);
        }

        public virtual void OnSmartBracketModeChanged()
        {
            SmartBracketModeChanged?.Invoke(this, null);
        }

        public virtual void OnInstrumentUpdated()
        {
            InstrumentUpdated?.Invoke(this, null);
        }

        /// <summary>
        /// Serializes Settings to JSON, encodes it as UTF-8 and hashes the bytes with SHA-256 to
        /// get 32 bytes. The bytes are turned back into text with a UTF-8 decode, and in this class
        /// that text is only ever compared with another result of this method. Any exception yields
        /// null.
        /// </summary>
        protected string GetDataHash()
        {
            try
            {
                var serializedData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Settings));
                using (var sha256 = new System.Security.Cryptography.SHA256CryptoServiceProvider())
                {
                    return Encoding.UTF8.GetString(sha256.ComputeHash(serializedData));
                }
            }
            catch (Exception)
            {
                //Do not change the LastUpdatedHash value on a serialization exception
                return null;
            }
        }

        /// <summary>
        /// Clearing IsInitiated makes Initialize run LoadData again. That replaces Settings with
        /// freshly read instrument values, so every unsaved edit is lost. The method returns
        /// Initialize's result.
        /// </summary>
        public async Task<bool> DiscardChanges()
        {
            IsInitiated = false;
            return await Initialize();
        }

        /// <summary>
        /// A JSON round trip gives a deep copy that shares no objects with Settings. This is the
        /// snapshot function handed to the audit logger. If Settings is null, the result is null.
        /// </summary>
        public DDTPViewModel GetDataSnapshot()
        {
            return JsonConvert.DeserializeObject<DDTPViewModel>(JsonConvert.SerializeObject(Settings));
        }

        /// <summary>
        /// Untyped form of GetDataSnapshot, returning the same copy as an object.
        /// </summary>
        public object GetSnapshot() => GetDataSnapshot();

        /// <summary>
        /// Loads data only once per initiated state: a second call returns true without touching
        /// the instrument until DiscardChanges clears IsInitiated.
        /// </summary>
        public async Task<bool> Initialize()
        {

            if (IsInitiated)
                return true;

            try
            {
                // LoadData catches its own exceptions and returns false, so this catch only sees
                // failures that escape that method's own try.
                IsInitiated = await LoadData();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error initializing the DDTP instrument config view model.");
                return false;
            }
            // SettingsLoaded is raised even when LoadData returned false, so listeners need to
            // check the return value or IsInitiated.
            OnSettingsLoaded();
            return IsInitiated;
        }

        /// <summary>
        /// Copies the given model through a JSON round trip, so later edits to the argument do not
        /// reach Settings. It then points the audit logger at this instance. If serialization
        /// throws, the assignment never happens, Settings keeps its previous value and the method
        /// returns false.
        /// </summary>
        public bool LoadDataSnapshot(DDTPViewModel viewModel)
        {
            try
            {
                Settings = JsonConvert.DeserializeObject<DDTPViewModel>(JsonConvert.SerializeObject(viewModel));

                // The logger is created only once per instance. SetLoggingTarget is still called
                // on the next line even right after creation, so every call rebinds the target and
                // the snapshot function.
                if (AuditLogger == null)
                    AuditLogger = new AuditLogger(this, GetDataSnapshot, AuditLoggerTypes);

                AuditLogger?.SetLoggingTarget(this, GetDataSnapshot);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the DDTP instrument config view model data snapshot.");
                return false;
            }
        }

        /// <summary>
        /// When SaveData reports success, the audit entries are written, the logger is reset and
        /// the hash is stored. When it fails, none of that happens and only the InstrumentUpdated
        /// event is raised.
        /// </summary>
        public async Task<bool> SaveChanges()
        {
            var result = await SaveData();
            if (result)
            {
                // The logger is truncated at its current index before its entries are read, so the
                // rows written below reflect that truncation.
                AuditLogger.TruncateAtCurrentLogIndex();
                using (var context = new ConfigDbContext())
                {
                    // Each audit entry becomes one AuditLog row. For Before and After, the
                    // identifying property value is used when GetIdentifyingPropertyValue returns
                    // one; otherwise the JSON of the value is used, and null stays null. The
                    // username is taken from the current authentication service at save time.
                    context.AuditLogs.AddRange(AuditLogger.AuditLogEntries.Select(auditLog => new AuditLog()
                    {
                        ConfigFileName = Name,
                        ConfigurationType = ConfigType,
                        Identifier = auditLog.Identifier,
                        PropertyName = auditLog.PropertyName,
                        Before = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.Before }) ?? (auditLog.Before == null ? null : JsonConvert.SerializeObject(auditLog.Before)),
                        After = AuditLogger.GetIdentifyingPropertyValue(new AuditLogPropertyChange() { Target = auditLog.After }) ?? (auditLog.After == null ? null : JsonConvert.SerializeObject(auditLog.After)),
                        IsCollectionModified = auditLog.IsCollectionModified,
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = auditLog.CreatedOn
                    }));
                    // A single SaveChanges call on the context commits all of the rows together.
                    context.SaveChanges();
                }
                // Resetting the logger and storing the current hash makes UnsavedChanges false
                // until Settings changes again.
                AuditLogger.ResetLogger(this, GetDataSnapshot);
                LastUpdatedHash = GetDataHash();
            }
            // Raised whether the save succeeded or not.
            OnInstrumentUpdated();
            return result;
        }

        /// <summary>
        /// Returns an empty dictionary, so this view model defines no validation rules of its own.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators()
        {
            return new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Lowercases the name with the invariant culture, so letter case does not matter, for
        /// example an upper-case form of one of the listed names still matches. A null model
        /// reaches the default branch and returns false. Exactly eight names return true.
        /// </summary>
        public bool IsApexWithPump(string model)
        {
            switch (model?.ToLowerInvariant())
            {
                case "apexr5p":
                case "apexr3p":
                case "apexr2p":
                case "apexrxp":
                case "apexrbp":
                case "apexr05p":
                case "apexr03p":
                case "apexr02p":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Chooses between Ethernet, Serial and SoftwareSettings from the dip switch flag and, for
        /// pump models or when manifold is true, from one bit of the board configuration. LoadData
        /// calls it after apexWithPump is set, because it reads that flag.
        /// </summary>
        private void GetInstrumentVersion(bool manifold)
        {
            var value = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DipSwitchSettings).ToString()];
            if (value.NumericStringToBool())
            {
                if (apexWithPump || manifold)
                {
                    // The board configuration is parsed as an integer, written in base 2 and
                    // left-padded to 8 digits, and index 1 is the second digit from the left. For
                    // example, 64 gives "01000000", index 1 is '1', and the result is
                    // SoftwareSettings; 3 gives "00000011", index 1 is '0', and the result is
                    // Serial. A value above 255 produces more than 8 digits, so index 1 then falls
                    // on a higher bit.
                    var binaryValue = Convert.ToString(Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.BoardConfiguration).ToString()]), 2).PadLeft(8, '0');
                    instrumentVersion = binaryValue[1] == '1' ? InstrumentVersion.SoftwareSettings : InstrumentVersion.Serial;
                }
                else
                {
                    instrumentVersion = InstrumentVersion.Serial;
                }
            }
            else
            {
                // When the dip switch flag reads false, the version is Ethernet for every model,
                // whatever the manifold argument says.
                instrumentVersion = InstrumentVersion.Ethernet;
            }
        }

        /// <summary>
        /// Sets the feature flags from the main firmware version and build number, using one table
        /// for pump models and another for the rest. EthernetExists is read in both cases.
        /// </summary>
        private void GetSupportedFeatures(int firmwareVersion, int buildNumber)
        {
            if (apexWithPump)
            {
                dhcpSupport = true;
                macAddressSupport = true;
                gammaSupport = true;
                protocolSupport = true;
                // Pump models get smart bracket support from firmware 101 build 1. For example,
                // 101 build 0 gets none, while 101 build 1 and 102 build 0 get it.
                if (firmwareVersion > 101 || (firmwareVersion == 101 && buildNumber >= 1))
                {
                    smartBracketSupport = true;
                }

                ModbusDelaySupport = firmwareVersion >= 105;
            }
            else
            {
                // Non-pump models: 106 and later get both smart bracket and MR flow support; 105
                // with build 11 or more gets both; 105 builds 1 to 10 get smart bracket only; 105
                // build 0 and anything below 105 get neither.
                if (firmwareVersion > 105)
                {
                    smartBracketSupport = true;
                    mrFlowSettingsSupport = true;
                }
                else if (firmwareVersion == 105)
                {
                    if (buildNumber >= 11)
                    {
                        smartBracketSupport = true;
                        mrFlowSettingsSupport = true;
                    }
                    else if (buildNumber >= 1)
                    {
                        smartBracketSupport = true;
                    }
                }

                // DHCP, MAC address and gamma support start at firmware 101 build 2. For example,
                // 101 build 1 gets none of them, while 101 build 2 and 102 build 0 get all three.
                if (firmwareVersion > 101 || (firmwareVersion == 101 && buildNumber >= 2))
                {
                    dhcpSupport = true;
                    macAddressSupport = true;
                    gammaSupport = true;
                }

                // Protocol support starts at firmware 26 build 1. For example, version 105 build 5
                // gets it, together with smart bracket and DHCP, but not MR flow or the Modbus
                // delay.
                if (firmwareVersion > 26 || (firmwareVersion == 26 && buildNumber >= 1))
                {
                    protocolSupport = true;
                }

                ModbusDelaySupport = firmwareVersion >= 109;
            }

            // Read for every model. It decides whether LoadData reads the static network settings
            // unless manifold is true.
            var ethernetExists = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.EthernetExists).ToString()];
            ethernetSupport = ethernetExists.NumericStringToBool();
        }

        /// <summary>
        /// Builds the whole model in a local object and assigns Settings only at the end, so if any
        /// read or conversion throws, Settings keeps its previous value and false is returned. The
        /// manifold argument makes the board configuration count for the version and forces the
        /// network block to be read.
        /// </summary>
        protected virtual async Task<bool> LoadData(bool manifold = false)
        {
            try
            {
                var configViewModel = new DDTPViewModel();
                // Name is set before any instrument read that could fail, so it reflects the
                // current instrument even when the load returns false.
                Name = $"{Instrument.ModelName} {Instrument.SerialNumber}";
                configViewModel.AvailableProtocoltypes = new ObservableCollection<ProtocolType>();
                configViewModel.AvailableBracketModes = new ObservableCollection<BracketMode>();
                var sensorSerialNumber = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SerialNumber).ToString()];
                // A 10-character serial gets a hyphen inserted at index 7, so "1234567890" becomes
                // "1234567-890". Any other length leaves SensorSerialNumber unset.
                if (sensorSerialNumber.Length == 10)
                {
                    configViewModel.SensorSerialNumber = sensorSerialNumber.Insert(7, "-");
                }

                // The main build number is parsed with Convert.ToInt32, which throws on
                // non-numeric text; that exception ends the load with false. A null string
                // converts to 0.
                var firmwareVersion = Instrument.Firmware;
                var buildNumber = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MainFirmBuildNumber).ToString()];
                var intBuildNumber = Convert.ToInt32(buildNumber);
                configViewModel.MainFirmware = ClassHelper.FirmwareBuilderConstructor(firmwareVersion.ToString(), buildNumber);

                // Order matters: apexWithPump must be set before GetSupportedFeatures and
                // GetInstrumentVersion, since both read it. Both must run before the blocks below,
                // which read the flags and instrumentVersion they produce.
                apexWithPump = IsApexWithPump(Instrument.ModelName);
                GetSupportedFeatures(firmwareVersion, intBuildNumber);

                GetInstrumentVersion(manifold);

                //  Counter Firmware Information
                var FirmwareVersion = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CounterVersion).ToString()];
                var CntBuildNumber = Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.CounterFirmBuildNumber).ToString()];
                // Counter, display and ethernet firmware strings are passed to
                // FirmwareBuilderConstructor as read. Only the main firmware build number is
                // parsed to an integer, for the feature checks.
                configViewModel.CounterFirmware = ClassHelper.FirmwareBuilderConstructor(FirmwareVersion, CntBuildNumber);
                //  Display Firmware Information
                FirmwareVersion = Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.DisplayVersion).ToString()];
                var DispBuildNumber = Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.DisplayFirmBuildNumber).ToString()];
                configViewModel.DisplayFirmware =  ClassHelper.FirmwareBuilderConstructor(FirmwareVersion, DispBuildNumber);
                //  Ethernet Firmware Information
                FirmwareVersion = Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.EthernetVersion).ToString()];
                var EthBuildNumber = Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.EthernetFirmBuildNumber).ToString()];
                configViewModel.EthernetFirmware = ClassHelper.FirmwareBuilderConstructor(FirmwareVersion, EthBuildNumber);

                configViewModel.InstrumentVersion = instrumentVersion;
                configViewModel.SmartBracketSupported = smartBracketSupport;

                // The field is read here, before the network block, because the DHCP check below
                // depends on it.
                if (protocolSupport)
                {
                    protocolType = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.ProtocolType).ToString()].GetProtocolType();
                }

                // MemoryModified is parsed as the record count. A non-numeric value throws and
                // fails the whole load.
                configViewModel.RecordsCounts = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MemoryModified).ToString()]);
                configViewModel.EEPromParam = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.EEPromParam).ToString()];
                // The three dates are stored on the instrument as Unix seconds and converted by
                // the helper.
                configViewModel.InstrumentDate = ClassHelper.GetDateTimeFromUnixSeconds(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.InstrumentDateUnix).ToString()]);
                configViewModel.CalibrationDate = ClassHelper.GetDateTimeFromUnixSeconds(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CalibrationDateUnix).ToString()]);
                configViewModel.CalibrationDue = ClassHelper.GetDateTimeFromUnixSeconds(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CalibrationDueDateUnix).ToString()]);
                // Four sample values are read as integers. Helium is stored in the model, but
                // GetUpdatedSampleSettings compares and writes only sample, hold and delay time.
                var sampleTime = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SampleTime).ToString()]);
                var holdTime = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.HoldTime).ToString()]);
                var delay = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.Delay).ToString()]);
                var helium = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.Helium).ToString()]);
                configViewModel.SampleSettings = new SampleSettingsViewModel(sampleTime, holdTime, delay, helium);
                var deviceHealth = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DeviceHealth).ToString()];
                configViewModel.DeviceStatus = new DeviceHealthStatus(deviceHealth);
                // Device options are parsed from the Setup property; ReloadDeviceOptionSettings
                // reads the same property again later.
                configViewModel.DeviceOption = GetDeviceOptionSettings();
                var dipSwitchSettings = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DipSwitchSettings).ToString()];
                var boardConfiguration = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.BoardConfiguration).ToString()];
                configViewModel.DipSwitchSettings = new DipSwitchSettings(dipSwitchSettings, boardConfiguration);

                // The MAC address is read only for SoftwareSettings or Ethernet instruments that
                // have MAC support; otherwise MacAddress stays unset.
                if (instrumentVersion == InstrumentVersion.SoftwareSettings || instrumentVersion == InstrumentVersion.Ethernet)
                {
                    if (macAddressSupport)
                    {
                        // Each of the six decimal octets, taken in order 00 to 05, is converted to
                        // hex text and joined with colons.
                        configViewModel.MacAddress =
                            ClassHelper.ConvertStringDecimalToHex(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr00).ToString()]) + ":" +
                            ClassHelper.ConvertStringDecimalToHex(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr01).ToString()])
                            + ":" + ClassHelper.ConvertStringDecimalToHex(
                            Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr02).ToString()]) + ":" +
                            ClassHelper.ConvertStringDecimalToHex(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr03).ToString()]) + ":" +
                            ClassHelper.ConvertStringDecimalToHex(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr04).ToString()]) + ":" +
                            ClassHelper.ConvertStringDecimalToHex(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MacAddr05).ToString()]);
                    }
                }

                if (instrumentVersion == InstrumentVersion.Ethernet ||
                    instrumentVersion == InstrumentVersion.SoftwareSettings)
                {
                    // The manifold argument forces the static network settings to be read even
                    // when EthernetExists is false.
                    if (ethernetSupport || manifold)
                    {
                        configViewModel.EthernetEnabled = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.EnableEthernet).ToString()].NumericStringToBool();

                        var addr00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.IPAddr00).ToString()];
                        var addr01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.IPAddr01).ToString()];
                        var addr02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.IPAddr02).ToString()];
                        var addr03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.IPAddr03).ToString()];
                        var subnetAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr00).ToString()];
                        var subnetAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr01).ToString()];
                        var subnetAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr02).ToString()];
                        var subnetAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr03).ToString()];
                        var gatewayAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.GwayAddr00).ToString()];
                        var gatewayAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.GwayAddr01).ToString()];
                        var gatewayAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.GwayAddr02).ToString()];
                        var gatewayAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.GwayAddr03).ToString()];

                        // Each address is built from four separately stored octets, kept in the
                        // order 00 to 03.
                        var ipAddress = new IPAddressViewModel(addr00, addr01, addr02, addr03);
                        var subnetAddress = new SubnetViewModel(subnetAddress00, subnetAddress01, subnetAddress02, subnetAddress03);
                        var gatewayAddress = new GatewayViewModel(gatewayAddress00, gatewayAddress01, gatewayAddress02, gatewayAddress03);

                        configViewModel.StaticNetworkSettings = new NetworkSettingsViewModel(ipAddress, subnetAddress, gatewayAddress);

                        // DHCP values are skipped for PR_PROTOCOL or without DHCP support, leaving
                        // DHCPEnabled and DHCPNetworkSettings unset.
                        if (protocolType != ProtocolType.PR_PROTOCOL && dhcpSupport)
                        {
                            configViewModel.DHCPEnabled = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.EnableDHCP).ToString()].NumericStringToBool();
                            configViewModel.DHCPNetworkSettings = GetDHCPSettings();
                        }
                    }
                }

                // Everything in this block, including the serial settings, is read only when the
                // firmware supports protocol settings.
                if (protocolSupport)
                {
                    configViewModel.PrModeEnabled = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrModeEnabled).ToString()].NumericStringToBool();
                    configViewModel.MrModeEnabled = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.MrModeEnabled).ToString()].NumericStringToBool();

                    // Offered protocols depend on the version. Ethernet offers MODBUS_TCP, plus
                    // PR_PROTOCOL when PR mode is on. Serial offers Modbus ASCII and RTU, plus MR
                    // and MR flow when MR mode is on. SoftwareSettings offers TCP, ASCII and RTU,
                    // whatever the mode flags say.
                    switch (instrumentVersion)
                    {
                        case InstrumentVersion.Ethernet:
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_TCP);
                            if (configViewModel.PrModeEnabled)
                            {
                                configViewModel.AvailableProtocoltypes.Add(ProtocolType.PR_PROTOCOL);
                            }
                            break;
                        case InstrumentVersion.Serial:
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_ASCII_PROTOCOL);
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_RTU_PROTOCOL);
                            if (configViewModel.MrModeEnabled)
                            {
                                configViewModel.AvailableProtocoltypes.Add(ProtocolType.MR_PROTOCOL);
                                configViewModel.AvailableProtocoltypes.Add(ProtocolType.MR_FLOW_PROTOCOL);
                            }
                            break;
                        case InstrumentVersion.SoftwareSettings:
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_TCP);
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_ASCII_PROTOCOL);
                            configViewModel.AvailableProtocoltypes.Add(ProtocolType.MODBUS_RTU_PROTOCOL);
                            break;
                    }

                    // This local is read again from the instrument and, inside this block, hides
                    // the field of the same name. It is the value stored in
                    // ProtocolSerialSettings.
                    var protocolType = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.ProtocolType).ToString()].GetProtocolType();
                    var device = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DeviceAddress).ToString()]);
                    var baudRate = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.BaudRate).ToString()];
                    var dataBits = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DataBits).ToString()];
                    var stopBits = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.StopBits).ToString()];
                    var parity = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.Parity).ToString()];
                    // ModbusDelay is set to 0 instead of being read when the firmware lacks
                    // support. GetUpdatedProtocolSettings also checks support before writing it.
                    configViewModel.ProtocolSerialSettings = new ProtocolSerialSettings
                    {
                        ProtocolType = protocolType,
                        Address = device,
                        BaudRate = Convert.ToInt32(baudRate),
                        DataBits = Convert.ToInt32(dataBits),
                        StopBits = stopBits.GetStopBits(),
                        Parity = parity.GetParity(),
                        ModbusDelay = ModbusDelaySupport ? Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.ModbusProtocolDelay).ToString()]) : 0
                    };

                    // PRSettings is filled only when PR mode is enabled; otherwise it is left at
                    // its default.
                    if (configViewModel.PrModeEnabled)
                    {
                        var mcAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr00).ToString()];
                        var mcAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr01).ToString()];
                        var mcAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr02).ToString()];
                        var mcAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr03).ToString()];
                        configViewModel.ProtocolSerialSettings.PRSettings = new ProtocolPRSettings
                        {
                            MaxSampleTime = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMaxSampleTime).ToString()]),
                            BufferSize = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrBufferSize).ToString()]),
                            DiscoveryMulticastAddress = new IPAddressViewModel(mcAddress00, mcAddress01, mcAddress02, mcAddress03)
                        };
                    }

                    // The same PR properties are read again into the top-level fields, this time
                    // whatever the PR mode. So these values exist even when PRSettings does not.
                    configViewModel.ProtocolMaxSampleTime =  Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMaxSampleTime).ToString()]);
                    configViewModel.ProtocolBufferSize =  Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrBufferSize).ToString()]);


                    var multicastAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr00).ToString()];
                    var multicastAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr01).ToString()];
                    var multicastAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr02).ToString()];
                    var multicastAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr03).ToString()];
                    configViewModel.MultiCastAddress = new IPAddressViewModel(multicastAddress00, multicastAddress01, multicastAddress02, multicastAddress03);
                }

                // Disabled and Legacy are always offered; CommSupport is added only with smart
                // bracket support.
                configViewModel.AvailableBracketModes.Add(BracketMode.Disabled);
                configViewModel.AvailableBracketModes.Add(BracketMode.Legacy);
                if (smartBracketSupport)
                {
                    configViewModel.AvailableBracketModes.Add(BracketMode.CommSupport);
                }

                // The selected mode comes from BracketMode without smart bracket support and from
                // SbBracketMode with it. int.Parse throws on non-numeric text, failing the load.
                // Enum.ToObject accepts any integer, even one with no named BracketMode member.
                if (!smartBracketSupport)
                {
                    var selectedBracketMode = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.BracketMode).ToString()];
                    configViewModel.SelectedBracketMode = (BracketMode) Enum.ToObject(typeof(BracketMode), int.Parse(selectedBracketMode));
                }

                // The switch MAC id and location are read for every model, whether or not smart
                // bracket is supported.
                configViewModel.SmartBracketMACId = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SwitchMACId).ToString()];
                configViewModel.SmartBracketLocation = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SwitchLocation).ToString()];

                // Smart bracket instruments hold two network sets: the Sb values to be programmed
                // and the Current values in use. They are read into separate models, together with
                // the matching set and current Modbus addresses.
                if (smartBracketSupport)
                {
                    var selectedBracketMode = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbBracketMode).ToString()];
                    configViewModel.SelectedBracketMode = (BracketMode) Enum.ToObject(typeof(BracketMode), int.Parse(selectedBracketMode));
                    configViewModel.SmartBracketProgramNext = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbProgramNext).ToString()].NumericStringToBool();
                    configViewModel.SmartBracketSetModbusAddress = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbSetModbusAddress).ToString()]);
                    var ipAddress = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbIpAddr00).ToString()];
                    var ipAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbIpAddr01).ToString()];
                    var ipAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbIpAddr02).ToString()];
                    var ipAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbIpAddr03).ToString()];
                    var subnetAddress = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbSubnetAddr00).ToString()];
                    var subnetAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbSubnetAddr01).ToString()];
                    var subnetAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbSubnetAddr02).ToString()];
                    var subnetAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbSubnetAddr03).ToString()];
                    var gatewayAddress = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbGatewayAddr00).ToString()];
                    var gatewayAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbGatewayAddr01).ToString()];
                    var gatewayAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbGatewayAddr02).ToString()];
                    var gatewayAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbGatewayAddr03).ToString()];

                    var ipAddressViewModel = new IPAddressViewModel(ipAddress, ipAddress01, ipAddress02, ipAddress03);
                    var subnetViewModel = new SubnetViewModel(subnetAddress, subnetAddress01, subnetAddress02, subnetAddress03);
                    var gatewayViewModel = new GatewayViewModel(gatewayAddress, gatewayAddress01, gatewayAddress02, gatewayAddress03);

                    configViewModel.SmartBrackSetNetworkSettings = new NetworkSettingsViewModel(ipAddressViewModel, subnetViewModel, gatewayViewModel);

                    configViewModel.SmartBracketCurrentModbusAddress = Convert.ToInt32(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.SbCurrentModbusAddress).ToString()]);

                    var addr00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentIPAddr00).ToString()];
                    var addr01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentIPAddr01).ToString()];
                    var addr02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentIPAddr02).ToString()];
                    var addr03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentIPAddr03).ToString()];
                    var currentSubnetAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentSubnetAddr00).ToString()];
                    var currentSubnetAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentSubnetAddr01).ToString()];
                    var currentSubnetAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentSubnetAddr02).ToString()];
                    var currentSubnetAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentSubnetAddr03).ToString()];
                    var currentGatewayAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentGatewayAddr00).ToString()];
                    var currentGatewayAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentGatewayAddr01).ToString()];
                    var currentGatewayAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentGatewayAddr02).ToString()];
                    var currentGatewayAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.CurrentGatewayAddr03).ToString()];

                    var currentIpAddressViewModel = new IPAddressViewModel(addr00, addr01, addr02, addr03);
                    var currentSubnetViewModel = new SubnetViewModel(currentSubnetAddress00, currentSubnetAddress01, currentSubnetAddress02, currentSubnetAddress03);
                    var currentGatewayViewModel = new GatewayViewModel(currentGatewayAddress00, currentGatewayAddress01, currentGatewayAddress02, currentGatewayAddress03);

                    configViewModel.SmartBracketCurrentNetworkSettings = new NetworkSettingsViewModel(currentIpAddressViewModel, currentSubnetViewModel, currentGatewayViewModel);
                }

                // Settings is assigned only after every read above has succeeded, so the model is
                // never left half-loaded.
                Settings = configViewModel;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem loading the DDTP instrument config view model data.");
                // Awaiting Task.FromResult just yields the plain boolean; nothing runs
                // asynchronously here.
                return await Task.FromResult(false);
            }

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Re-parses the Setup property into the existing DeviceOption object instead of replacing
        /// it. Settings must already be loaded.
        /// </summary>
        public void ReloadDeviceOptionSettings()
        {
            Settings.DeviceOption.LoadSettings(Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.Setup).ToString()]);
        }

        private DeviceOptionSettings GetDeviceOptionSettings()
        {
            return new DeviceOptionSettings(Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.Setup).ToString()]);
        }

        /// <summary>
        /// Replaces only the DHCP network settings with values read now, then raises
        /// DHCPSettingsRefreshed. It reads them even if the last load skipped DHCP.
        /// </summary>
        public void ReloadDHCPSettings()
        {
            Settings.DHCPNetworkSettings = GetDHCPSettings();

            OnDHCPSettingsRefreshed();
        }

        /// <summary>
        /// Builds the last-assigned DHCP address, subnet and gateway from twelve single-octet
        /// properties, grouped in fours in order 00 to 03.
        /// </summary>
        public NetworkSettingsViewModel GetDHCPSettings()
        {
            var ipAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedAddr00).ToString()];
            var ipAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedAddr01).ToString()];
            var ipAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedAddr02).ToString()];
            var ipAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedAddr03).ToString()];
            var subnetAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedSubnetAddr00).ToString()];
            var subnetAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedSubnetAddr01).ToString()];
            var subnetAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedSubnetAddr02).ToString()];
            var subnetAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedSubnetAddr03).ToString()];
            var gatewayAddress00 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedGwayAddr00).ToString()];
            var gatewayAddress01 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedGwayAddr01).ToString()];
            var gatewayAddress02 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedGwayAddr02).ToString()];
            var gatewayAddress03 = Instrument.Instrument[((int) DDTPDevice.DeviceInterface.Properties.DHCOLastAssingedGwayAddr03).ToString()];

            var ipAddress = new IPAddressViewModel(ipAddress00, ipAddress01, ipAddress02, ipAddress03);
            var subnetAddress = new SubnetViewModel(subnetAddress00, subnetAddress01, subnetAddress02, subnetAddress03);
            var gatewayAddress = new GatewayViewModel(gatewayAddress00, gatewayAddress01, gatewayAddress02, gatewayAddress03);

            return new NetworkSettingsViewModel(ipAddress, subnetAddress, gatewayAddress);
        }

        /// <summary>
        /// Reads the serial number on a thread-pool thread. Exceptions from the read are logged and
        /// turned into a null result.
        /// </summary>
        public async Task<string> GetSerialNumberFromDevice()
        {
            try
            {
                return await Task.Run(() => { return Instrument.Instrument[((int)DDTPDevice.DeviceInterface.Properties.InstrumentSerialNumber).ToString()]; });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem with the DDTP connection.");
            }

            return null;
        }

        /// <summary>
        /// Runs SaveSettingsToInstrument on a thread-pool thread. It returns true when that call
        /// finishes without throwing, and logs and returns false when it throws.
        /// </summary>
        protected async Task<bool> SaveConfig()
        {
            try
            {
                return await Task.Run(() =>
                {
                    SaveSettingsToInstrument();
                    return true;
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "There was a problem saving the DDTP setting changes.");
            }

            return false;
        }

        /// <summary>
        /// With UseSystemTime set, the current local time is always written, even if unchanged.
        /// Otherwise the stored date is written only when it differs from the unmodified model.
        /// Seconds are cast to long and formatted with the invariant culture.
        /// </summary>
        public Dictionary<string, string> GetUpdatedDateSettings(DDTPViewModel nonModifiedModel)
        {
            var dictionary = new Dictionary<string, string>();
            if (Settings.UseSystemTime)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.InstrumentDateUnix).ToString(),  ((long) DateTime.Now.GetSecondsFrom()).ToString(CultureInfo.InvariantCulture));
            }
            else if(Settings.InstrumentDate != nonModifiedModel.InstrumentDate)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.InstrumentDateUnix).ToString(), ((long) Settings.InstrumentDate.GetSecondsFrom()).ToString(CultureInfo.InvariantCulture));
            }

            return dictionary;
        }

        /// <summary>
        /// Only sample, hold and delay time are compared. Each differing value adds its own key, so
        /// the result has between zero and three entries.
        /// </summary>
        public Dictionary<string, string> GetUpdatedSampleSettings(DDTPViewModel nonModifiedModel)
        {
            var dictionary = new Dictionary<string, string>();

            if (Settings.SampleSettings.SampleTime != nonModifiedModel.SampleSettings.SampleTime)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.SampleTime).ToString(), Settings.SampleSettings.SampleTime.ToString());
            }
            if (Settings.SampleSettings.HoldTime != nonModifiedModel.SampleSettings.HoldTime)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.HoldTime).ToString(), Settings.SampleSettings.HoldTime.ToString());
            }
            if (Settings.SampleSettings.DelayTime != nonModifiedModel.SampleSettings.DelayTime)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.Delay).ToString(), Settings.SampleSettings.DelayTime.ToString());
            }

            return dictionary;
        }

        /// <summary>
        /// Network changes are collected when the model's version is Ethernet, or when the
        /// instance's loaded version is SoftwareSettings with Ethernet enabled. The DHCP flag is
        /// written when it changed.
        /// </summary>
        public Dictionary<string, string> GetUpdatedEthernetSettings(DDTPViewModel nonModifiedModel)
        {
            var dictionary = new Dictionary<string, string>();

            if (Settings.InstrumentVersion == InstrumentVersion.Ethernet || (instrumentVersion == InstrumentVersion.SoftwareSettings && Settings.EthernetEnabled))
            {
                if (Settings.DHCPEnabled != nonModifiedModel.DHCPEnabled)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.EnableDHCP).ToString(), Settings.DHCPEnabled.BoolToBoolNumberString());
                }

                // Static addresses are written only while DHCP is off. Each group is compared as a
                // whole, and if any octet differs all four octets of that group are written.
                if (!Settings.DHCPEnabled)
                {
                    if (!Settings.StaticNetworkSettings.IPAddress.Equals(nonModifiedModel.StaticNetworkSettings.IPAddress))
                    {
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.IPAddr00).ToString(), Settings.StaticNetworkSettings.IPAddress.Address00);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.IPAddr01).ToString(), Settings.StaticNetworkSettings.IPAddress.Address01);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.IPAddr02).ToString(), Settings.StaticNetworkSettings.IPAddress.Address02);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.IPAddr03).ToString(), Settings.StaticNetworkSettings.IPAddress.Address03);
                    }

                    if (!Settings.StaticNetworkSettings.Subnet.Equals(nonModifiedModel.StaticNetworkSettings.Subnet))
                    {
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr00).ToString(), Settings.StaticNetworkSettings.Subnet.Address00);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr01).ToString(), Settings.StaticNetworkSettings.Subnet.Address01);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr02).ToString(), Settings.StaticNetworkSettings.Subnet.Address02);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.SubNetAddr03).ToString(), Settings.StaticNetworkSettings.Subnet.Address03);
                    }

                    if (!Settings.StaticNetworkSettings.Gateway.Equals(nonModifiedModel.StaticNetworkSettings.Gateway))
                    {
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.GwayAddr00).ToString(), Settings.StaticNetworkSettings.Gateway.Address00);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.GwayAddr01).ToString(), Settings.StaticNetworkSettings.Gateway.Address01);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.GwayAddr02).ToString(), Settings.StaticNetworkSettings.Gateway.Address02);
                        dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.GwayAddr03).ToString(), Settings.StaticNetworkSettings.Gateway.Address03);
                    }
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The protocol type is written when it changed. The other fields compared depend on the
        /// newly selected protocol type, not the previous one.
        /// </summary>
        public Dictionary<string, string> GetUpdatedProtocolSettings(DDTPViewModel nonModifiedModel)
        {
            var dictionary = new Dictionary<string, string>();

            if (Settings.ProtocolSerialSettings.ProtocolType != nonModifiedModel.ProtocolSerialSettings.ProtocolType)
            {
                dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.ProtocolType).ToString(), Settings.ProtocolSerialSettings.ProtocolType.GetRawProtocolType());
            }

            // For Modbus ASCII or RTU, address, baud rate, data bits, parity and stop bits are
            // each written when changed, using the raw string forms the instrument expects.
            if (Settings.ProtocolSerialSettings.ProtocolType == ProtocolType.MODBUS_ASCII_PROTOCOL || Settings.ProtocolSerialSettings.ProtocolType == ProtocolType.MODBUS_RTU_PROTOCOL)
            {
                if (Settings.ProtocolSerialSettings.Address != nonModifiedModel.ProtocolSerialSettings.Address)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.DeviceAddress).ToString(), Settings.ProtocolSerialSettings.Address.ToString());
                }

                if (Settings.ProtocolSerialSettings.BaudRate != nonModifiedModel.ProtocolSerialSettings.BaudRate)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.BaudRate).ToString(),Settings.ProtocolSerialSettings.BaudRate.ToString());
                }

                if (Settings.ProtocolSerialSettings.DataBits != nonModifiedModel.ProtocolSerialSettings.DataBits)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.DataBits).ToString(), Settings.ProtocolSerialSettings.DataBits.ToString());
                }

                if (Settings.ProtocolSerialSettings.Parity != nonModifiedModel.ProtocolSerialSettings.Parity)
                {
                    dictionary.Add(((int)DDTPDevice.DeviceInterface.Properties.Parity).ToString(), Settings.ProtocolSerialSettings.Parity.GetRawParity());
                }

                if (Settings.ProtocolSerialSettings.StopBits != nonModifiedModel.ProtocolSerialSettings.StopBits)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.StopBits).ToString(), Settings.ProtocolSerialSettings.StopBits.GetRawStopBits());
                }

                // The delay is written only when it changed and the firmware supports it.
                if (Settings.ProtocolSerialSettings.ModbusDelay != nonModifiedModel.ProtocolSerialSettings.ModbusDelay && ModbusDelaySupport)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.ModbusProtocolDelay).ToString(), Settings.ProtocolSerialSettings.ModbusDelay.ToString());
                }
            }
            else if (Settings.ProtocolSerialSettings.ProtocolType == ProtocolType.MR_PROTOCOL || Settings.ProtocolSerialSettings.ProtocolType == ProtocolType.MR_FLOW_PROTOCOL)
            {
                // For the MR protocols only the device address is compared and written.
                if (Settings.ProtocolSerialSettings.Address != nonModifiedModel.ProtocolSerialSettings.Address)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.DeviceAddress).ToString(), Settings.ProtocolSerialSettings.Address.ToString());
                }
            }
            else if (Settings.ProtocolSerialSettings.ProtocolType == ProtocolType.PR_PROTOCOL)
            {
                // For PR_PROTOCOL, max sample time and buffer size are compared one by one, and
                // the discovery multicast address as a group of four octets.
                if (Settings.ProtocolSerialSettings.PRSettings.MaxSampleTime != nonModifiedModel.ProtocolSerialSettings.PRSettings.MaxSampleTime)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrMaxSampleTime).ToString(), Settings.ProtocolSerialSettings.PRSettings.MaxSampleTime.ToString());
                }

                if (Settings.ProtocolSerialSettings.PRSettings.BufferSize != nonModifiedModel.ProtocolSerialSettings.PRSettings.BufferSize)
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrBufferSize).ToString(), Settings.ProtocolSerialSettings.PRSettings.BufferSize.ToString());
                }

                if (!Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.Equals(nonModifiedModel.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress))
                {
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr00).ToString(),  Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.Address00);
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr01).ToString(),  Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.Address01);
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr02).ToString(),  Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.Address02);
                    dictionary.Add(((int) DDTPDevice.DeviceInterface.Properties.PrMcAddr03).ToString(),  Settings.ProtocolSerialSettings.PRSettings.DiscoveryMulticastAddress.Address03);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The body here is empty, so SaveConfig reports success without writing anything unless a
        /// derived class overrides it.
        /// </summary>
        public virtual void SaveSettingsToInstrument()
        {
        }

        /// <summary>
        /// A single entry that writes SaveCommand to SaveValuesCommand.
        /// </summary>
        public Dictionary<string, string> GetSavingCommands()
        {
            return new Dictionary<string, string> { { ((int) DDTPDevice.DeviceInterface.Properties.SaveValuesCommand).ToString(), SaveCommand } };
        }

        /// <summary>
        /// Writes entries one at a time in the dictionary's enumeration order, blocking the calling
        /// thread. For example, three entries including SbSetModbusAddress take 3 × 50 + 2500 =
        /// 2650 ms of sleep. A write that throws stops the loop, and the entries already written
        /// stay written.
        /// </summary>
        public void SetProperties(Dictionary<string, string> props)
        {
            foreach (var entry in props)
            {
                Instrument.Instrument[entry.Key] = entry.Value;
                if (entry.Key == ((int)DDTPDevice.DeviceInterface.Properties.SbSetModbusAddress).ToString())
                {
                    Thread.Sleep(SmartBracketLocationAddressWriteDelay);
                }
                Thread.Sleep(WriteDelay);
            }
        }


        #endregion

        #region internal methods

        #region data operations
        /// <summary>
        /// With no unsaved changes it returns true without writing to the instrument. So
        /// SaveChanges still writes audit rows and refreshes the hash in that case.
        /// </summary>
        protected async Task<bool> SaveData()
        {
            if (!UnsavedChanges)
                return true;
            try
            {
                return await SaveConfig();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error saving data");
                return false;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Static list shared by all instances. LoadDataSnapshot passes it to the AuditLogger it
        /// creates, so reassigning it affects only loggers created afterwards.
        /// </summary>
        public static IEnumerable<Type> AuditLoggerTypes = new Type[]
        {
            typeof(DDTPViewModel),
            typeof(SampleSettingsViewModel),
            typeof(NetworkSettingsViewModel),
            typeof(IPAddressViewModel),
            typeof(DDTPChannelViewModel),
            typeof(DDTPSequenceViewModel),
            typeof(ProtocolSerialSettings),
            typeof(ProtocolPRSettings),
            typeof(SubnetViewModel),
            typeof(GatewayViewModel),
            typeof(VacuumSettings),
            typeof(CommunicationSerialSettings),
            typeof(SequenceInitialization),
            typeof(ManualInterfaceSettings)
        };
    }
}
