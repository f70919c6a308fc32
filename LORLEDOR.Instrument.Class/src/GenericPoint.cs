using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEDOR.Instrument.Class
{
    /// <summary>
    /// Generic instrument that represents a class that contains basic instrument functionality.
    /// </summary>
    public class GenericPoint : IInstrumentPoint, IDisposable
    {
        /// <summary>
        /// Used to synchronize writing tasks to devices.
        /// </summary>
        protected readonly object writeLock = new object();

        /// <summary>
        /// An object which is used as the <see cref="timerLock"/> synchronization object.
        /// </summary>
        protected readonly object timerLock = new object();

        /// <summary>
        /// An object which is used as the <see cref="heartbeatTimerLock"/> synchronization object.
        /// </summary>
        protected readonly object heartbeatTimerLock = new object();

        /// <summary>
        /// The timer used for the instrument heartbeat.
        /// </summary>
        protected readonly System.Timers.Timer heartBeatTimer = new System.Timers.Timer();

        /// <summary>
        /// The timer used for the instrument scans.
        /// </summary>
        protected readonly System.Timers.Timer scanTimer = new System.Timers.Timer();

        /// <summary>
        /// The interval that the instrument heartbeat is checked.
        /// </summary>
        protected virtual double heartbeatInterval { get { return 10000; } }

        /// <summary>
        /// The minimum heartbeat interval allowed.
        /// </summary>
        protected virtual double heartbeatMinimum { get { return 5000; } }

        /// <summary>
        /// The maximum heartbeat interval allowed.
        /// </summary>
        protected virtual double heartbeatMaximum { get { return 90000; } }

        /// <summary>
        /// The number of failed communication attempts that will increase the heartbeat interval to the maximum.
        /// </summary>
        protected virtual int commFailureThreshold { get { return 5; } }

        /// <summary>
        /// The last instrument clock update time.
        /// </summary>
        protected TimeSpan instrumentClockUpdateTime;

        /// <summary>
        /// Maximum instrument clock update time (23:59:59).
        /// </summary>
        protected TimeSpan instrumentClockUpdateTimeMax = new TimeSpan(23, 59, 59);

        /// <summary>
        /// Minimum instrument clock update time (00:00:00).
        /// </summary>
        protected TimeSpan instrumentClockUpdateTimeMin = new TimeSpan(0, 0, 0);

        /// <summary>
        /// The delay between repeated driver operation attempts.
        /// </summary>
        protected virtual int repeatDelay { get { return 100; } }

        /// <summary>
        /// The number of consecutive communication failures.
        /// </summary>
        protected int commFailureCount;

        /// <summary>
        /// The number of times the driver should perform an operation.
        /// </summary>
        protected virtual int repeatIterations { get { return 3; } }

        /// <summary>
        /// Provides data and insert/update/delete functions for the business rule layer.
        /// </summary>
        protected LORLEDOR.Cache.Instrument.Setting.ISettingCacheFactory settingFactory;

        /// <summary>
        /// Provides data and insert/update/delete functions for the business rule layer.
        /// </summary>
        protected LORLEDOR.Cache.Instrument.Data.IDataCacheFactory dataFactory;

        /// <summary>
        /// The list of supported product models.
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>> {
            new KeyValuePair<string, string>("All", "All")
        };

        /// <summary>
        /// Logging provider for this instrument.
        /// </summary>
        protected ILogger logger;

        /// <summary>
        /// List of settings where their value is accessible by string name.
        /// </summary>
        protected IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> SettingList;

        /// <summary>
        /// The sampling setting name list.
        /// </summary>
        protected string[] sampleSettings = new[] { "Hold Time", "Sample Time", "Initial Delay" };

        /// <summary>
        /// The location specific setting name list.
        /// </summary>
        protected string[] locationSettings = new[] { "Location Name" };

        /// <summary>
        /// Structure data for this instrument.
        /// </summary>
        protected virtual InstrumentStructure structure
        {
            get
            {
                return Structure as InstrumentStructure;
            }
            set
            {
                Structure = value;
            }
        }

        /// <summary>
        /// Device settings for this instrument.
        /// </summary>
        protected virtual DeviceSettings settings
        {
            get
            {
                return structure.Settings as DeviceSettings;
            }
            set
            {
                structure.Settings = value;
            }
        }

        /// <summary>
        /// Device status for this instrument.
        /// </summary>
        protected virtual DeviceStatus status
        {
            get
            {
                return structure.Status as DeviceStatus;
            }
            set
            {
                structure.Status = value;
            }
        }

        /// <summary>
        /// Checks to see if the device scan timer is started.
        /// </summary>
        protected virtual bool isStarted
        {
            get
            {
                // Synchronizes with the timer.
                lock (timerLock)
                {
                    return scanTimer.Enabled;
                }
            }
        }

        /// <summary>
        /// Gets the compatibility for this instrument object.
        /// </summary>
        protected virtual LORLEDOR.Core.CompatibilityMatch CompatibilityLevel
        {
            get
            {
                // Computed once on first use from the configuration provider, so it needs Load to
                // have set the provider.
                if (!compatibilityLevel.HasValue)
                {
                    compatibilityLevel = Utility.GetRuntimeCompatibilityLevel(ConfigurationProvider);
                }

                return compatibilityLevel.Value;
            }
        }

        /// <summary>
        /// Stores the result of <see cref="Utility.GetRuntimeCompatibilityLevel(IConfigurationProvider)"/>
        /// </summary>
        private CompatibilityMatch? compatibilityLevel;

        /// <inheritdoc />
        public event NewMessage OnNewMessage;

        /// <inheritdoc />
        public event NewSample OnNewSample;

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericPoint"/> class.
        /// </summary>
        public GenericPoint()
        {
            // Defaults to instrument structure model.
            Structure = new LORLEDOR.DataStructures.InstrumentStructure();
        }

        /// <inheritdoc />
        public virtual LORLEDOR.Core.IConfigurationProvider ConfigurationProvider { get; protected set; }

        /// <inheritdoc />
        public virtual LORLEDOR.Instrument.Driver.IDriver Driver { get; set; }

        /// <inheritdoc />
        public virtual Guid Id { get; protected set; }

        /// <inheritdoc />
        public virtual LORLEDOR.Cache.Instrument.Setting.IInstrument CachedInstrument { get; protected set; }

        /// <inheritdoc />
        public virtual TimeSpan ClockUpdateTime
        {
            get
            {
                // A zero value counts as unset and becomes 23:59:59. This means midnight can never
                // be stored.
                if (instrumentClockUpdateTime.Equals(default(TimeSpan)))
                {
                    instrumentClockUpdateTime = new TimeSpan(instrumentClockUpdateTimeMax.Hours, instrumentClockUpdateTimeMax.Minutes, instrumentClockUpdateTimeMax.Seconds);
                }

                return instrumentClockUpdateTime;
            }

            set
            {
                // Values outside the range from 00:00:00 to 23:59:59 fall back to 23:59:59 instead
                // of throwing.
                if (value > instrumentClockUpdateTimeMax || value < instrumentClockUpdateTimeMin)
                {
                    // Instrument clock update time is invalid, set to default (23:59:59).
                    instrumentClockUpdateTime = new TimeSpan(23, 59, 59);
                }
                else
                {
                    instrumentClockUpdateTime = value;
                }
            }
        }

        /// <inheritdoc />
        public virtual LORLEDOR.Cache.Instrument.Setting.IConnection Connection { get; set; }

        /// <inheritdoc />
        public virtual System.DateTimeOffset? CurrentRecordTimestamp { get; set; }

        /// <inheritdoc />
        public virtual IInstrumentStructure Structure { get; set; }

        /// <inheritdoc />
        public virtual IList<KeyValuePair<string, string>> SupportedProductModels
        {
            get
            {
                return supportedProductModels;
            }
        }

        /// <inheritdoc />
        public virtual LORLEDOR.Core.CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            return CompatibilityMatch.Full;
        }

        /// <inheritdoc />
        public virtual bool Initialize()
        {
            try
            {
                // Update instrument record timestamp.
                CurrentRecordTimestamp = GetLatestCachedRecordTimestamp();
            }
            catch (System.Exception)
            {
                throw; // bubbles exception to calling method.
            }
            finally
            {
                // The heartbeat is started even when reading the timestamp throws, and the
                // exception is still passed to the caller.
                heartBeatTimer.Start();
            }

            // Failed to initialize device.
            status.Initialized = false;
            return status.Initialized;
        }

        /// <inheritdoc />
        public virtual void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            ConfigurationProvider = configProvider;
            // The setting list must exist before the cache load below, because the load writes
            // through its accessors.
            SettingList = GetSettingList();
            // The id must be set before the cache load, because the load looks up the record by
            // this id.
            Id = structure.Id = instrumentId;
            this.settingFactory = settingFactory;
            this.dataFactory = dataFactory;
            this.logger = logger;
            // Settings are loaded before the heartbeat interval is computed, so a cached sample
            // time affects the first interval.
            LoadSettingsFromCache();

            // The handler is added on every Load call, so loading the same object twice makes each
            // tick run the handler twice.
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Interval = GetHeartbeatInterval();
            // Load leaves the heartbeat stopped. Initialize starts it.
            heartBeatTimer.Stop();
        }

        /// <inheritdoc />
        public virtual void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            ConfigurationProvider = configProvider;
            SettingList = GetSettingList();
            structure.ConnectionId = connectionId;
            Id = structure.Id = instrumentId;
            this.settingFactory = settingFactory;
            this.dataFactory = dataFactory;
            this.logger = logger;

            LoadSettingsFromCache();

            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Interval = GetHeartbeatInterval();
            heartBeatTimer.Stop();
        }

        /// <inheritdoc />
        public virtual IEnumerable<KeyValuePair<string, bool>> ChangeSettings(IEnumerable<KeyValuePair<string, string>> settings)
        {
            // Each result pairs a setting key with whether that setting was accepted, in the order
            // it was applied.
            List<KeyValuePair<string, bool>> results = new List<KeyValuePair<string, bool>>();
            List<KeyValuePair<string, string>> sampleSettings = new List<KeyValuePair<string, string>>();

            // Captured before any change, because Stop below changes the started state.
            bool wasStarted = isStarted;

            // Explicitly set portable mode first.
            var portableModeSetting = settings.FirstOrDefault(s => s.Key.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase));
            // The default pair has a null key, so an input without a portable-mode entry skips
            // this block.
            if (!portableModeSetting.Equals(default(KeyValuePair<string, string>)))
            {
                // The true/false bool value for if the setting changed.
                var portableModeResult = this.ChangeSetting(portableModeSetting);
                results.Add(new KeyValuePair<string, bool>(portableModeSetting.Key, portableModeResult));
                System.Threading.Thread.Sleep(500); // Let portable mode settle.
            }

            foreach (var setting in settings)
            {
                // Only the entry whose key matches the portable-mode key exactly is skipped. Its
                // case may differ from other entries, because the lookup above ignores case.
                if (!setting.Key.Equals(portableModeSetting.Key))
                {
                    // Saves sampling setting to finish last.
                    if (this.sampleSettings.Contains(setting.Key))
                    {
                        sampleSettings.Add(setting);
                    }
                    else
                    {
                        // The true/false bool value for if the setting changed.
                        var changed = this.ChangeSetting(setting);
                        results.Add(new KeyValuePair<string, bool>(setting.Key, changed));
                    }
                }
            }

            // The true/false bool value for if portable mode is enabled.
            bool portableModeEnabled = false;
            // The flag comes from the stored extended settings, not from the input. If the entry
            // is missing or cannot be parsed, it stays false.
            bool.TryParse(this.settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase))?.Data?.ToString(), out portableModeEnabled);

            // Attempt sampling settings change at end.
            if (sampleSettings.Count > 0 && !portableModeEnabled)
            {
                // Scanning is stopped before the timing values change. Whether it was running was
                // captured at the start, before any change, so it can be restored later.
                this.Stop();

                foreach (var setting in sampleSettings)
                {
                    // The true/false bool value for if the setting changed.
                    var changed = this.ChangeSetting(setting);
                    results.Add(new KeyValuePair<string, bool>(setting.Key, changed));
                }
            }

            // The true/false bool value for if saving the global instrument settings was successful.
            results.Add(new KeyValuePair<string, bool>("SaveSettings", this.SaveSettings()));

            // If restart is needed be for set/locks are completed, we do it here.
            if (sampleSettings.Count > 0 & wasStarted)
            {
                if (this.GetType().Name == "GalriNorPoint")
                {
                    System.Threading.Thread.Sleep(2000); // Give our Apex point an Extra 2 seconds to settle after locks.
                }
                this.Start();
            }

            return results;
        }

        /// <inheritdoc />
        public virtual bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings)
        {
            // Without a driver, no command runs, not even an alarm-tower command.
            if (Driver == null)
            {
                return false;
            }

            bool result = false;

            // Commands run under the same lock as saving settings, so device writes and cache
            // saves do not interleave.
            lock (writeLock)
            {
                // Command for Alarm Towers.
                IAlarmTower tower = this as IAlarmTower;
                if (tower != null && command.ToUpper().Equals("UPDATE ALARM TOWER"))
                {
                    var succeeded = false;

                    bool isState;
                    // This list names the states other than the one being enabled. The chosen
                    // state is removed from it, and the rest are reset before that state is
                    // toggled.
                    List<string> notClear = new List<string>() { "Alarm", "Warning", "Fault", "Clear" };

                    foreach (var setting in settings)
                    {
                        // A value that cannot be parsed reads as false, which turns the named
                        // state off.
                        bool.TryParse(setting.Value, out isState);
                        switch (setting.Key.ToUpper())
                        {
                            case "ENABLE ALARM":
                                notClear.Remove("Alarm");
                                tower.ResetStates(notClear);
                                succeeded = tower.ToggleState("Alarm", isState);
                                break;

                            case "ENABLE WARNING":
                                notClear.Remove("Warning");
                                tower.ResetStates(notClear);
                                succeeded = tower.ToggleState("Warning", isState);
                                break;

                            case "ENABLE FAULT":
                                notClear.Remove("Fault");
                                tower.ResetStates(notClear);
                                succeeded = tower.ToggleState("Fault", isState);
                                break;

                            case "ENABLE CLEAR":
                                // A false Clear value turns nothing off. The other states stay as
                                // they are.
                                if (isState) // We don't implicit disable alarm states, we just dont re-enable.
                                {
                                    notClear.Remove("Clear");
                                    tower.ResetStates(notClear);
                                    succeeded = tower.ToggleState("Clear", isState);
                                }
                                break;
                        }
                    }

                    // Only the result of the last recognized key counts, and unknown keys leave it
                    // unchanged.
                    if (succeeded)
                    {
                        SendMessage(LORLEDOR.Core.MessageType.RefreshInstruments, true, Structure, string.Format("Status Change: The device at location \"{0}\" had a status change.", this.settings.Location.ToString()));
                    }

                    // Tower commands return here and never reach the driver.
                    return succeeded; // Override prompting message that the driver doesn't have command, because we're never going to.
                }
                else
                {
                    result = Driver.ProcessCommand(command, settings);
                }
            }

            return result;
        }

        /// <inheritdoc />
        public virtual bool SaveSettings()
        {
            lock (writeLock)
            {
                SaveCacheSettings();

                return true;
            }
        }

        /// <inheritdoc />
        public virtual bool Start()
        {
            return false;
        }

        /// <inheritdoc />
        public virtual bool StartFullCacheDownload()
        {
            return false;
        }

        /// <inheritdoc />
        public virtual bool Stop()
        {
            return false;
        }

        /// <inheritdoc />
        public virtual bool UpdateClock(System.DateTimeOffset? time = null)
        {
            return false;
        }

        /// <summary>
        /// Attempts to change a setting of the device.
        /// </summary>
        /// <param name="setting">The key/value setting to change.</param>
        /// <returns>True if changing the setting succeeded.</returns>
        protected virtual bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            // Only the four keys below are handled. Any other key returns false and leaves the
            // settings unchanged.
            bool change = false;
            switch (setting.Key)
            {
                case "Location Number":
                    int location = 0;
                    // Values that are empty or cannot be parsed are rejected, and the stored
                    // setting keeps its old value.
                    if (!string.IsNullOrEmpty(setting.Value) && int.TryParse(setting.Value, out location))
                    {
                        this.settings.Location = location;
                        change = true;
                    }
                    break;

                case "Hold Time":
                    uint holdTime = 0;
                    // Because the type is unsigned, negative values fail to parse and are
                    // rejected.
                    if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out holdTime))
                    {
                        this.settings.HoldTime = holdTime;
                        change = true;
                    }
                    break;

                case "Sample Time":
                    uint sampleTime = 0;
                    if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out sampleTime))
                    {
                        // A sample time of zero is rejected, which keeps the heartbeat division
                        // and sampling meaningful.
                        if (sampleTime > 0)
                        {
                            // Valid values not zero.
                            this.settings.SampleTime = sampleTime;
                            change = true;
                        }
                    }
                    break;

                case "Initial Delay":
                    uint initialDelay = 0;
                    if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out initialDelay))
                    {
                        this.settings.InitialDelay = initialDelay;
                        change = true;
                    }
                    break;
            }

            return change;
        }

        /// <summary>
        /// Converts a string setting value into an object type based off default settings list.
        /// </summary>
        /// <param name="type">The target type of the object.</param>
        /// <param name="value">The value to represent in object form.</param>
        /// <returns>The parameter value as an object.</returns>
        protected virtual object ConvertSettingToObject(Type type, string value)
        {
            // A nullable target gives null for text it cannot parse, so the setter lambdas leave
            // the current value untouched.
            if (typeof(uint?) == type)
            {
                uint? tempVal;
                tempVal = uint.TryParse(value, out uint outVal) ? outVal : null;
                return tempVal;
            }
            else if (typeof(uint) == type)
            {
                uint outVal;
                uint.TryParse(value, out outVal);
                return outVal;
            }
            else if (typeof(int) == type)
            {
                int outVal;
                return int.TryParse(value, out outVal) ? outVal : 0;
            }
            else if (typeof(System.DateTimeOffset?) == type)
            {
                System.DateTimeOffset? tempVal;
                tempVal = System.DateTimeOffset.TryParse(value, out System.DateTimeOffset outVal) ? outVal : null;
                return tempVal;
            }
            else if (typeof(bool) == type)
            {
                // A bool gives false for text it cannot parse.
                bool outVal;
                return bool.TryParse(value, out outVal) ? outVal : false;
            }
            else if (typeof(string) == type)
            {
                return value;
            }

            // Unknown types, including the Nullable placeholder, give null, and the setters skip
            // null values.
            return null;
        }

        /// <summary>
        /// Gets the list of settings along with pseudo-properties for easy object setting access.
        /// </summary>
        /// <returns>List of setting key value pair for accessing instrument settings.</returns>
        protected virtual IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
        {
            // Each entry maps a name to a target type and an accessor. Passing null reads the
            // current value, and passing a value stores it and then returns it. Entries typed as
            // Nullable only return null.
            return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>
            {
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Calibration Due Date", new KeyValuePair<Type, Func<object, object>>(typeof(System.DateTimeOffset?), s => { if (s != null) { this.settings.CalibrationDueDate = s as System.DateTimeOffset?; } return this.settings.CalibrationDueDate; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Device Status", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Firmware Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.FirmwareVersion = s as string; } return this.settings.FirmwareVersion; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Flow Rate", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Flow Unit", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Hold Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s => { if (s != null) { this.settings.HoldTime = s as uint?; } return this.settings.HoldTime; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Initial Delay", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s => { if (s != null) { this.settings.InitialDelay = s as uint?; } return this.settings.InitialDelay; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Location Number", new KeyValuePair<Type, Func<object, object>>(typeof(int), s => { if (s != null) { this.settings.Location = (int)s; } return this.settings.Location; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Model Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.ModelName = s as string; } return this.settings.ModelName; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Product Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.ProductName = s as string; } return this.settings.ProductName; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Register Map Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.ModbusRegisterMap = s as string; } return this.settings.ModbusRegisterMap; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Record Count", new KeyValuePair<Type, Func<object, object>>(typeof(int), s => { if (s != null) { this.settings.RecordCount = (int)s; } return this.settings.RecordCount; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Sample Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s => { if (s != null) { this.settings.SampleTime = s as uint?; } return this.settings.SampleTime; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Serial Number", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.SerialNumber = s as string; } return this.settings.SerialNumber; })),
            };
        }

        /// <summary>
        /// Builds the list used for reading from and writing to the cache. Flow Rate is left out,
        /// Flow Unit is stored under the name Flow using the flow-rate value, and Slave Address is
        /// added at the end.
        /// </summary>
        protected virtual IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
        {
            List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> results = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();
            // This needs SettingList, which Load fills before it loads from the cache.
            foreach (var setting in this.SettingList)
            {
                switch (setting.Key)
                {
                    case "Flow Rate":
                        break;
                    case "Flow Unit":
                        results.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Flow", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.FlowRate = s as string; } return this.settings.FlowRate; })));
                        break;
                    default:
                        results.Add(setting);
                        break;
                }
            }

            results.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Slave Address", new KeyValuePair<Type, Func<object, object>>(typeof(string), s => { if (s != null) { this.settings.SlaveAddress = s as string; } return this.settings.SlaveAddress; })));

            return results;
        }

        /// <summary>
        /// Gets the <see cref="heartBeatTimer"/> interval.
        /// </summary>
        /// <returns>Returns the devices intended heartbeat interval.</returns>
        protected virtual double GetHeartbeatInterval()
        {
            // Starts from the fixed default (10000 ms), which is returned unchanged when there is
            // no sample time or when reading the settings throws.
            var heartbeatInterval = this.heartbeatInterval;

            try
            {
                // Lower heartbeat if a device doesn't communicate.
                if (this.commFailureCount >= this.commFailureThreshold)
                {
                    heartbeatInterval = this.heartbeatMaximum;
                }
                else if (this.structure.Settings.SampleTime.HasValue)
                {
                    // Sample time is taken as seconds and a quarter of it becomes milliseconds, so
                    // the device is checked about four times per sample. For example, 60 s gives
                    // 15000 ms, 8 s gives 2000 ms and is raised to the 5000 ms minimum, and 600 s
                    // gives 150000 ms and is cut to the 90000 ms maximum.
                    heartbeatInterval = (this.structure.Settings.SampleTime.Value / 4d) * 1000;

                    // Honor minimum heartbeat interval.
                    if (heartbeatInterval < this.heartbeatMinimum)
                        heartbeatInterval = this.heartbeatMinimum;

                    // Honor maximum heartbeat interval.
                    if (heartbeatInterval > this.heartbeatMaximum)
                        heartbeatInterval = this.heartbeatMaximum;
                }
            }
            catch (System.Exception exception)
            {
                // Any failure only lowers the log level to detailed info, and the interval already
                // chosen is still returned, so the heartbeat timer always gets a value.
                this.logger.Log(string.Format("Info: Instrument Heartbeat Interval Exception: An error occurred while trying to determine the heartbeat interval for the instrument at location {1}.\r\n{0}", exception, this.settings.Location.ToString()), LogType.DETAILEDINFO);
            }

            return heartbeatInterval;
        }

        /// <summary>
        /// Gets the most recent, instrument specific, timestamp from local data cache.
        /// </summary>
        /// <returns>Most recent, instrument specific, timestamp from local data cache.</returns>
        protected virtual DateTimeOffset? GetLatestCachedRecordTimestamp()
        {
            using (IDataCache dataCache = dataFactory.CreateDataCache())
            {
                // Only records for this location are considered, so the location must be loaded
                // first.
                return dataCache.SelectLatestRecordTimestamp(settings.Location);
            }
        }

        /// <summary>
        /// This method is called by the <see cref="heartBeatTimer"/> to check the status
        /// of the instrument.
        /// </summary>
        /// <param name="sender">The object that sent the notification.</param>
        /// <param name="args">Arguments that contain event information.</param>
        protected virtual void Heartbeat(object sender, System.Timers.ElapsedEventArgs args)
        {
            lock (heartbeatTimerLock) // Synchronizes with the timer.
            {
                // The timer is stopped first so a slow pass cannot overlap the next tick. It is
                // restarted in the finally block whatever happens here.
                heartBeatTimer.Stop();
            }

            try
            {
                // In this base class every tick marks the device as not communicating, counts a
                // failure, clears the driver and reports an error. Types that talk to a real
                // device replace this method.
                status.Communicating = false;
                commFailureCount++;

                this.Driver = null;
                SendMessage(LORLEDOR.Core.MessageType.InstrumentError, success: true, data: Structure, message: string.Format("Error: Instrument Exception: Cannot communicate with the device at location \"{0}\", if the device is operating correctly there may be not compatible driver.", Structure.Settings.Location.ToString()));
            }
            catch (System.Exception exception)
            {
                logger.Log(string.Format("Error: Instrument Heartbeat Exception: An error occurred while trying to talk to the instrument at location {1}.\r\n{0}", exception, this.settings.Location.ToString()), LogType.ERROR);

                status.Communicating = false;
                commFailureCount++;

                // Fire and forget notification about status changes.
                SendMessage(LORLEDOR.Core.MessageType.RefreshInstruments, success: true, data: Structure, message: string.Format("Error: Status Change: The device at location \"{0}\" had a status change.", this.settings.Location.ToString()));
            }
            finally
            {
                // This uses the same lock as the stop above and in Dispose, so a restart cannot
                // interleave with them.
                lock (heartbeatTimerLock) // Synchronizes with the timer.
                {
                    // Update timer interval in case communication failure status has changed.
                    var newInterval = this.GetHeartbeatInterval();
                    if (this.heartBeatTimer.Interval != newInterval)
                    {
                        // Stop the timer before changing the interval.
                        this.heartBeatTimer.Stop();
                        this.heartBeatTimer.Interval = newInterval;
                    }

                    // Restart the timer.
                    this.heartBeatTimer.Start();
                }
            }
        }

        /// <summary>
        /// Loads all instrument setting from cache.
        /// </summary>
        protected virtual void LoadSettingsFromCache()
        {
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                var instrument = cache.SelectInstruments(id: this.Id).FirstOrDefault();
                // If there is no cached record for this id, nothing is loaded and CachedInstrument
                // keeps its earlier value.
                if (instrument != null)
                {
                    CachedInstrument = instrument;

                    foreach (var setting in GetCacheSettingList())
                    {
                        // Names are matched exactly, including case. Settings with no cached entry
                        // keep their current values.
                        var cachedSetting = instrument.InstrumentSetting.Settings.FirstOrDefault(s => s.Name.Value == setting.Key);
                        if (cachedSetting != null)
                        {
                            object convertedValue = ConvertSettingToObject(setting.Value.Key, cachedSetting.Value.Value);
                            // Calls the accessor with the converted value. A null result leaves
                            // the setting unchanged.
                            setting.Value.Value(convertedValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves all new settings since instrument creation to cache.
        /// </summary>
        protected virtual void SaveCacheSettings()
        {
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                // Instrument
                var instrument = cache.SelectInstruments(id: this.Id).FirstOrDefault();

                // Collection of cached instrument settings
                List<KeyValuePair<string, string>> cachedSettings = instrument?.InstrumentSetting.Settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToList();

                // List of all instrument settings from this object.
                var currentSettings = GetCacheSettingList();

                // Connection
                var connection = this.Connection != null ? cache.SelectConnections(id: this.Connection.Id).FirstOrDefault() : instrument?.Connection;
                this.Connection = connection;

                IList<KeyValuePair<string, string>> newSettingList = null;
                try
                {
                    // Adds settings from this instrument object.
                    newSettingList = currentSettings.Select(s => new KeyValuePair<string, string>(s.Key, s.Value.Value(null) == null ? string.Empty : s.Value.Value(null).ToString())).ToList();
                }
                catch (System.Exception exception)
                {
                    logger.Log(string.Format("Error: There was a problem saving instrument settings for the device at location \"{0}\".\r\n{1}", this.settings.Location, exception), LogType.FATAL);
                }

                // Adds all setting that had not been explined with syncronization to settings cache.
                foreach (var setting in newSettingList)
                {
                    // Every current setting is written, not only the ones that changed.
                    cache.UpdateInstrumentSetting(this.Id, setting.Key, setting.Value);
                }

                // Commit all new settings.
                cache.Commit();
            }
        }

        /// <summary>
        /// Helper method to send a new message.
        /// </summary>
        /// <param name="type">The message type.</param>
        /// <param name="success">If this operation was successful.</param>
        /// <param name="data">Data associated with type/success.</param>
        /// <param name="message">Custom message created by side.</param>
        protected virtual void SendMessage(LORLEDOR.Core.MessageType type, bool success, object data, string message)
        {
            if (OnNewMessage != null)
            {
                // Listeners run on a separate task, so the caller does not wait for them and their
                // exceptions do not reach it.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    OnNewMessage(new ServiceMessage()
                    {
                        Type = type.ToString(),
                        Success = success,
                        Data = data,
                        Message = message
                    });
                });
            }
        }

        /// <summary>
        /// Helper method to send a new sample.
        /// </summary>
        /// <param name="record">The new sample.</param>
        protected virtual void SendSample(IDeviceRecord record)
        {
            if (OnNewSample != null)
            {
                // The sample is passed on as it is, on a separate task, with no waiting.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    OnNewSample(record);
                });
            }
        }

        /// <inheritdoc />
        public virtual void Dispose()
        {
            SettingList = null;

            Structure = null;

            Connection = null;

            Driver = null;

            CachedInstrument = null;

            // The timer is stopped under the heartbeat lock so that a running tick cannot restart
            // it while it is being disposed.
            lock (heartbeatTimerLock)
            {
                heartBeatTimer.Stop();
                heartBeatTimer.Dispose();
            }
        }
    }
}
