/*
 * Holds the editable settings and status of one instrument as a bindable view model, covering
 * firmware strings, dates, network, serial, bracket, manifold, display and sampling values. Every
 * settable property follows the same pattern: return early on a value equal to the current one,
 * read the old value through the getter, store the new value, then pass the name, old value and
 * new value to the OnPropertyChanged inherited from BaseViewModel. A few setters add rules on top
 * of that. DHCPEnabled also reports the derived NoDHCP and then calls ReloadNetworkSettings.
 * SmartBracketSetModbusAddress clamps its input into 1..31, and SmartBracketLocation ignores null
 * or empty input. Two public fields, DisplayWindowSupported and DeviceModelType, sit outside the
 * pattern and raise no notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using Castle.Core.Internal;
using LegacyPortableDriver;
using Newtonsoft.Json;

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// [Serializable] marks the whole class for runtime serialization, while DHCPNetworkSettings
    /// carries its own [JsonIgnore] so Json.NET skips that one property.
    /// </summary>
    [Serializable]
    public class DDTPViewModel : BaseViewModel
    {
        /// <summary>
        /// Members take the implicit values 0 to 3 in declaration order, so reordering them changes
        /// their numeric values, and an unassigned DeviceModelType reads as ApexR, the zero member.
        /// </summary>
        public enum DeviceModel
        {
            ApexR,
            ApexRXp,
            Manifold,
            Dual
        }

        /// <summary>
        /// Inclusive bounds for SmartBracketSetModbusAddress: a value above 31 or below 1 is
        /// replaced by the nearer bound rather than rejected.
        /// </summary>
        private const int MaxModbusLocationAddress = 31;
        private const int MinModbusLocationAddress = 1;

        /// <summary>
        /// These three fields back the setters that add rules beyond the common pattern
        /// (DHCPEnabled, SmartBracketSetModbusAddress, SmartBracketLocation); the underscore-named
        /// fields below back plain setters.
        /// </summary>
        private bool dhcpEnabled;
        /// <summary>
        /// Starts at 0, which is below MinModbusLocationAddress, because clamping happens only in
        /// the setter; readers see 0 until something assigns a value.
        /// </summary>
        private int smartBracketSetModbusAddress;
        /// <summary>
        /// Starts null, and once the setter stores a non-empty value it can't be set back to null
        /// or empty through the property.
        /// </summary>
        private string smartBracketLocation;

        private string _sensorSerialNumber;
        private string _mainFirmware;
        private string _counterFirmware;
        private string _displayFirmware;
        private string _ethernetFirmware;
        private string _macAddress;
        /// <summary>
        /// DateTime fields start as DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _instrumentDate;
        private bool _useSystemTime;
        private DateTime _calibrationDue;
        private DateTime _calibrationDate;

        private int _recordsCounts;
        private string _eepromParam;

        private string _flowRate;
        private string _flowUnit;
        private bool _autoStartMode;

        private int _maxManifoldLocations;
        private int _maxManifoldSequences;
        private bool _manifoldSequencesCompleted;
        /// <summary>
        /// The property over this field is named ProcessedSequnces, and its notification uses that
        /// exact name, not this field's spelling.
        /// </summary>
        private int _processedSequences;

        private NetworkSettingsViewModel _staticNetworkSettings;
        private ObservableCollection<ProtocolType> _availableProtocoltypes;
        private ObservableCollection<BracketMode> _availableBracketModes;
        private bool _smartBracketSupported;
        private BracketMode _selectedBracketMode;
        private string _smartBracketMacId;
        private bool _smartBracketProgramNext;
        private int _smartBracketCurrentModbusAddress;
        private NetworkSettingsViewModel _smartBracketCurrentNetworkSettings;
        private NetworkSettingsViewModel _dhcpNetworkSettings;
        private NetworkSettingsViewModel _smartBrackSetNetworkSettings;
        private ProtocolSerialSettings _protocolSerialSettings;
        private CommunicationSerialSettings _communicationSerialSettings;
        private DipSwitchSettings _dipSwitchSettings;
        private bool _prModeEnabled;
        private bool _mrModeEnabled;
        private int _protocolMaxSampleTime;
        private int _protocolBufferSize;
        private bool _ethernetEnabled;
        private IPAddressViewModel _multiCastAddress;

        private InstrumentVersion _instrumentVersion;
        private SampleSettingsViewModel _sampleSettings;
        private DeviceHealthStatus _deviceStatus;
        private DeviceOptionSettings _deviceOption;
        private VacuumSettings _vacuumSettings;
        private ObservableCollection<DDTPChannelViewModel> _channels;
        private ObservableCollection<DDTPSequenceViewModel> _sequences;
        private SequenceInitialization _sequenceInitialization;
        private ManualInterfaceSettings _manualInterfaceSettings;
        /// <summary>
        /// Public field, not a property, so assigning it raises no OnPropertyChanged and bound
        /// views aren't told when it changes.
        /// </summary>
        public bool DisplayWindowSupported;
        private List<ChannelDisplayProperty> _displayChannelList;
        private ChannelDisplayProperty _display1StChannelSelected;
        private ChannelDisplayProperty _display2NdChannelSelected;
        private DisplaySelection _display1StScreen;
        private DisplaySelection _display2NdScreen;
        private bool _displayCyclesEnabled;
        /// <summary>
        /// Also a plain public field with no notification; it reads as ApexR until assigned.
        /// </summary>
        public DeviceModel DeviceModelType;

        /// <summary>
        /// String setters compare ordinally, so a case-only change such as "ab" to "AB" counts as a
        /// change and is reported, while null to null returns early with no notification.
        /// </summary>
        public string SensorSerialNumber
        {
            get { return _sensorSerialNumber; }
            set
            {
                if (string.Equals(_sensorSerialNumber, value, StringComparison.Ordinal))
                    return;
                // Read before the field is overwritten; after the assignment the getter would
                // already return the new value, and the notification would carry the new value
                // twice.
                var oldValue = SensorSerialNumber;
                _sensorSerialNumber = value;
                // The property name is passed as a literal, so renaming the property without
                // editing this string sends notifications under the old name and bindings stop
                // updating.
                OnPropertyChanged("SensorSerialNumber", oldValue, SensorSerialNumber);
            }
        }

        public string MainFirmware
        {
            get { return _mainFirmware; }
            set
            {
                if (string.Equals(_mainFirmware, value, StringComparison.Ordinal))
                    return;
                var oldValue = MainFirmware;
                _mainFirmware = value;
                OnPropertyChanged("MainFirmware", oldValue, MainFirmware);
            }
        }

        public string CounterFirmware
        {
            get { return _counterFirmware; }
            set
            {
                if (string.Equals(_counterFirmware, value, StringComparison.Ordinal))
                    return;
                var oldValue = CounterFirmware;
                _counterFirmware = value;
                OnPropertyChanged("CounterFirmware", oldValue, CounterFirmware);
            }
        }

        public string DisplayFirmware
        {
            get { return _displayFirmware; }
            set
            {
                if (string.Equals(_displayFirmware, value, StringComparison.Ordinal))
                    return;
                var oldValue = DisplayFirmware;
                _displayFirmware = value;
                OnPropertyChanged("DisplayFirmware", oldValue, DisplayFirmware);
            }
        }

        public string EthernetFirmware
        {
            get { return _ethernetFirmware; }
            set
            {
                if (string.Equals(_ethernetFirmware, value, StringComparison.Ordinal))
                    return;
                var oldValue = EthernetFirmware;
                _ethernetFirmware = value;
                OnPropertyChanged("EthernetFirmware", oldValue, EthernetFirmware);
            }
        }
        public string MacAddress
        {
            get { return _macAddress; }
            set
            {
                if (string.Equals(_macAddress, value, StringComparison.Ordinal))
                    return;
                var oldValue = MacAddress;
                _macAddress = value;
                OnPropertyChanged("MacAddress", oldValue, MacAddress);
            }
        }
        /// <summary>
        /// DateTime.Equals compares only the tick count and ignores Kind, so assigning a value with
        /// equal ticks but a different Kind (Utc instead of Local, say) returns early and the
        /// stored Kind stays as it was.
        /// </summary>
        public DateTime InstrumentDate
        {
            get { return _instrumentDate; }
            set
            {
                if (DateTime.Equals(_instrumentDate, value))
                    return;
                var oldValue = InstrumentDate;
                _instrumentDate = value;
                OnPropertyChanged("InstrumentDate", oldValue, InstrumentDate);
            }
        }

        /// <summary>
        /// Only stored and reported here; nothing in this class reads it to change InstrumentDate.
        /// </summary>
        public bool UseSystemTime
        {
            get { return _useSystemTime; }
            set
            {
                if (_useSystemTime == value)
                    return;
                var oldValue = UseSystemTime;
                _useSystemTime = value;
                OnPropertyChanged("UseSystemTime", oldValue, UseSystemTime);
            }
        }
        public DateTime CalibrationDue
        {
            get { return _calibrationDue; }
            set
            {
                if (DateTime.Equals(_calibrationDue, value))
                    return;
                var oldValue = CalibrationDue;
                _calibrationDue = value;
                OnPropertyChanged("CalibrationDue", oldValue, CalibrationDue);
            }
        }
        public DateTime CalibrationDate
        {
            get { return _calibrationDate; }
            set
            {
                if (DateTime.Equals(_calibrationDate, value))
                    return;
                var oldValue = CalibrationDate;
                _calibrationDate = value;
                OnPropertyChanged("CalibrationDate", oldValue, CalibrationDate);
            }
        }
        /// <summary>
        /// No range check, so a negative count is stored and reported like any other value.
        /// </summary>
        public int RecordsCounts
        {
            get { return _recordsCounts; }
            set
            {
                if (_recordsCounts == value)
                    return;
                var oldValue = RecordsCounts;
                _recordsCounts = value;
                OnPropertyChanged("RecordsCounts", oldValue, RecordsCounts);
            }
        }
        public string EEPromParam
        {
            get { return _eepromParam; }
            set
            {
                if (string.Equals(_eepromParam, value, StringComparison.Ordinal))
                    return;
                var oldValue = EEPromParam;
                _eepromParam = value;
                OnPropertyChanged("EEPromParam", oldValue, EEPromParam);
            }
        }

        /// <summary>
        /// Order matters in this setter. NoDHCP has no field of its own, so it is sampled before
        /// and after the write, and both flag notifications go out before ReloadNetworkSettings.
        /// Listeners therefore already see the new flags when the DHCPNetworkSettings refresh
        /// arrives. Example: false to true reports NoDHCP true→false, then DHCPEnabled false→true,
        /// then the refresh.
        /// </summary>
        public bool DHCPEnabled
        {
            get { return dhcpEnabled; }
            set
            {
                if (dhcpEnabled == value)
                    return;
                var oldValue = DHCPEnabled;
                // NoDHCP is computed from dhcpEnabled, so reading it on each side of the write
                // yields its true old and new values.
                var oldNoDHCP = NoDHCP;
                dhcpEnabled = value;
                var newNoDHCP = NoDHCP;
                OnPropertyChanged("NoDHCP", oldNoDHCP, newNoDHCP);
                OnPropertyChanged("DHCPEnabled", oldValue, DHCPEnabled);
                // Reached only on a real change, because an equal value returned early, so setting
                // the same flag twice triggers no refresh.
                ReloadNetworkSettings();
            }
        }

        /// <summary>
        /// Derived with no setter; only the DHCPEnabled setter announces its changes, so writing
        /// dhcpEnabled directly would leave bindings to NoDHCP stale.
        /// </summary>
        public bool NoDHCP => !dhcpEnabled;

        /// <summary>
        /// Kept as text with no parsing or unit check here; FlowUnit is stored separately and isn't
        /// checked against it.
        /// </summary>
        public string FlowRate
        {
            get { return _flowRate; }
            set
            {
                if (string.Equals(_flowRate, value, StringComparison.Ordinal))
                    return;
                var oldValue = FlowRate;
                _flowRate = value;
                OnPropertyChanged("FlowRate", oldValue, FlowRate);
            }
        }
        public string FlowUnit
        {
            get { return _flowUnit; }
            set
            {
                if (string.Equals(_flowUnit, value, StringComparison.Ordinal))
                    return;
                var oldValue = FlowUnit;
                _flowUnit = value;
                OnPropertyChanged("FlowUnit", oldValue, FlowUnit);
            }
        }
        public bool AutoStartMode
        {
            get { return _autoStartMode; }
            set
            {
                if (_autoStartMode == value)
                    return;
                var oldValue = AutoStartMode;
                _autoStartMode = value;
                OnPropertyChanged("AutoStartMode", oldValue, AutoStartMode);
            }
        }

        /// <summary>
        /// Plain limits; nothing in this class checks Channels or Sequences counts against them.
        /// </summary>
        public int MaxManifoldLocations
        {
            get { return _maxManifoldLocations; }
            set
            {
                if (_maxManifoldLocations == value)
                    return;
                var oldValue = MaxManifoldLocations;
                _maxManifoldLocations = value;
                OnPropertyChanged("MaxManifoldLocations", oldValue, MaxManifoldLocations);
            }
        }
        public int MaxManifoldSequences
        {
            get { return _maxManifoldSequences; }
            set
            {
                if (_maxManifoldSequences == value)
                    return;
                var oldValue = MaxManifoldSequences;
                _maxManifoldSequences = value;
                OnPropertyChanged("MaxManifoldSequences", oldValue, MaxManifoldSequences);
            }
        }
        /// <summary>
        /// A plain flag with no link to ProcessedSequnces; reaching MaxManifoldSequences doesn't
        /// set it here.
        /// </summary>
        public bool ManifoldSequencesCompleted
        {
            get { return _manifoldSequencesCompleted; }
            set
            {
                if (_manifoldSequencesCompleted == value)
                    return;
                var oldValue = ManifoldSequencesCompleted;
                _manifoldSequencesCompleted = value;
                OnPropertyChanged("ManifoldSequencesCompleted", oldValue, ManifoldSequencesCompleted);
            }
        }
        /// <summary>
        /// Bindings must use the exact name ProcessedSequnces, since that is both the property name
        /// and the notification string.
        /// </summary>
        public int ProcessedSequnces
        {
            get { return _processedSequences; }
            set
            {
                if (_processedSequences == value)
                    return;
                var oldValue = ProcessedSequnces;
                _processedSequences = value;
                OnPropertyChanged("ProcessedSequnces", oldValue, ProcessedSequnces);
            }
        }

        /// <summary>
        /// Object-typed setters use static object.Equals, which is reference identity unless the
        /// type overrides Equals. Assigning the same instance does nothing, while a separate
        /// instance of a type without an override is stored and reported even if its contents
        /// match.
        /// </summary>
        public NetworkSettingsViewModel StaticNetworkSettings
        {
            get { return _staticNetworkSettings; }
            set
            {
                if (Equals(_staticNetworkSettings, value))
                    return;
                var oldValue = StaticNetworkSettings;
                _staticNetworkSettings = value;
                OnPropertyChanged("StaticNetworkSettings", oldValue, StaticNetworkSettings);
            }
        }

        /// <summary>
        /// ObservableCollection doesn't override Equals, so only replacing the whole collection
        /// passes through this setter; adding or removing items is raised by the collection's own
        /// CollectionChanged, not here.
        /// </summary>
        public ObservableCollection<ProtocolType> AvailableProtocoltypes
        {
            get { return _availableProtocoltypes; }
            set
            {
                if (Equals(_availableProtocoltypes, value))
                    return;
                var oldValue = AvailableProtocoltypes;
                _availableProtocoltypes = value;
                OnPropertyChanged("AvailableProtocoltypes", oldValue, AvailableProtocoltypes);
            }
        }

        public ObservableCollection<BracketMode> AvailableBracketModes
        {
            get { return _availableBracketModes; }
            set
            {
                if (Equals(_availableBracketModes, value))
                    return;
                var oldValue = AvailableBracketModes;
                _availableBracketModes = value;
                OnPropertyChanged("AvailableBracketModes", oldValue, AvailableBracketModes);
            }
        }
        /// <summary>
        /// Stored independently of AvailableBracketModes and SelectedBracketMode; setting it false
        /// doesn't clear either.
        /// </summary>
        public bool SmartBracketSupported
        {
            get { return _smartBracketSupported; }
            set
            {
                if (_smartBracketSupported == value)
                    return;
                var oldValue = SmartBracketSupported;
                _smartBracketSupported = value;
                OnPropertyChanged("SmartBracketSupported", oldValue, SmartBracketSupported);
            }
        }

        /// <summary>
        /// No check that the value is present in AvailableBracketModes; any value is stored and
        /// reported.
        /// </summary>
        public BracketMode SelectedBracketMode
        {
            get { return _selectedBracketMode; }
            set
            {
                if (_selectedBracketMode == value)
                    return;
                var oldValue = SelectedBracketMode;
                _selectedBracketMode = value;
                OnPropertyChanged("SelectedBracketMode", oldValue, SelectedBracketMode);
            }
        }

        /// <summary>
        /// Ordinal comparison, so a MAC id differing only in letter case is treated as a new value.
        /// </summary>
        public string SmartBracketMACId
        {
            get { return _smartBracketMacId; }
            set
            {
                if (string.Equals(_smartBracketMacId, value, StringComparison.Ordinal))
                    return;
                var oldValue = SmartBracketMACId;
                _smartBracketMacId = value;
                OnPropertyChanged("SmartBracketMACId", oldValue, SmartBracketMACId);
            }
        }

        /// <summary>
        /// Null or empty input is ignored without a notification, so the stored location stays.
        /// Example: with "B2" stored, setting "" leaves "B2", setting "C1" stores it and reports
        /// "B2"→"C1", and setting "B2" again returns early.
        /// </summary>
        public string SmartBracketLocation
        {
            get { return smartBracketLocation; }
            set
            {
                if (string.Equals(smartBracketLocation, value, StringComparison.Ordinal))
                    return;
                var oldValue = SmartBracketLocation;
                // Guards the write and the notification together, so a rejected value leaves both
                // the field and listeners untouched.
                if (!value.IsNullOrEmpty() && value != smartBracketLocation)
                {
                    smartBracketLocation = value;
                    OnPropertyChanged("SmartBracketLocation", oldValue, SmartBracketLocation);
                }
            }
        }
        /// <summary>
        /// A plain flag; nothing in this class acts on it or advances any address when it is set.
        /// </summary>
        public bool SmartBracketProgramNext
        {
            get { return _smartBracketProgramNext; }
            set
            {
                if (_smartBracketProgramNext == value)
                    return;
                var oldValue = SmartBracketProgramNext;
                _smartBracketProgramNext = value;
                OnPropertyChanged("SmartBracketProgramNext", oldValue, SmartBracketProgramNext);
            }
        }
        /// <summary>
        /// Unlike SmartBracketSetModbusAddress, this has no clamp, so any int, including 0 or
        /// values above 31, is stored and reported.
        /// </summary>
        public int SmartBracketCurrentModbusAddress
        {
            get { return _smartBracketCurrentModbusAddress; }
            set
            {
                if (_smartBracketCurrentModbusAddress == value)
                    return;
                var oldValue = SmartBracketCurrentModbusAddress;
                _smartBracketCurrentModbusAddress = value;
                OnPropertyChanged("SmartBracketCurrentModbusAddress", oldValue, SmartBracketCurrentModbusAddress);
            }
        }

        /// <summary>
        /// An object separate from SmartBrackSetNetworkSettings; nothing here copies values between
        /// the current and set settings.
        /// </summary>
        public NetworkSettingsViewModel SmartBracketCurrentNetworkSettings
        {
            get { return _smartBracketCurrentNetworkSettings; }
            set
            {
                if (Equals(_smartBracketCurrentNetworkSettings, value))
                    return;
                var oldValue = SmartBracketCurrentNetworkSettings;
                _smartBracketCurrentNetworkSettings = value;
                OnPropertyChanged("SmartBracketCurrentNetworkSettings", oldValue, SmartBracketCurrentNetworkSettings);
            }
        }

        /// <summary>
        /// [JsonIgnore] keeps Json.NET from writing or reading this property, so its value doesn't
        /// travel in a JSON round trip. The AuditLogging flags set here mark the property and its
        /// children for exclusion from change logging by whatever reads that attribute.
        /// </summary>
        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        [JsonIgnore]
        public NetworkSettingsViewModel DHCPNetworkSettings
        {
            get { return _dhcpNetworkSettings; }
            set
            {
                if (Equals(_dhcpNetworkSettings, value))
                    return;
                var oldValue = DHCPNetworkSettings;
                _dhcpNetworkSettings = value;
                OnPropertyChanged("DHCPNetworkSettings", oldValue, DHCPNetworkSettings);
            }
        }

        /// <summary>
        /// Out-of-range input is clamped by assigning the bound back through this same setter, so
        /// the notification comes from that inner call. Example: with 5 stored, setting 40 makes
        /// the inner call store 31 and report 5→31. With 31 stored, setting 40 makes the inner call
        /// hit the equality check, so nothing is reported. Setting 0 stores 1.
        /// </summary>
        public int SmartBracketSetModbusAddress
        {
            get { return smartBracketSetModbusAddress; }
            set
            {
                if (smartBracketSetModbusAddress == value)
                    return;
                // Used only in the in-range branch; the clamping branches leave reporting to the
                // recursive call, which captures its own old value.
                var oldValue = SmartBracketSetModbusAddress;
                if (value > MaxModbusLocationAddress)
                    SmartBracketSetModbusAddress = MaxModbusLocationAddress;
                else if (value < MinModbusLocationAddress)
                    SmartBracketSetModbusAddress = MinModbusLocationAddress;
                else
                {
                    smartBracketSetModbusAddress = value;
                    OnPropertyChanged("SmartBracketSetModbusAddress", oldValue, SmartBracketSetModbusAddress);
                }
            }
        }

        /// <summary>
        /// Set-side counterpart to SmartBracketCurrentNetworkSettings, stored and reported
        /// independently of it and of StaticNetworkSettings.
        /// </summary>
        public NetworkSettingsViewModel SmartBrackSetNetworkSettings
        {
            get { return _smartBrackSetNetworkSettings; }
            set
            {
                if (Equals(_smartBrackSetNetworkSettings, value))
                    return;
                var oldValue = SmartBrackSetNetworkSettings;
                _smartBrackSetNetworkSettings = value;
                OnPropertyChanged("SmartBrackSetNetworkSettings", oldValue, SmartBrackSetNetworkSettings);
            }
        }

        /// <summary>
        /// These serial and DIP switch settings are replaced whole; edits made inside an existing
        /// instance don't pass through these setters and raise nothing here.
        /// </summary>
        public ProtocolSerialSettings ProtocolSerialSettings
        {
            get { return _protocolSerialSettings; }
            set
            {
                if (Equals(_protocolSerialSettings, value))
                    return;
                var oldValue = ProtocolSerialSettings;
                _protocolSerialSettings = value;
                OnPropertyChanged("ProtocolSerialSettings", oldValue, ProtocolSerialSettings);
            }
        }

        public CommunicationSerialSettings CommunicationSerialSettings
        {
            get { return _communicationSerialSettings; }
            set
            {
                if (Equals(_communicationSerialSettings, value))
                    return;
                var oldValue = CommunicationSerialSettings;
                _communicationSerialSettings = value;
                OnPropertyChanged("CommunicationSerialSettings", oldValue, CommunicationSerialSettings);
            }
        }

        public DipSwitchSettings DipSwitchSettings
        {
            get { return _dipSwitchSettings; }
            set
            {
                if (Equals(_dipSwitchSettings, value))
                    return;
                var oldValue = DipSwitchSettings;
                _dipSwitchSettings = value;
                OnPropertyChanged("DipSwitchSettings", oldValue, DipSwitchSettings);
            }
        }
        /// <summary>
        /// PrModeEnabled and MrModeEnabled are independent booleans; the class doesn't stop both
        /// from being true at once.
        /// </summary>
        public bool PrModeEnabled
        {
            get { return _prModeEnabled; }
            set
            {
                if (_prModeEnabled == value)
                    return;
                var oldValue = PrModeEnabled;
                _prModeEnabled = value;
                OnPropertyChanged("PrModeEnabled", oldValue, PrModeEnabled);
            }
        }
        public bool MrModeEnabled
        {
            get { return _mrModeEnabled; }
            set
            {
                if (_mrModeEnabled == value)
                    return;
                var oldValue = MrModeEnabled;
                _mrModeEnabled = value;
                OnPropertyChanged("MrModeEnabled", oldValue, MrModeEnabled);
            }
        }
        /// <summary>
        /// No bounds check on sample time or buffer size, so zero or negative values are stored as
        /// given.
        /// </summary>
        public int ProtocolMaxSampleTime
        {
            get { return _protocolMaxSampleTime; }
            set
            {
                if (_protocolMaxSampleTime == value)
                    return;
                var oldValue = ProtocolMaxSampleTime;
                _protocolMaxSampleTime = value;
                OnPropertyChanged("ProtocolMaxSampleTime", oldValue, ProtocolMaxSampleTime);
            }
        }
        public int ProtocolBufferSize
        {
            get { return _protocolBufferSize; }
            set
            {
                if (_protocolBufferSize == value)
                    return;
                var oldValue = ProtocolBufferSize;
                _protocolBufferSize = value;
                OnPropertyChanged("ProtocolBufferSize", oldValue, ProtocolBufferSize);
            }
        }
        /// <summary>
        /// Independent of DHCPEnabled; changing it neither alters the DHCP flag nor calls
        /// ReloadNetworkSettings.
        /// </summary>
        public bool EthernetEnabled
        {
            get { return _ethernetEnabled; }
            set
            {
                if (_ethernetEnabled == value)
                    return;
                var oldValue = EthernetEnabled;
                _ethernetEnabled = value;
                OnPropertyChanged("EthernetEnabled", oldValue, EthernetEnabled);
            }
        }

        /// <summary>
        /// Replaced as a whole object; no address validation happens here.
        /// </summary>
        public IPAddressViewModel MultiCastAddress
        {
            get { return _multiCastAddress; }
            set
            {
                if (Equals(_multiCastAddress, value))
                    return;
                var oldValue = MultiCastAddress;
                _multiCastAddress = value;
                OnPropertyChanged("MultiCastAddress", oldValue, MultiCastAddress);
            }
        }

        /// <summary>
        /// Compared with == rather than the object.Equals used by the other object-typed setters,
        /// so the result depends on how InstrumentVersion defines ==.
        /// </summary>
        public InstrumentVersion InstrumentVersion
        {
            get { return _instrumentVersion; }
            set
            {
                if (_instrumentVersion == value)
                    return;
                var oldValue = InstrumentVersion;
                _instrumentVersion = value;
                OnPropertyChanged("InstrumentVersion", oldValue, InstrumentVersion);
            }
        }

        /// <summary>
        /// Replacing the settings object is reported only when object.Equals says the instances
        /// differ; changes inside the current instance aren't reported here.
        /// </summary>
        public SampleSettingsViewModel SampleSettings
        {
            get { return _sampleSettings; }
            set
            {
                if (Equals(_sampleSettings, value))
                    return;
                var oldValue = SampleSettings;
                _sampleSettings = value;
                OnPropertyChanged("SampleSettings", oldValue, SampleSettings);
            }
        }

        /// <summary>
        /// Status is replaced as a whole object and compared with object.Equals, like the other
        /// object-typed settings.
        /// </summary>
        public DeviceHealthStatus DeviceStatus
        {
            get { return _deviceStatus; }
            set
            {
                if (Equals(_deviceStatus, value))
                    return;
                var oldValue = DeviceStatus;
                _deviceStatus = value;
                OnPropertyChanged("DeviceStatus", oldValue, DeviceStatus);
            }
        }

        public DeviceOptionSettings DeviceOption
        {
            get { return _deviceOption; }
            set
            {
                if (Equals(_deviceOption, value))
                    return;
                var oldValue = DeviceOption;
                _deviceOption = value;
                OnPropertyChanged("DeviceOption", oldValue, DeviceOption);
            }
        }

        /// <summary>
        /// Same pattern as the other object-typed settings: a whole new instance must be assigned
        /// for a change to be reported here.
        /// </summary>
        public VacuumSettings VacuumSettings
        {
            get { return _vacuumSettings; }
            set
            {
                if (Equals(_vacuumSettings, value))
                    return;
                var oldValue = VacuumSettings;
                _vacuumSettings = value;
                OnPropertyChanged("VacuumSettings", oldValue, VacuumSettings);
            }
        }

        /// <summary>
        /// A null collection is accepted and reported like any other value, so readers of Channels
        /// or Sequences must allow for null.
        /// </summary>
        public ObservableCollection<DDTPChannelViewModel> Channels
        {
            get { return _channels; }
            set
            {
                if (Equals(_channels, value))
                    return;
                var oldValue = Channels;
                _channels = value;
                OnPropertyChanged("Channels", oldValue, Channels);
            }
        }

        public ObservableCollection<DDTPSequenceViewModel> Sequences
        {
            get { return _sequences; }
            set
            {
                if (Equals(_sequences, value))
                    return;
                var oldValue = Sequences;
                _sequences = value;
                OnPropertyChanged("Sequences", oldValue, Sequences);
            }
        }

        /// <summary>
        /// Stored as given; nothing here rebuilds Sequences when the initialization object changes.
        /// </summary>
        public SequenceInitialization SequenceInitialization
        {
            get { return _sequenceInitialization; }
            set
            {
                if (Equals(_sequenceInitialization, value))
                    return;
                var oldValue = SequenceInitialization;
                _sequenceInitialization = value;
                OnPropertyChanged("SequenceInitialization", oldValue, SequenceInitialization);
            }
        }

        public ManualInterfaceSettings ManualInterfaceSettings
        {
            get { return _manualInterfaceSettings; }
            set
            {
                if (Equals(_manualInterfaceSettings, value))
                    return;
                var oldValue = ManualInterfaceSettings;
                _manualInterfaceSettings = value;
                OnPropertyChanged("ManualInterfaceSettings", oldValue, ManualInterfaceSettings);
            }
        }

        /// <summary>
        /// Replacing the list leaves Display1stChannelSelected and Display2ndChannelSelected as
        /// they were, and neither selection is checked for membership in the list.
        /// </summary>
        public List<ChannelDisplayProperty> DisplayChannelList
        {
            get { return _displayChannelList; }
            set
            {
                if (Equals(_displayChannelList, value))
                    return;
                var oldValue = DisplayChannelList;
                _displayChannelList = value;
                OnPropertyChanged("DisplayChannelList", oldValue, DisplayChannelList);
            }
        }

        /// <summary>
        /// The two display channel selections are independent, so both may hold the same entry.
        /// </summary>
        public ChannelDisplayProperty Display1stChannelSelected
        {
            get { return _display1StChannelSelected; }
            set
            {
                if (Equals(_display1StChannelSelected, value))
                    return;
                var oldValue = Display1stChannelSelected;
                _display1StChannelSelected = value;
                OnPropertyChanged("Display1stChannelSelected", oldValue, Display1stChannelSelected);
            }
        }

        public ChannelDisplayProperty Display2ndChannelSelected
        {
            get { return _display2NdChannelSelected; }
            set
            {
                if (Equals(_display2NdChannelSelected, value))
                    return;
                var oldValue = Display2ndChannelSelected;
                _display2NdChannelSelected = value;
                OnPropertyChanged("Display2ndChannelSelected", oldValue, Display2ndChannelSelected);
            }
        }
        /// <summary>
        /// Screen selections compare with ==, and the two screens are stored without any check
        /// against each other.
        /// </summary>
        public DisplaySelection Display1stScreen
        {
            get { return _display1StScreen; }
            set
            {
                if (_display1StScreen == value)
                    return;
                var oldValue = Display1stScreen;
                _display1StScreen = value;
                OnPropertyChanged("Display1stScreen", oldValue, Display1stScreen);
            }
        }
        public DisplaySelection Display2ndScreen
        {
            get { return _display2NdScreen; }
            set
            {
                if (_display2NdScreen == value)
                    return;
                var oldValue = Display2ndScreen;
                _display2NdScreen = value;
                OnPropertyChanged("Display2ndScreen", oldValue, Display2ndScreen);
            }
        }
        /// <summary>
        /// A plain flag; nothing in this class switches screens or channels when it changes.
        /// </summary>
        public bool DisplayCyclesEnabled
        {
            get { return _displayCyclesEnabled; }
            set
            {
                if (_displayCyclesEnabled == value)
                    return;
                var oldValue = DisplayCyclesEnabled;
                _displayCyclesEnabled = value;
                OnPropertyChanged("DisplayCyclesEnabled", oldValue, DisplayCyclesEnabled);
            }
        }

        /// <summary>
        /// Public so callers can request a refresh without changing DHCPEnabled; the setter of that
        /// flag also calls it after a real change.
        /// </summary>
        public void ReloadNetworkSettings()
        {
            // Both the old and new value are null, so listeners get only the property name and
            // must reread DHCPNetworkSettings; the stored settings object itself isn't touched.
            OnPropertyChanged("DHCPNetworkSettings", null, null);
        }
    }
}
