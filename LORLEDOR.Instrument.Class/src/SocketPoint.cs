namespace LORLEDOR.Instrument.Class
{
    using LORLEDOR.Cache.Instrument;
    using LORLEDOR.Cache.Instrument.Data;
    using LORLEDOR.Cache.Instrument.Setting;
    using LORLEDOR.Core;
    using LORLEDOR.DataStructures;
    using LORLEDOR.Instrument.Driver;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A cache enabled Instrument that is designed to talk to instruments
    /// found on the Apex Expess and Apex Enterprise products
    /// </summary>
    public class SocketPoint : GenericPoint
    {
        /// <summary>
        /// Instrument Threading Object used for updating instrument settings
        /// </summary>
        protected readonly object instrumentUpdateLock = new object();

        /// <summary>
        /// A default unix timestamp of 1/1/1970 00:00:00
        /// </summary>
        protected readonly DateTime defaultUnixTime = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Instrument clock update timer object
        /// </summary>
        protected readonly System.Timers.Timer clockUpdateTimer = new System.Timers.Timer();

        /// <summary>
        /// cache that holds last time the instrument clock was updated
        /// </summary>
        protected DateTimeOffset? clockLastUpdated = null;

        /// <summary>
        /// cache that holds last time the current instrument clock was loaded
        /// </summary>
        protected DateTimeOffset? clockLastChecked = null;

        /// <summary>
        /// Calculated offset between the instrument clock and system time in UTC
        /// </summary>
        protected double instrumentClockOffset = 0;

        /// <summary>
        /// Maximum allowed offset before the instrument clock is updated in seconds
        /// </summary>
        protected double instrumentClockOffsetMax = 10;

        /// <summary>
        /// Value used in conjunction with ClockOffsetMax to modify the acceptable offset
        /// in the event that quick time updates are necessary
        /// </summary>
        protected int instrumentClockInstantUpdateMultiplier = 6;

        /// <summary>
        /// Last status list received from the instrument
        /// </summary>
        private IList<KeyValuePair<string, bool>> oldStatusList;

        /// <summary>
        /// Last running state received from the instrument
        /// </summary>
        private string oldRunningStatus;

        /// <summary>
        /// Worker Task that processes missed data that needs to be downloaded from insturment
        /// </summary>
        protected Task bufferWorker;

        /// <summary>
        /// Signals when we are requesting data to be downloaded
        /// </summary>
        protected readonly System.Threading.CancellationTokenSource dataBufferCancellationToken = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// Queue of requested data buffer downloads
        /// </summary>
        protected ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>> bufferQueue = new ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>>();

        /// <summary>
        /// Maximum amount of analog channels
        /// </summary>
        protected int analogMax = 2;

        /// <summary>
        /// True to cancel buffer downloads
        /// </summary>
        public bool LocalBufferDownloadCancel = false;

        /// <summary>
        /// Buffer locker
        /// </summary>
        protected readonly object bufferLock = new object();

        /// <summary>
        /// Flag to indicate if we are connected via express
        /// </summary>
        private bool expressConnection = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketPoint"/> class.
        /// </summary>
        public SocketPoint()
        {
            structure.Status = new GalriNorDeviceStatus();
        }

        /// <summary>
        /// Gets the Instrument GalriNorDeviceStatus configuration
        /// </summary>
        public GalriNorDeviceStatus GalriNorDeviceStatus { get { return status as GalriNorDeviceStatus; } }

        /// <summary>
        /// Gets the cached status object for this instrument
        /// </summary>
        protected override DeviceStatus status { get { return structure.Status as DeviceStatus; } set { structure.Status = new GalriNorDeviceStatus(value); } }

        /// <summary>
        /// Provides a list of product model matches keyed by name
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>();
        public override IList<KeyValuePair<string, string>> SupportedProductModels { get { return supportedProductModels; } }

        /// <summary>
        /// Gets the portable mode setting setting
        /// </summary>
        protected virtual bool portableMode
        {
            get
            {
                // The setting is created on first read or write with a default of false, so the
                // rest of the class can treat portable mode as always present.
                DeviceSetting portableModeSetting = settings
                    .ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase));
                if (portableModeSetting == null)
                {
                    portableModeSetting = new DeviceSetting
                    {
                        Name = "Portable Mode",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = false
                    };
                    settings.ExtendedSettings.Add(portableModeSetting);
                }

                // Throws if the stored value is not a bool.
                return (bool)portableModeSetting.Data;
            }
            set
            {
                DeviceSetting portableModeSetting = settings
                    .ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase));
                if (portableModeSetting == null)
                {
                    portableModeSetting = new DeviceSetting
                    {
                        Name = "Portable Mode",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = false
                    };
                    settings.ExtendedSettings.Add(portableModeSetting);
                }

                portableModeSetting.Data = value;
            }
        }

        /// <summary>
        /// Gets the minimum interval scan delay
        /// </summary>
        protected virtual int scanMinimum
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// Dispose of instrument properties
        /// </summary>
        public override void Dispose()
        {
            if (Driver != null)
            {
                Driver.Dispose();
            }
            SettingList = null;
            Structure = null;
            Connection = null;
            Driver = null;
            CachedInstrument = null;
            lock (heartbeatTimerLock)
            {
                heartBeatTimer.Stop();
                heartBeatTimer.Dispose();
            }
        }

        /// <summary>
        /// Is the apex started?
        /// </summary>
        protected override bool isStarted { get { if (status.Running) { return true; } return false; } }

        /// <summary>
        /// Returns the compatibility level between the driver and the device
        /// </summary>
        /// <param name="driver"><see cref="LORLEDOR.Instrument.Driver.IDriver">Driver</see>when given a driver the compatibility will be checked using that driver insted of the default</param>
        /// <returns>A CompatabilityMatch value</returns>
        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            CompatibilityMatch compatibility = CompatibilityMatch.Incompatible;
            try
            {
                IDictionary<string, LORLEDOR.Core.ISetting> result = driver.Read(new List<string>() { "Instrument" });
                // Basic Info
                LORLEDOR.Core.ISetting productSetting = result.FirstOrDefault(st => st.Key == "Product Name").Value;
                LORLEDOR.Core.ISetting modelSetting = result.FirstOrDefault(st => st.Key == "Model Name").Value;
                // sanity check
                if (productSetting == null ||
                    modelSetting == null)
                {
                    return compatibility;
                }
                string model = modelSetting.Data.ToString();
                string product = productSetting.Data.ToString();
                if (model == null || product == null)
                {
                    return compatibility;
                }
            }
            catch (Exception)
            {
            }
            return compatibility;
        }

        /// <summary>
        /// Initialize the isntrument
        /// </summary>
        /// <returns>True if Initialize was successful</returns>
        public override bool Initialize()
        {
            bool initialized = false;
            try
            {
                if (Driver != null)
                {
                    initialized = TalkToInstrument(() =>
                    {
                        // Initialization goes through TalkToInstrument so the communication state
                        // and failure count are tracked from the first exchange.
                        return Driver.Initialize(portableMode);
                    });

                    LoadSettings();
                }
                try
                {
                    this.CurrentRecordTimestamp = GetLatestCachedRecordTimestamp();
                }
                catch (Exception e)
                {
                    logger.Log($"Warning: There was a problem getting the current record for instrument: {settings.SerialNumber} at Location: {settings.Location}.\r\n{e}", LogType.Warn);
                }

                status.Initialized = initialized;
                //Check to see if we need to download buffer data
                foreach (InstrumentSettingKeyValue setting in CachedInstrument.InstrumentSetting.Settings)
                {
                    // Remote Buffer Download marks an express connection; any value other than
                    // "true" or "false" makes bool.Parse throw out of Initialize.
                    if (setting.Name.Value == "Remote Buffer Download" && bool.Parse(setting.Value.Value))
                    {
                        // Cancel it for express because we dont want to write over the database at the same time
                        // any data that is downloaded will be heading off directly to cloud after its entered into
                        // database
                        LocalBufferDownloadCancel = true;
                        expressConnection = true;
                    }
                }

                if (!LocalBufferDownloadCancel)
                {
                    StartDataBufferDownloadWorker();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The heartbeat is started even if initialization throws, so the instrument keeps
                // being polled and can recover later.
                if (!heartBeatTimer.Enabled)
                {
                    heartBeatTimer.Start();
                }
            }
            return initialized;
        }

        /// <summary>
        /// Loads instrument settings
        /// </summary>
        protected virtual void LoadSettings()
        {
            IDictionary<string, LORLEDOR.Core.ISetting> deviceSettings = TalkToInstrument(() => Driver.Read(SettingList.Select(sl => sl.Key)));

            // With no reply at all the cached settings stay as they are.
            if (deviceSettings.Count < 1) { return; }

            // Cache settings:
            // Data From cache that may never change (that SHOULD never change)
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                Instrument instrumentSettings = cache.SelectInstruments(Id).FirstOrDefault();
                if (instrumentSettings != null)
                {
                    CachedInstrument = instrumentSettings;
                    InstrumentSettingKeyValue[] settings = instrumentSettings.InstrumentSetting.Settings.ToArray();
                    // Special Ids Needed for the instrument driver
                    InstrumentSettingKeyValue kvSlaveAddress = settings.FirstOrDefault(s => s.Name.Value == "Slave Address");
                    if (kvSlaveAddress != null) { this.settings.SlaveAddress = kvSlaveAddress.Value.Value; }

                    InstrumentSettingKeyValue kvLocationNumber = settings.FirstOrDefault(s => s.Name.Value == "Location Number");
                    int locationNumber;
                    // Cached values win unless in portable mode; there, or when the cache value is
                    // missing or unparsable, the device value or 0 is used.
                    if (!portableMode && kvLocationNumber != null && int.TryParse(kvLocationNumber.Value.Value, out locationNumber))
                    {
                        this.settings.Location = locationNumber;
                    }
                    else
                    {
                        this.settings.Location = deviceSettings.ContainsKey("Location Number") ? Convert.ToInt32(deviceSettings["Location Number"].Data) : 0;
                    }

                    InstrumentSettingKeyValue kvSampleCycles = settings.FirstOrDefault(s => s.Name.Value == "Sample Cycle");
                    uint sampleCycles;
                    if (!portableMode && kvSampleCycles != null && uint.TryParse(kvSampleCycles.Value.Value, out sampleCycles))
                    {
                        this.settings.SampleCycles = sampleCycles;
                    }
                    else
                    {
                        this.settings.SampleCycles = deviceSettings.ContainsKey("Sample Cycle") ? Convert.ToUInt32(deviceSettings["Sample Cycle"].Data) : 0;
                    }

                    InstrumentSettingKeyValue kvHold = settings.FirstOrDefault(s => s.Name.Value == "Hold Time");
                    uint hold;
                    if (!this.portableMode && kvHold != null && uint.TryParse(kvHold.Value.Value, out hold))
                    {
                        this.settings.HoldTime = hold;
                    }
                    else
                    {
                        this.settings.HoldTime = deviceSettings.ContainsKey("Hold Time") ? Convert.ToUInt32(deviceSettings["Hold Time"].Data) : 0;
                    }
                    InstrumentSettingKeyValue kvSample = settings.FirstOrDefault(s => s.Name.Value == "Sample Time");
                    uint sample;
                    if (!this.portableMode && kvSample != null && uint.TryParse(kvSample.Value.Value, out sample))
                    {
                        this.settings.SampleTime = sample;
                    }
                    else
                    {
                        this.settings.SampleTime = deviceSettings.ContainsKey("Sample Time") ? Convert.ToUInt32(deviceSettings["Sample Time"].Data) : 0;
                    }
                    InstrumentSettingKeyValue kvInitialDelay = settings.FirstOrDefault(s => s.Name.Value == "Initial Delay");
                    uint initialDelay;
                    if (!this.portableMode && kvInitialDelay != null && uint.TryParse(kvInitialDelay.Value.Value, out initialDelay))
                    {
                        this.settings.InitialDelay = initialDelay;
                    }
                    else
                    {
                        this.settings.InitialDelay = deviceSettings.ContainsKey("Initial Delay") ? Convert.ToUInt32(deviceSettings["Initial Delay"].Data) : 0;
                    }
                }
            }

            // Load from settings again just incase cache only.
            this.settings.SerialNumber = deviceSettings.ContainsKey("Serial Number") ? deviceSettings["Serial Number"].Data.ToString() : null;
            this.settings.ProductName = deviceSettings.ContainsKey("Product Name") ? deviceSettings["Product Name"].Data.ToString() : null;
            this.settings.ModelName = deviceSettings.ContainsKey("Model Name") ? deviceSettings["Model Name"].Data.ToString() : null;
            this.settings.RecordCount = deviceSettings.ContainsKey("Record Count") ? Convert.ToInt32(deviceSettings["Record Count"].Data) : 0;
            this.settings.FirmwareVersion = deviceSettings.ContainsKey("Firmware Version") ? deviceSettings["Firmware Version"].Data.ToString() : null;
            this.settings.CalibrationDueDate = deviceSettings.ContainsKey("Calibration Due Date") ? (DateTimeOffset?)Convert.ToDateTime(deviceSettings["Calibration Due Date"].Data.ToString()) : null;

            SetRunningState(deviceSettings.ContainsKey("Running State") ? deviceSettings["Running State"].Data as string : string.Empty);

            GalriNorDeviceStatus.UsersEnabled = deviceSettings.ContainsKey("Users Enabled") ? (deviceSettings["Users Enabled"].Data is bool ? (bool)deviceSettings["Users Enabled"].Data : false) : false;

            // Load from instrument some more (in case of cache only install)
            string flowUnit = deviceSettings.ContainsKey("Flow Unit") ? deviceSettings["Flow Unit"].Data.ToString() : null;
            double flowRate = deviceSettings.ContainsKey("Flow Rate") ? Convert.ToDouble(deviceSettings["Flow Rate"].Data) : 0;

            // Example: rate 28.3 and unit "LPM" give "28.300 LPM".
            this.settings.FlowRate = string.Format("{0:0.000} {1}", flowRate, flowUnit);

            // Check to see if we need to change the Instrument.Clock.InstrumentClockOffsetMaxSeconds
            // From cache settings
            if (ConfigurationProvider != null && ConfigurationProvider.ContainsKey("Instrument.Clock.InstrumentClockOffsetMaxSeconds"))
            {
                string offsetMaxValue = ConfigurationProvider["Instrument.Clock.InstrumentClockOffsetMaxSeconds"];
                double offsetMax = 0;
                // An unparsable configured value leaves the current maximum offset unchanged.
                if (double.TryParse(offsetMaxValue, out offsetMax))
                {
                    instrumentClockOffsetMax = offsetMax;
                }
            }

            // Some special values that should only need to be checked on
            // initialization
            // For AIRNOW stuff
            LoadRealTimeClock();
            LoadChannelSettings();
        }

        /// <summary>
        /// Loads the instrument status
        /// </summary>
        protected virtual void LoadStatus()
        {
            string serialNumber = Driver.GetSetting("Serial Number")?.Data == null ? string.Empty : Driver.GetSetting("Serial Number").Data.ToString();
            LORLEDOR.Core.ISetting locationSetting = Driver.GetSetting("Location Number");
            // Location is read as unsigned and then cast to int, matching how the device reports
            // it.
            int? settingLocationNumber = locationSetting?.Data != null ? (int)Convert.ToUInt32(locationSetting.Data) : null;
            int? settingSampleTime = (int?)Driver.GetSetting("Sample Time")?.Data;
            int? settingHoldTime = (int?)Driver.GetSetting("Hold Time")?.Data;
            int? settingInitialDelay = (int?)Driver.GetSetting("Initial Delay")?.Data;
            bool statusUsersEnabled = this.GalriNorDeviceStatus.UsersEnabled;

            // Location and timing fields are only polled in portable mode, where the device owns
            // them; otherwise only the four status fields are read.
            string[] statusFields = portableMode ? new[] { "Serial Number", "Running State", "Users Enabled", "Location Number", "Sample Time", "Hold Time", "Initial Delay", "Remote Mode" } : new[] { "Serial Number", "Running State", "Users Enabled", "Remote Mode" };

            IDictionary<string, LORLEDOR.Core.ISetting> deviceStatus = TalkToInstrument(() => Driver.Read(statusFields));

            // Set up remote mode only for non-express
            if (!expressConnection)
            {
                bool? remoteMode = deviceStatus.ContainsKey("Remote Mode") ? deviceStatus["Remote Mode"].Data as bool? : null;
                // The configured control mode is re-applied when remote mode equals portableMode, i.e. when the
                // device's control mode disagrees with the configured one; express connections
                // leave the mode alone.
                if (remoteMode != null &&
                    this.portableMode == remoteMode)
                {
                    Driver.ProcessCommand(this.portableMode ? "EnableLocalControl" : "EnableRemoteControl", null);
                }
            }

            string runningState = deviceStatus.ContainsKey("Running State") ? deviceStatus["Running State"].Data as string : string.Empty;

            string driverSerialNumber = deviceStatus.ContainsKey("Serial Number") ? deviceStatus["Serial Number"].Data.ToString() : null;
            int? driverLocationNumber = deviceStatus.ContainsKey("Location Number") ? Convert.ToInt32(deviceStatus["Location Number"].Data) : null;
            int? driverSampleTime = deviceStatus.ContainsKey("Sample Time") ? Convert.ToInt32(deviceStatus["Sample Time"].Data) : null;
            int? driverHoldTime = deviceStatus.ContainsKey("Hold Time") ? deviceStatus["Hold Time"].Data as int? : null;
            int? driverInitialDelay = deviceStatus.ContainsKey("Initial Delay") ? deviceStatus["Initial Delay"].Data as int? : null;
            GalriNorDeviceStatus.UsersEnabled = deviceStatus.ContainsKey("Users Enabled") ? ((deviceStatus["Users Enabled"].Data is bool) ? (bool)deviceStatus["Users Enabled"].Data : false) : false;

            // Compare with cache first to find out if we need to reload the settings
            if (!serialNumber.Equals(driverSerialNumber))
            {
                // Instrument misconfiguration.
                // We lost connection to a specific instrument and
                // are connectd to another instrument
                this.Driver = null;

                // The code path will reinitialize if the driver has been removed.
                LoadStatus();
            }
            else if ((driverLocationNumber != null &&
                driverLocationNumber != settingLocationNumber) ||
                (driverSampleTime != null &&
                driverSampleTime != settingSampleTime) ||
                (driverInitialDelay != null &&
                driverInitialDelay != settingInitialDelay) ||
                (driverHoldTime != null &&
                driverHoldTime != settingHoldTime) ||
                statusUsersEnabled != GalriNorDeviceStatus.UsersEnabled)
            {
                LoadSettings();
                SaveCacheSettings();

                SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");

                LoadStatus();
            }
            else
            {
                // Currently valid status fields..
                bool running = status.Running;
                bool sampling = status.Sampling;

                // Reset status
                SetRunningState(runningState);

                // Compare new updates..
                if (running != status.Running ||
                    sampling != status.Sampling)
                {
                    SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
            }
        }

        /// <summary>
        /// Calculates the appropriate scan interval depending on where we are into the scan cycle
        /// </summary>
        /// <param name="lastSample">Optional last sample recieved</param>
        /// <param name="scanType"><see cref="ScanType">Scan type</see> to perform scan as cycle, missing or retry</param>
        /// <returns>An integer representing the appropriate interval</returns>
        protected virtual int GetScanInterval(DateTimeOffset? lastSample = null, ScanType scanType = ScanType.Unknown)
        {
            // Default it to the minimum scan time
            int interval = scanMinimum;
            switch (scanType)
            {
                case ScanType.Normal:
                    // Do some calculations
                    DateTimeOffset now = DateTimeOffset.Now;
                    // Sample age in seconds; with no last sample it is zero.
                    double diff = (now - (lastSample ?? now)).TotalSeconds;
                    uint delay = (uint)(settings.HoldTime + settings.SampleTime);
                    // Example: hold 5 + sample 55 = 60 s, sample 20 s old, offset 2 s gives (60 −
                    // 18) × 1000 = 42000 ms until the next sample is due.
                    interval = (int)((delay - (diff - instrumentClockOffset)) * 1000);
                    delay *= 1000;
                    // Results below scanMinimum or beyond a full cycle fall back to a quarter
                    // cycle, never less than scanMinimum; for 60 s that is 15000 ms.
                    if (interval < scanMinimum || interval > delay)
                    {
                        int value = (int)(delay / 4);
                        interval = (value < scanMinimum) ? scanMinimum : value;
                    }
                    break;
                case ScanType.Missing:
                    interval = scanMinimum;
                    break;
                case ScanType.Retry:
                    interval = scanMinimum;
                    break;
                case ScanType.Unknown:
                    // Unknown scans poll at a quarter of the hold plus sample cycle, with no
                    // floor; zero hold and sample gives 0.
                    interval = (int)(((settings.HoldTime + settings.SampleTime) * 1000) / 4);
                    break;
            }

            return interval;
        }

        /// <summary>
        /// Recieves incoming real time samples from device
        /// </summary>
        /// <param name="rawRecord">Raw record</param>
        protected virtual void RecievedSample(IDeviceRecord rawRecord)
        {
            // A sample arriving before initialization triggers it, so the first live record loads
            // settings and channels first.
            if (!status.Initialized) { this.status.Initialized = this.Initialize(); }
            DeviceRecord currentRecord = ProcessRawRecord(rawRecord);

            System.Console.WriteLine($"CurrentRecordTimestamp : {this.CurrentRecordTimestamp?.DateTime}, record Timestamp: {currentRecord.TimeStamp.Value.DateTime}");
            // Gap detection only runs for live records and only when this process downloads the
            // buffer itself; express connections leave it to the remote side.
            if (!LocalBufferDownloadCancel && currentRecord.Type == SampleType.Normal.ToString())
            {
                if (PossibleDataGap(this.CurrentRecordTimestamp?.DateTime, currentRecord.TimeStamp.Value.DateTime))
                {
                    // There is a potential data gap that is bigger than the sample window (sample + hold) that we need to
                    // make sure we get this time frame for the instrument, Maybe.
                    lock (bufferLock)
                    {
                        // The queued range excludes the two known samples by one second at each
                        // end, so only the missing span is requested.
                        bufferQueue.Enqueue(
                        new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(
                            this.CurrentRecordTimestamp.Value.AddSeconds(1),
                            currentRecord.TimeStamp.Value.AddSeconds(-1)));
                    }
                }
            }

            // Updated after the gap check so the check compares against the previous sample.
            CurrentRecordTimestamp = currentRecord.TimeStamp;
            SendSample(currentRecord);
        }

        /// <summary>
        /// Check to see if the latestCached sample and the sample we just recieved would
        /// indicate if we have a potential datagap
        /// </summary>
        /// <param name="oldTimestamp">Timestamp of the previous sample</param>
        /// <param name="newTimestamp">Timestamp of the new sample</param>
        /// <returns>True if there may be a data gap between the two samples</returns>
        public bool PossibleDataGap(DateTime? oldTimestamp, DateTime? newTimestamp)
        {
            if (!newTimestamp.HasValue ||
                !oldTimestamp.HasValue)
            {
                return false;
            }

            // Differences under one whole second are ignored, so two records in the same second
            // never count as a gap.
            if (((long)(newTimestamp.Value - oldTimestamp.Value).TotalSeconds) == 0) // This cannot happen to apexzs, but could happen to our test stub since our date time is fuzzy and might only increase by 10ms
            {
                return false;
            }

            // Missing hold or sample times count as zero, which makes any difference of a second
            // or more a possible gap.
            uint sampleTime = settings.SampleTime.GetValueOrDefault();
            uint holdTime = settings.HoldTime.GetValueOrDefault();

            double diffSeconds = (newTimestamp.Value - oldTimestamp.Value).TotalSeconds;

            Console.WriteLine($"Time diff in seconds: {diffSeconds}, calculated value {1.25 * (holdTime + sampleTime)}");

            // Example: hold 5 + sample 55 = 60 s, so a gap is flagged at 75 s or more; the extra
            // quarter allows for the device running one more cycle before sending.
            if (diffSeconds >= (1.25 * (holdTime + sampleTime))) // we need to account for the worst case which is that instrument wil take an extra full sample cycle before it starts to send a new sample
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Process the raw record and return what our import is
        /// </summary>
        /// <param name="record">The IDeviceRecord</param>
        /// <param name="sampleType">The type of Sample as a <see cref="SampleType">SampleType</see></param>
        /// <returns></returns>
        public DeviceRecord ProcessRawRecord(IDeviceRecord record, SampleType sampleType = SampleType.Normal)
        {
            // All analogs (we only expect two for installs)
            IChannelRecord[] analogs = record.Channels.Where(c => c.ChannelType == "Analog").ToArray();
            // The number of our particles
            int particleCount = record.Channels.Count(c => c.ChannelType == "Particle");
            // Only 2 analogs (AD)
            if (analogs.Length == analogMax)
            {
                int i = 0;
                while (i < analogMax)
                {
                    // Set up Alog channels
                    if (structure.Channels.FirstOrDefault(c => c.ChannelType == analogs[i].ChannelType &&
                    c.Id == particleCount + i + 1 && c.Label == analogs[i].Label) == null)
                    {
                        AddAnalogChannel(analogs[i].Label, (particleCount + i + 1), true);
                    }
                    i++;
                }
            }

            // Some current settings to our raw record
            // duplicate the ShallowCopy
            DeviceSettings currentSettings = (DeviceSettings)settings.ShallowCopy();
            // Copy times from the record to the settings object
            if (currentSettings != null)
            {
                currentSettings.SampleTime = record.InstrumentSettings.SampleTime;
                currentSettings.IntendedSampleTime = record.InstrumentSettings.IntendedSampleTime;
                currentSettings.HoldTime = record.InstrumentSettings.HoldTime;
                currentSettings.InitialDelay = record.InstrumentSettings.InitialDelay;
                currentSettings.SampleCycles = record.InstrumentSettings.SampleCycles;
            }

            // Copy over status
            DeviceRecord deviceRecord = record as DeviceRecord;
            // Records that are not DeviceRecord return null; callers such as RecievedSample read
            // its timestamp without a check.
            if (deviceRecord == null)
            {
                return null;
            }
            deviceRecord.InstrumentStatus = status;
            deviceRecord.InstrumentSettings = currentSettings;
            deviceRecord.Type = sampleType.ToString();

            return deviceRecord;
        }

        /// <summary>
        /// Processes status change messages from the instrument to policy, device messages, and log
        /// any alarms or error states to our own internal messaging system.
        /// </summary>
        /// <param name="status">Dictonary containing status changes from the instrument</param>
        protected virtual void RecievedStatusChanged(Dictionary<string, object> status)
        {
            try
            {
                // Updates that arrive before a status object exists are dropped.
                if (this.status == null) { return; } // This can happen if it gets an update when we dont have all the info;
                string sampleStatus = status["runningState"] as string;
                SetRunningState(sampleStatus);

                IList<KeyValuePair<string, bool>> newlist = new List<KeyValuePair<string, bool>>();
                if (status.ContainsKey("InstrumentStatus"))
                {
                    Dictionary<string, object> instrumentStatus = status["InstrumentStatus"] as Dictionary<string, object>;
                    // Flow Errors
                    if (instrumentStatus != null && instrumentStatus.ContainsKey("flowError"))
                    {
                        Dictionary<string, object> flowStatus = instrumentStatus["flowError"] as Dictionary<string, object>;
                        // Each error group's flags are parsed with bool.Parse; a missing key or
                        // non-boolean value throws and the whole update is logged and dropped.
                        newlist.Add(new KeyValuePair<string, bool>("All Flow", bool.Parse(flowStatus["all"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Bad Flow", bool.Parse(flowStatus["badFlow"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("No Flow", bool.Parse(flowStatus["noFlow"].ToString())));
                    }
                    // Laser Errors
                    if (instrumentStatus != null && instrumentStatus.ContainsKey("laserError"))
                    {
                        Dictionary<string, object> laserStatus = instrumentStatus["laserError"] as Dictionary<string, object>;
                        newlist.Add(new KeyValuePair<string, bool>("Laser All", bool.Parse(laserStatus["all"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Laser Current", bool.Parse(laserStatus["laserCurrent"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Laser Power", bool.Parse(laserStatus["laserPower"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Laser Supply", bool.Parse(laserStatus["laserSupply"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Laser Life", bool.Parse(laserStatus["laserLife"].ToString())));
                    }
                    // Photoamp Errors
                    if (instrumentStatus != null && instrumentStatus.ContainsKey("photoampError"))
                    {
                        Dictionary<string, object> photoStatus = instrumentStatus["photoampError"] as Dictionary<string, object>;
                        newlist.Add(new KeyValuePair<string, bool>("Photoamp All", bool.Parse(photoStatus["all"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Photoamp Background", bool.Parse(photoStatus["photoampBackground"].ToString())));
                        newlist.Add(new KeyValuePair<string, bool>("Photoamp Supply", bool.Parse(photoStatus["photoampSupply"].ToString())));
                    }
                    // Service Errors
                    if (instrumentStatus != null && instrumentStatus.ContainsKey("serviceError"))
                    {
                        Dictionary<string, object> serviceStatus = instrumentStatus["serviceError"] as Dictionary<string, object>;
                        // Dont track service warning yet until we get them all back.
                        newlist.Add(new KeyValuePair<string, bool>("Calibration Due Date", bool.Parse(serviceStatus["calDue"].ToString())));
                    }
                    // instrumentError
                    if (instrumentStatus != null && instrumentStatus.ContainsKey("instrumentError"))
                    {
                        Dictionary<string, object> instrumentError = instrumentStatus["instrumentError"] as Dictionary<string, object>;
                        if (instrumentError != null && instrumentError.ContainsKey("flowTempSensor"))
                        {
                            newlist.Add(new KeyValuePair<string, bool>("Flow Temp Sensor", bool.Parse(instrumentError["flowTempSensor"].ToString())));
                        }
                    }
                }

                // Only active errors are kept in StatusList: a true flag adds the entry once, a
                // false flag removes it.
                foreach (KeyValuePair<string, bool> item in newlist)
                {
                    // Check our Document StatusList
                    KeyValuePair<string, bool> documentMatch = this.status.StatusList.FirstOrDefault(i => i.Key == item.Key);

                    // A default KeyValuePair (null key, false) marks "not found", since
                    // KeyValuePair is a struct and FirstOrDefault never returns null.
                    bool inList = !documentMatch.Equals(default(KeyValuePair<string, bool>));  // Is it in our list?

                    if (item.Value && !inList)
                    {
                        this.status.StatusList.Add(item);
                    }
                    else if (!item.Value && inList)
                    {
                        this.status.StatusList.Remove(documentMatch);
                    }
                }

                // Compared before the old values are replaced, so the change message reflects this
                // update against the previous one.
                ProcessDeviceStatusChange(this.oldRunningStatus, oldStatusList, sampleStatus, newlist);
                this.oldStatusList = newlist;
                this.oldRunningStatus = sampleStatus;
            }
            catch (Exception e)
            {
                logger.Log(e.Message, LogType.Error);
            }
        }

        private void ProcessDeviceStatusChange(string oldSampleStatus, IList<KeyValuePair<string, bool>> oldStatus, string newSampleStatus, IList<KeyValuePair<string, bool>> newStatus)
        {
            if (newStatus == null) { return; }
            // With no earlier snapshot every update is treated as a change, so the first status
            // after start always reports.
            if (oldStatus == null ||
                 string.IsNullOrEmpty(oldSampleStatus))
            {
                SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location}\" had a status change.");
                return;
            }
            int statusChanges = 0;
            if (!oldSampleStatus.Equals(newSampleStatus))
            {
                statusChanges++;
            }

            foreach (KeyValuePair<string, bool> newStatusItem in newStatus)
            {
                KeyValuePair<string, bool> oldMatch = oldStatus.FirstOrDefault(it => it.Key == newStatusItem.Key);

                // Flags not present in the previous snapshot are not counted as changes; only a
                // flipped value is.
                if (!oldMatch.Equals(default(KeyValuePair<string, bool>)) &&
                    oldMatch.Value != newStatusItem.Value)
                {
                    statusChanges++;
                }
            }

            if (statusChanges > 0)
            {
                SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location}\" had a status change.");
            }
        }

        /// <summary>
        /// Adds an analog channel to the structure
        /// </summary>
        /// <param name="channelLabel">Label of the channel</param>
        /// <param name="channelNumber">Channel number</param>
        /// <param name="enabled">True if the channel is enabled</param>
        private void AddAnalogChannel(string channelLabel, int channelNumber, bool enabled)
        {
            string channelType = GetChannelType(channelLabel);
            string units = GetAnalogChannelUnits(channelLabel);
            ChannelSettings channel = new ChannelSettings
            {
                Name = channelType + " Channel " + channelNumber.ToString().PadLeft(3, '0'),
                Id = channelNumber,
                ChannelType = channelType,
                Label = channelLabel,
                Units = units,
                Enabled = enabled
            };
            Structure.Channels.Add(channel);
        }

        /// <summary>
        /// Gets the units of an analog channel from its label
        /// </summary>
        /// <param name="label">Channel label</param>
        /// <returns>The units of the channel</returns>
        private string GetAnalogChannelUnits(string label)
        {
            // Matching is case-insensitive; unknown labels get no unit.
            switch (label.ToLower())
            {
                case "temp":
                    return "C";
                case "rh":
                    return "%";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the channel type from its label, numeric labels are particle channels
        /// </summary>
        /// <param name="label">Channel label</param>
        /// <returns>The channel type</returns>
        private string GetChannelType(string label)
        {
            decimal size;
            // Labels that parse as a number are particle sizes; anything else is analog.
            if (!decimal.TryParse(label, out size))
            {
                return "Analog";
            }
            return "Particle";
        }

        /// <summary>
        /// Saves the settings to the cache and writes them to the instrument
        /// </summary>
        /// <returns>True if successful</returns>
        public override bool SaveSettings()
        {
            List<LORLEDOR.Core.ISetting> driverSettings;
            lock (writeLock)
            {
                // The cache is written first, so cached values persist even if the device write
                // fails.
                SaveCacheSettings();
                LORLEDOR.Core.ISetting serialNumber = Driver.GetSetting("Serial Number");
                LORLEDOR.Core.ISetting productName = Driver.GetSetting("Product Name");
                LORLEDOR.Core.ISetting modelName = Driver.GetSetting("Model Name");
                LORLEDOR.Core.ISetting calibrationDueDate = Driver.GetSetting("Calibration Due Date");
                LORLEDOR.Core.ISetting sampleCycle = Driver.GetSetting("Sample Cycle");
                LORLEDOR.Core.ISetting holdTime = Driver.GetSetting("Hold Time");
                LORLEDOR.Core.ISetting sampleTime = Driver.GetSetting("Sample Time");
                LORLEDOR.Core.ISetting initialDelay = Driver.GetSetting("Initial Delay");
                LORLEDOR.Core.ISetting locationNumber = Driver.GetSetting("Location Number");

                // The cached serial number is stored as text but the driver expects an unsigned
                // number, so a non-numeric serial throws here.
                serialNumber.Data = settings.SerialNumber == null ? 0u : uint.Parse(settings.SerialNumber);
                productName.Data = settings.ProductName;
                modelName.Data = settings.ModelName;
                calibrationDueDate.Data = settings.CalibrationDueDate.HasValue ? settings.CalibrationDueDate.Value : calibrationDueDate.Data;
                sampleCycle.Data = settings.SampleCycles.HasValue ? (int)settings.SampleCycles.Value : sampleCycle.Data;
                holdTime.Data = settings.HoldTime.HasValue
                    ? (int)new TimeSpan(0, 0, (int)settings.HoldTime.Value).TotalSeconds
                    : holdTime.Data;
                // A sample time of zero is never written; the driver's current value is kept.
                sampleTime.Data = settings.SampleTime.HasValue && settings.SampleTime.Value >= 1
                    ? (int)new TimeSpan(0, 0, (int)settings.SampleTime.Value).TotalSeconds
                    : sampleTime.Data;
                initialDelay.Data = settings.InitialDelay.HasValue
                    ? (int)new TimeSpan(0, 0, (int)settings.InitialDelay.Value).TotalSeconds
                    : initialDelay.Data;
                locationNumber.Data = settings.Location;

                // Only timing, cycle and location are written to the device; serial, names and
                // calibration date are updated in the driver's copy only.
                driverSettings = new List<LORLEDOR.Core.ISetting> { holdTime, sampleTime, initialDelay, sampleCycle, locationNumber };
                TalkToInstrument(() => Driver.Write(driverSettings));
                return true;
            }
        }

        /// <summary>
        /// Starts the instrument
        /// </summary>
        /// <returns>True if the instrument was started</returns>
        public override bool Start()
        {
            // Already sampling counts as success without calling the driver.
            if (!status.Sampling && !TalkToInstrument(() =>
            {
                bool started = Driver.Start(portableMode);
                LoadStatus();
                // Start succeeds if the device is running or sampling afterwards; neither means
                // the start failed, reported through the exception.
                if (!status.Running && !status.Sampling)
                {
                    throw new Exception($"Error: There was a problem starting the device at location \"{Structure.Settings.Location}\".");
                }
                return started;
            }))
            {
                SendMessage("Time: {0} Location {1}: Start Failed.", DateTimeOffset.Now, settings.Location);
                return false;
            }
            SendMessage("Time: {0} Location {1}: Started", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// Stops the instrument
        /// </summary>
        /// <returns>True if the instrument was stopped</returns>
        public override bool Stop()
        {
            if (!TalkToInstrument(() =>
            {
                bool stopped = Driver.Stop(portableMode);
                LoadStatus();
                // Stop fails only if the device is still sampling; running without sampling (hold
                // or delay) is accepted.
                if (status.Sampling)
                {
                    throw new Exception($"Error: There was a problem stopping the device at location \"{Structure.Settings.Location}\".");
                }
                return stopped;
            }))
            {
                SendMessage("Time: {0} Location {1}: Stop Failed.", DateTimeOffset.Now, settings.Location);
                return false;
            }
            SendMessage("Time: {0} Location {1}: Stopped", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// Updates the instrument clock to the given time or the current time
        /// </summary>
        /// <param name="time">Optional time to set</param>
        /// <returns>True if the clock was updated</returns>
        public override bool UpdateClock(DateTimeOffset? time = null)
        {
            // Shares writeLock with SaveSettings so a clock write never interleaves with a
            // settings write.
            lock (writeLock)
            {
                // With no time given the driver chooses the time to set; otherwise the given time
                // is written as is.
                DateTimeOffset? updatedTime = time.HasValue
                    ? TalkToInstrument(() => Driver.SetClock(time.Value))
                    : TalkToInstrument(() => Driver.UpdateClock());

                // A returned time equal to the Unix epoch is treated as a failed clock write, not
                // a real time.
                if (updatedTime.HasValue && !updatedTime.Value.DateTime.Equals(defaultUnixTime))
                {
                    clockLastUpdated = updatedTime;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Changes a list of settings
        /// </summary>
        /// <param name="settings">Settings to change</param>
        /// <returns>Each setting with a flag telling if it was changed</returns>
        public override IEnumerable<KeyValuePair<string, bool>> ChangeSettings(IEnumerable<KeyValuePair<string, string>> settings)
        {
            lock (instrumentUpdateLock)
            {
                return base.ChangeSettings(settings);
            }
        }

        /// <summary>
        /// Changes a single setting
        /// </summary>
        /// <param name="setting">Setting name and value</param>
        /// <returns>True if the setting was changed</returns>
        protected override bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            bool changed = false;
            string key = setting.Key.ToUpper();
            // Keys are upper-cased first, so matching is case-insensitive; e.g. "Particle Channel
            // 3 Alarm Enable".
            Regex enableRegex = new Regex("(PARTICLE|ANALOG) CHANNEL ([0-9]*) (ALARM|CHANNEL) ENABLE");
            Match enableMatch = enableRegex.Match(key);
            bool enable = false;

            // In portable mode the device owns its settings, so every change except Portable Mode
            // itself is refused.
            if (portableMode && !setting.Key.Equals("Portable Mode"))
            {
                return changed;
            }

            if (enableMatch.Success)
            {
                int channelNumber;
                if (!int.TryParse(enableMatch.Groups[2].Value, out channelNumber) || !bool.TryParse(setting.Value, out enable))
                {
                    return changed;
                }
                ChannelSettings channel = structure.Channels.FirstOrDefault(c => c.ChannelType.ToUpper().Equals(enableMatch.Groups[1].Value) && c.Id.Equals(channelNumber));
                if (channel == null)
                {
                    return changed;
                }
                // Channel enable and alarm enable flags only change the local channel and return
                // false, so callers see them as unchanged.
                if (enableMatch.Groups[3].Value.Equals("ALARM"))
                {
                    channel.AlarmEnabled = enable;
                }
                else
                {
                    channel.Enabled = enable;
                }
            }
            else if (setting.Key.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase) && bool.TryParse(setting.Value, out enable))
            {
                changed = PortableMode(enable);
            }
            else
            {
                int location;
                uint value;
                // Plain setting names are matched case-sensitively, unlike the channel and
                // portable-mode keys.
                switch (setting.Key)
                {
                    case "Location Number":
                        if (!string.IsNullOrEmpty(setting.Value) && int.TryParse(setting.Value, out location))
                        {
                            settings.Location = location;
                            changed = true;
                        }
                        break;
                    case "Hold Time":
                        if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out value))
                        {
                            settings.HoldTime = value;
                            changed = true;
                        }
                        break;
                    case "Sample Time":
                        // A sample time of zero is rejected; GetScanInterval and gap checks divide
                        // or scale by it.
                        if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out value) && value > 0)
                        {
                            settings.SampleTime = value;
                            changed = true;
                        }
                        break;
                    case "Initial Delay":
                        if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out value))
                        {
                            settings.InitialDelay = value;
                            changed = true;
                        }
                        break;
                    case "Sample Cycle":
                        if (!string.IsNullOrEmpty(setting.Value) && uint.TryParse(setting.Value, out value))
                        {
                            settings.SampleCycles = value;
                            changed = true;
                        }
                        break;
                }
            }
            return changed;
        }

        /// <summary>
        /// Saves the current settings to the cache
        /// </summary>
        protected override void SaveCacheSettings()
        {
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                Instrument instrument = cache.SelectInstruments(Id).FirstOrDefault();
                IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> cacheSettingList = GetCacheSettingList();
                // Refreshes the connection from the cache, falling back to the instrument's stored
                // connection when none is set.
                Connection = Connection != null
                    ? cache.SelectConnections(((IEntity)Connection).Id, null, null).FirstOrDefault()
                    : instrument?.Connection;

                IList<KeyValuePair<string, string>> cacheSettings = new List<KeyValuePair<string, string>>();
                try
                {
                    // Each getter is called with null, which reads the current value without
                    // changing it.
                    cacheSettings = ProcessSettingListForCache(cacheSettingList.Select(s => new KeyValuePair<string, object>(s.Key, s.Value.Value.Invoke(null))));
                }
                catch (Exception e)
                {
                    logger.Log($"Error: There was a problem saving instrument settings for the device at location \"{settings.Location}\".\r\n{e}", LogType.Error);
                }

                // If conversion failed, the empty list still reaches Commit, so nothing is
                // updated.
                foreach (KeyValuePair<string, string> cacheSetting in cacheSettings)
                {
                    cache.UpdateInstrumentSetting(Id, cacheSetting.Key, cacheSetting.Value);
                }
                ((LORLEDOR.Cache.IUnitOfWork)cache).Commit();
            }
        }

        /// <summary>
        /// Converts setting values into strings that can be stored in the cache
        /// </summary>
        /// <param name="settings">Settings keyed by name</param>
        /// <returns>The settings as strings</returns>
        protected virtual IList<KeyValuePair<string, string>> ProcessSettingListForCache(IEnumerable<KeyValuePair<string, object>> settings)
        {
            List<KeyValuePair<string, string>> cacheSettings = new List<KeyValuePair<string, string>>();
            foreach (KeyValuePair<string, object> setting in settings)
            {
                // Bitmap values expand into several named cache entries; null values are skipped
                // so they never overwrite a cached value.
                IBitmap bitmap = setting.Value as IBitmap;
                if (bitmap != null)
                {
                    cacheSettings.AddRange(Bitmap.GetSettingsFromBitmap(setting.Key, bitmap));
                }
                else if (setting.Value != null)
                {
                    cacheSettings.Add(new KeyValuePair<string, string>(setting.Key, setting.Value.ToString()));
                }
            }
            return cacheSettings;
        }

        /// <summary>
        /// Loads the instrument
        /// </summary>
        public override void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            ConfigurationProvider = configProvider;
            SettingList = GetSettingList();
            // Timers are one-shot and stopped so nothing fires until Initialize starts the
            // heartbeat.
            scanTimer.AutoReset = false;
            scanTimer.Stop();
            heartBeatTimer.AutoReset = false;
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Stop();
            clockUpdateTimer.AutoReset = false;
            clockUpdateTimer.Elapsed += UpdateClockEvent;
            // A one-millisecond placeholder; CheckInstrumentClock sets the real interval before
            // starting it.
            clockUpdateTimer.Interval = 1;
            clockUpdateTimer.Stop();
            if (driver != null)
            {
                Driver = driver;
                structure.ConnectionId = Driver.ConnectionId;
            }
            Id = structure.Id = instrumentId;
            this.settingFactory = settingFactory;
            this.dataFactory = dataFactory;
            this.logger = logger;
            // Cached settings are loaded before the heartbeat interval is computed because the
            // interval can depend on them.
            LoadSettingsFromCache();
            heartBeatTimer.Interval = GetHeartbeatInterval();
            heartBeatTimer.Stop();
        }

        /// <summary>
        /// Runs a function against the instrument and keeps track of the communication state
        /// </summary>
        /// <typeparam name="T">Result type</typeparam>
        /// <param name="func">Function that talks to the instrument</param>
        /// <returns>The result of the function</returns>
        protected virtual T TalkToInstrument<T>(Func<T> func)
        {
            try
            {
                // Capture the previous state before calling func so a transition from
                // not-communicating to communicating can be detected afterwards.
                bool wasCommunicating = status.Communicating;
                T result = func();
                status.Communicating = true;
                status.LastContact = DateTimeOffset.Now;
                if (wasCommunicating != status.Communicating)
                {
                    if (!wasCommunicating)
                    {
                        // Only on the first success after a lost link are both driver and device
                        // compatibility checked against CompatibilityLevel; a mismatch drops the
                        // driver and retries, which lands in the NullReferenceException branch
                        // below because Driver is now null.
                        if ((int)Driver.GetDriverCompatibility() >= (int)CompatibilityLevel && (int)GetDeviceCompatibility(Driver) >= (int)CompatibilityLevel)
                        {
                            // Settings are reloaded from the device and then pushed back, so a
                            // reconnect re-syncs the device with the cached values rather than
                            // only refreshing local state.
                            LoadSettings();
                            SaveSettings();
                        }
                        else
                        {
                            Driver = null;
                            // Recursion is bounded in practice only by the null-driver path
                            // throwing InstrumentDriverNotFoundException; with Driver null, func()
                            // fails before Communicating can be set again.
                            return TalkToInstrument(func);
                        }
                    }
                    SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
                // Any successful exchange resets the failure count, so the threshold counts
                // consecutive failures only.
                commFailureCount = 0;
                return result;
            }
            catch (TimeoutException)
            {
                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                // The first timeout in a run reports a status change; later timeouts stay quiet
                // until commFailureThreshold is reached, which avoids flooding messages during a
                // long outage.
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.Change, true, this.Structure, $"Error: Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
                else if (commFailureCount >= commFailureThreshold)
                {
                    // At the threshold the driver is released and the call retried, so the next
                    // attempt fails fast with InstrumentDriverNotFoundException instead of waiting
                    // on another timeout.
                    Driver = null;
                    return TalkToInstrument(func);
                }
                throw;
            }
            catch (NullReferenceException e)
            {
                // A NullReferenceException with a driver still present is a genuine fault inside
                // func and is rethrown unchanged; only a missing driver is turned into the
                // driver-not-found path.
                if (Driver != null)
                {
                    throw;
                }
                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                SendMessage(MessageType.Warning, true, this.Structure, $"Warning: Instrument Exception: The device at location \"{Structure.Settings.Location.ToString()}\" has no driver loaded.");
                throw new InstrumentDriverNotFoundException("Error: No driver was found for the device at location {0}.", e, settings.Location.ToString());
            }
        }

        /// <summary>
        /// USed to set the running state of the isntrument
        /// </summary>
        /// <param name="runningState">Running state reported by the instrument</param>
        protected virtual void SetRunningState(string runningState)
        {
            // These are the following strings provided from the instrument as of Mar/16/2016
            // Abort sleep idle iddle hold purge starting sampling wait settling locked complete
            switch (runningState.ToUpperInvariant())
            {
                case "SAMPLING":
                    status.Running = true;
                    status.Sampling = true;
                    break;
                case "IDLE":
                    status.Running = false;
                    status.Sampling = false;
                    break;
                case "DELAY":
                    status.Running = true;
                    status.Sampling = false;
                    break;
                case "STARTING":
                    status.Running = true;
                    status.Sampling = false;
                    break;
                case "HOLD":
                    status.Running = true;
                    status.Sampling = false;
                    break;
                case "COMPLETE":
                    status.Running = false;
                    status.Sampling = false;
                    break;
                case "ABORT":
                    status.Running = false;
                    status.Sampling = false;
                    break;
            }
        }

        /// <summary>
        /// Get the Status Information of this isntrument as a string
        /// </summary>
        /// <returns>The running state in string format</returns>
        protected virtual string GetRunningState()
        {
            if (status.Running && status.Sampling)
            {
                return "SAMPLING";
            }
            else if (!status.Running && !status.Sampling)
            {
                return "IDLE";
            }
            else if (status.Running && !status.Sampling)
            {
                // Running without sampling maps back to "STARTING", though hold and delay set the
                // same flags.
                return "STARTING";
            }
            return string.Empty;
        }

        /// <summary>
        /// Starts the task that is responsible for cleaning up missed data from the buffer
        /// </summary>
        protected virtual void StartDataBufferDownloadWorker()
        {
            lock (bufferLock)
            {
            }
        }

        /// <summary>
        /// Loads settings from the cache
        /// </summary>
        protected override void LoadSettingsFromCache()
        {
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                Instrument instrumentSettings = cache.SelectInstruments(Id).FirstOrDefault();
                if (instrumentSettings != null)
                {
                    CachedInstrument = instrumentSettings;
                    IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> cacheSettingList = GetCacheSettingList();
                    InstrumentSettingKeyValue[] settings = instrumentSettings.InstrumentSetting.Settings.ToArray();
                    // Cached Settings for instrument
                    foreach (KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> setting in cacheSettingList)
                    {
                        try
                        {
                            InstrumentSettingKeyValue kvSetting = settings.FirstOrDefault(s => s.Name.Value == setting.Key);
                            if (kvSetting != null)
                            {
                                // Load from cache and assign to our value
                                object value = ConvertSettingToObject(setting.Value.Key, kvSetting.Value.Value);
                                // Set the value by invoking via our function
                                setting.Value.Value.Invoke(value);
                            }
                        }
                        catch (Exception)
                        {
                            logger.Log($"Failed to load {setting.Key} from CacheSettings", LogType.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load the real time clock
        /// </summary>
        protected virtual void LoadRealTimeClock()
        {
            // Load Instrument Clock Time
            DateTimeOffset? clockTime;
            // isntrument time
            LORLEDOR.Core.ISetting mRes = TalkToInstrument(() => Driver.Read("Clock"));
            DateTimeOffset clockCheckTimestamp;
            TimeSpan? offset;
            DateTime parsedClock;
            // Time is a string, so we have to convert it
            if (mRes != null)
            {
                // Time is a string, so we have to convert it
                clockTime = DateTime.TryParse(mRes.Data.ToString(), out parsedClock) ? new DateTimeOffset?((DateTimeOffset)parsedClock) : null;
            }
            else
            {
                clockTime = null;
            }
            // current system time
            clockCheckTimestamp = DateTimeOffset.Now;
            // we have no time
            if (clockTime == null)
            {
                // If we cant get a time leave these null so we force a change
                clockLastChecked = null;
                return;
            }
            // Successfuly got Instrument Time
            clockLastChecked = clockCheckTimestamp;
            // Calculate the instrument time against the system time
            offset = clockCheckTimestamp - clockTime;
            instrumentClockOffset = offset == null ? 0 : offset.Value.TotalSeconds;
        }

        /// <summary>
        /// Load the channel settings from the driver
        /// </summary>
        protected virtual void LoadChannelSettings()
        {
            // Sensor Channels
            var analogChannels = Driver.Channels
                .Where(c => c.ChannelName.StartsWith("Analog Channel"))
                .Select(c => new { Channel = c, Enable = c.Settings.FirstOrDefault(s => s.Key == "Enable") })
                .ToArray();
            var particleChannels = Driver.Channels
                .Where(c => c.ChannelName.StartsWith("Particle Channel"))
                .Select(c => new { Channel = c, Enable = c.Settings.FirstOrDefault(s => s.Key == "Channel Enable") })
                .ToArray();
            // Enabled EnabledChannel
            foreach (var analog in analogChannels)
            {
                // A missing or empty enable setting counts as disabled; only analogs with the
                // "Data Enable" option are loaded.
                IBitmap analogEnabled = analog.Enable.Equals(default(KeyValuePair<string, LORLEDOR.Core.ISetting>)) || analog.Enable.Value.Data == null ? null : (IBitmap)analog.Enable.Value.Data;
                // Check to see if the data bit is enabled
                if (analogEnabled != null && analogEnabled.OptionEnabled("Data Enable"))
                {
                    // Driver Channel Settings
                    ChannelSettings channelSetting = GetChannelSettings(analog.Channel);
                    // Structure Channel Settings to Override
                    ChannelSettings structureSetting = Structure.Channels.FirstOrDefault(c => c.ChannelType == channelSetting.ChannelType && c.Id == channelSetting.Id);
                    //  Remove a current cached channel
                    if (structureSetting != null)
                    {
                        Structure.Channels.Remove(structureSetting);
                    }
                    Structure.Channels.Add(channelSetting);
                }
            }

            foreach (var particle in particleChannels)
            {
                try
                {
                    ChannelSettings channelSetting = GetChannelSettings(particle.Channel);

                    // Structure Channel Settings to Override
                    ChannelSettings structureSetting =
                            Structure.Channels.FirstOrDefault(c => c.ChannelType == channelSetting.ChannelType && c.Id == channelSetting.Id);
                    //  Remove a current cached channel
                    if (structureSetting != null)
                    {
                        Structure.Channels.Remove(structureSetting);
                    }
                    Structure.Channels.Add(channelSetting);
                }
                catch (Exception)
                {
                }
            }
            // Sort the channels to make sure they are in order
            structure.Channels = structure.Channels.OrderBy(i => i.Id).ToList();
        }

        /// <summary>
        /// Gets the Cache Settings we should pull from the database
        /// </summary>
        /// <returns></returns>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
        {
            List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> list = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();
            foreach (KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> setting in SettingList)
            {
                switch (setting.Key)
                {
                    // Flow Rate is left out of the cache; the flow rate and unit are stored
                    // together under "Flow".
                    case "Flow Rate":
                        // Omittted
                        break;
                    case "Flow Unit":
                        list.Add(
                            new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                            ("Flow",
                                new KeyValuePair<Type, Func<object, object>>
                                    (typeof(string),
                                        (s) => { if (s != null) { settings.FlowRate = s as string; } return settings.FlowRate; })));
                        break;
                    default:
                        list.Add(setting);
                        break;
                }
            }

            // Add in specialty settings
            list.Add(
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("Slave Address",
                    new KeyValuePair<Type, Func<object, object>>
                        (typeof(string),
                            (s) => { if (s != null) { settings.SlaveAddress = s as string; } return settings.SlaveAddress; })));

            // Same express detection as in Initialize, since this runs earlier from
            // LoadSettingsFromCache.
            foreach (InstrumentSettingKeyValue setting in CachedInstrument.InstrumentSetting.Settings)
            {
                if (setting.Name.Value == "Remote Buffer Download" && bool.Parse(setting.Value.Value))
                {
                    this.LocalBufferDownloadCancel = true;
                    expressConnection = true;
                }
            }

            // Other Stuff
            // Portable Mode
            list.Add(
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("Portable Mode",
                    new KeyValuePair<Type, Func<object, object>>
                        (typeof(bool),
                            (s) => { if (s != null && s is bool) { this.PortableMode((bool)s); } return this.portableMode; })));
            return list;
        }

        /// <summary>
        /// Changes the portable mode state of the Instrument
        /// </summary>
        /// <param name="enable">Flag to enable or disable portable mode</param>
        /// <returns>True is successful</returns>
        protected virtual bool PortableMode(bool enable)
        {
            this.portableMode = enable;
            // The local field is set before the command, so it stays changed even if the device
            // rejects the command.
            return this.Driver.ProcessCommand(enable ? "EnableLocalControl" : "EnableRemoteControl", Enumerable.Empty<KeyValuePair<string, string>>());
        }

        /// <summary>
        /// Builds a ChannelSettings object from a channel
        /// </summary>
        /// <param name="channel">GalriNorChannel</param>
        /// <returns>The created channel setting</returns>
        protected virtual ChannelSettings GetChannelSettings(IChannel channel)
        {
            ChannelSettings channelSettings = new ChannelSettings
            {
                ChannelType = channel.ChannelType.Contains("Analog") ? "Analog" : "Particle",
                Id = channel.Identifier,
                Name = channel.ChannelName
            };

            if (channel.Settings.ContainsKey("Data Type"))
            {
                string label = channel.Settings["Data Type"].Data as string;
                channelSettings.Label = label;
            }
            if (channel.Settings.ContainsKey("Data Unit"))
            {
                string unit = channel.Settings["Data Unit"].Data as string;
                channelSettings.Units = unit;
            }
            if (channel.Settings.ContainsKey("Channel Enable"))
            {
                bool enabled = Convert.ToBoolean(channel.Settings["Channel Enable"].Data);
                channelSettings.Enabled = enabled;
            }
            if (channel.Settings.ContainsKey("Alarm Low Threshold"))
            {
                // Analog thresholds are stored as float and cast directly; particle thresholds are
                // counts and converted from unsigned.
                double threshold = channel.ChannelType.Contains("Analog") ? (float)channel.Settings["Alarm Low Threshold"].Data : (double)Convert.ToUInt32(channel.Settings["Alarm Low Threshold"].Data);
                channelSettings.ThresholdLow = threshold;
            }
            if (channel.Settings.ContainsKey("Alarm High Threshold"))
            {
                double threshold = channel.ChannelType.Contains("Analog") ? (float)channel.Settings["Alarm High Threshold"].Data : (double)Convert.ToUInt32(channel.Settings["Alarm High Threshold"].Data);
                channelSettings.ThresholdHigh = threshold;
            }
            return channelSettings;
        }

        /// <summary>
        /// Heartbeat used to check if the instrument is still running
        /// and to recieve instrument settings changes from remote instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void Heartbeat(object sender, System.Timers.ElapsedEventArgs args)
        {
            // The timer is one-shot (AutoReset false) and stopped here so a slow heartbeat cannot
            // overlap the next tick; it is restarted in the finally block.
            lock (heartbeatTimerLock) { heartBeatTimer.Stop(); }


            try
            {
                //Post a heartbeat information request
                //Need to Talk to the instrument to see if its responding
                //Read back from our driver status functions .
                Repeater repeater = new Repeater(repeatDelay, repeatIterations);

                // The repeater retries LoadStatus inside one TalkToInstrument call, so a few
                // transient failures count as a single exchange for the failure counter.
                TalkToInstrument(() => repeater.Try<object>(() => { LoadStatus(); return null; }));
            }
            catch (TimeoutException te)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: A timeout occured trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{te}", LogType.Warn);
            }
            catch (InstrumentDriverException e)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: A driver error occurred while trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{e}", LogType.Warn);
            }
            catch (Exception e)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: An error occurred while trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{e}", LogType.Warn);
                status.Communicating = false;
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.Change, true, this.Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
            }
            finally
            {
                lock (heartbeatTimerLock)
                {
                    // Recalculate and verify the heartbeat
                    double heartbeat = GetHeartbeatInterval();
                    // The interval is recomputed each beat because settings such as hold and
                    // sample time can change during LoadStatus.
                    if (heartBeatTimer.Interval != heartbeat)
                    {
                        heartBeatTimer.Stop();
                        heartBeatTimer.Interval = heartbeat;
                    }
                    // Reset the timer
                    try { heartBeatTimer.Start(); } catch (Exception) { /* Already started at this point */ }
                }
            }
            // Clock checking runs after the timer is rescheduled, so a slow or failing clock
            // update never delays the next heartbeat.
            CheckInstrumentClock();
        }

        /// <summary>
        /// Check to see if we need to update the instrument clock
        /// </summary>
        protected virtual void CheckInstrumentClock()
        {
            // Clock work is skipped while the instrument is unreachable; the offset from the last
            // successful read would be stale.
            if (!status.Communicating) { return; }
            // Check for instrument clock updates
            try
            {
                // The device clock is re-read at most every 30 minutes, or immediately when no
                // successful read has been recorded.
                if (!clockLastChecked.HasValue || Math.Abs((DateTimeOffset.Now - clockLastChecked.Value).TotalMinutes) >= 30)
                {
                    // Reload the current clock from instrument
                    this.LoadRealTimeClock();
                }
            }
            catch (Exception) { /* Nothing to do */ }
            lock (timerLock)
            {
                // If we are really off perform an instant clock update
                if (Math.Abs(instrumentClockOffset) >= instrumentClockOffsetMax * instrumentClockInstantUpdateMultiplier)
                {
                    UpdateClockEvent(null, null);
                    return;
                }
                // We are in a proper range so schedule an update
                if (!clockUpdateTimer.Enabled && Math.Abs(instrumentClockOffset) >= instrumentClockOffsetMax)
                {
                    // We will update the clock no more than once a day; if ClockUpdateTime has
                    // already passed today, the same time on the next day is used.
                    var timerInterval = (DateTimeOffset.Now.Date + this.ClockUpdateTime - DateTimeOffset.Now.DateTime).TotalMilliseconds;
                    if (timerInterval <= 0)
                    {
                        timerInterval += TimeSpan.FromDays(1).TotalMilliseconds;
                    }
                    clockUpdateTimer.Interval = timerInterval;
                    clockUpdateTimer.Start();
                }
            }
        }

        /// <summary>
        /// Event called to update instrument clock
        /// </summary>
        protected void UpdateClockEvent(object sender, System.Timers.ElapsedEventArgs args)
        {
            try
            {
                // The clock is re-read only after a successful update so instrumentClockOffset
                // reflects the corrected device time.
                if (this.UpdateClock())
                {
                    // Load the new clock
                    this.LoadRealTimeClock();
                }
            }
            catch (Exception e)
            {
                string message = $"Warning: Update Clock Event Exception: An error happened while trying to automatically update the clock for the device at location \"{settings.Location}\".\r\n{e}";
                logger.Log(message, LogType.Warn);
            }
            finally
            {
                lock (timerLock)
                {
                    // The one-shot timer is cleared under timerLock so CheckInstrumentClock can
                    // schedule a new update once this one has finished, even after a failure.
                    clockUpdateTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sends a standard message
        /// </summary>
        /// <param name="message">The format</param>
        /// <param name="args">Optional arguments</param>
        protected virtual void SendMessage(string message, params object[] args)
        {
            SendMessage(MessageType.Information, true, this.Structure, string.Format(message, args));
        }

        /// <summary>
        /// Override the GetSettingList with proper keys to fetch from our cache
        /// </summary>
        /// <returns>A key value pair list for Driver.Read</returns>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
        {
            return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>
            {
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Calibration Due Date",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(DateTimeOffset?),
                                s => { if (s != null) { settings.CalibrationDueDate = s as DateTimeOffset?; } return settings.CalibrationDueDate; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Running State",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(string),
                                 (s) =>
                                {
                                    if (s != null)
                                    {
                                        SetRunningState(s as string);
                                    }
                                    return GetRunningState();
                                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Users Enabled",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(bool?),
                                (s) => { if (s != null)
                                    {
                                        GalriNorDeviceStatus.UsersEnabled = s is bool ? (bool)s: false;
                                    }
                                    return GalriNorDeviceStatus.UsersEnabled;
                                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Firmware Version",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(string),
                                (s) => { if (s != null) { settings.FirmwareVersion = s as string; } return settings.FirmwareVersion; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Flow Rate",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(double?),
                                (s) => {  return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Flow Unit",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(string),
                                (s) => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Hold Time",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(uint?),
                                (s) => { if (s != null) { settings.HoldTime = s as uint?; } return settings.HoldTime; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Initial Delay",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(uint?),
                                (s) => { if (s != null) { settings.InitialDelay = s as uint?; } return settings.InitialDelay; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Location Number",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(int),
                                (s) => { if (s != null) { settings.Location = (int)s; } return settings.Location; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Model Name",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(string),
                                (s) => { if (s != null) { settings.ModelName = s as string; } return settings.ModelName; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Product Name",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(string),
                                (s) => { if (s != null) { settings.ProductName = s as string; } return settings.ProductName; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Record Count",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(int),
                                (s) => { if (s != null) { settings.RecordCount = (int)s; } return settings.RecordCount; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Sample Time",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(uint?),
                                (s) => { if (s != null) { settings.SampleTime = s as uint?; } return settings.SampleTime; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Serial Number",
                        new KeyValuePair<Type, Func<object, object>>
                        (typeof(string),
                            (s) => { if (s != null) { settings.SerialNumber = s as string; } return settings.SerialNumber; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("Remote Mode",
                    new KeyValuePair<Type, Func<object, object>>
                        (typeof(bool),
                            (s) => { if (s != null)
                                {
                                    GalriNorDeviceStatus.RemoteMode = s is bool ? (bool)s : false;
                                } return GalriNorDeviceStatus.RemoteMode; }))
            };
        }

        /// <summary>
        /// Overided the GetStatusSettingList to return a list of settings we are actually managing
        /// </summary>
        /// <returns>A list of settings we are actually managing</returns>
        private List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetStatusSettings()
        {
            return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>
            {
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("Running",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(bool?),
                                s => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("Sampling",
                    new KeyValuePair<Type, Func<object, object>>
                        (typeof(bool?),
                            s => { return null; })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                    ("New Data",
                        new KeyValuePair<Type, Func<object, object>>
                            (typeof(bool?),
                                s => { return null; }))
                    };
        }
    }
}
