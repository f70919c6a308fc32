/*
 * Drives one instrument through a driver over a Modbus connection. It grades devices by product
 * and model name, merges their settings with a setting cache, and starts, stops and reconfigures
 * them. Three timers with AutoReset off do the recurring work: Scan reads live samples and re-arms
 * itself, Heartbeat polls status and then checks the instrument clock, and the clock timer pushes
 * a corrected time. When a live read shows a gap since the previous record, a (from, to) pair is
 * queued, and a background task walks the device's record buffer to send the missing records.
 * Driver calls go through TalkToInstrument, which keeps the communicating flag, the failure count
 * and driver clearing in one place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using LORLEDOR.Cache.Instrument;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using ISetting = LORLEDOR.Core.ISetting;
using MessageType = LORLEDOR.Core.MessageType;

namespace LORLEDOR.Instrument.Class
{
    [System.Runtime.Serialization.DataContract]
    public class ModbusPoint : GenericPoint
    {
        #region Private Static Fields

        /// <summary>
        /// Product and model fragments checked by GetDeviceCompatibility. A key must appear in the
        /// upper-cased product name. A non-empty value must also appear in the model name for a
        /// full match, while an entry with an empty value can only give a partial match.
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("APC", "REMOTE"),
            new KeyValuePair<string, string>("APC", "HANDHELD"),
            new KeyValuePair<string, string>("VIABLE", ""),
            new KeyValuePair<string, string>("LPC", ""),
            new KeyValuePair<string, string>("LPC", "VERTEX50"),
            new KeyValuePair<string, string>("MUX", "")
        };

        #endregion Private Static Fields

        #region Protected Fields

        /// <summary>
        /// Clock value that UpdateClock refuses: a driver answer equal to 1970-01-01 00:00:00 is
        /// not counted as a successful update.
        /// </summary>
        protected readonly DateTime defaultUnixTime = new DateTime(1970, 1, 1, 0, 0, 0);
        /// <summary>
        /// Background task that drains bufferQueue. StartDataBufferDownloadWorker creates it once,
        /// and StartFullCacheDownload creates it again after it has completed or faulted.
        /// </summary>
        protected Task bufferWorker;
        /// <summary>
        /// Cancelled by Dispose and by the "Stop Data Buffer Download" command, which ends the
        /// worker loop. StartFullCacheDownload replaces the source when it is already cancelled.
        /// </summary>
        protected CancellationTokenSource dataBufferCancellationToken = new CancellationTokenSource();
        /// <summary>
        /// Fires once per start because AutoReset is off. CheckInstrumentClock arms it, and
        /// UpdateClockEvent disables it again when it finishes.
        /// </summary>
        protected readonly System.Timers.Timer clockUpdateTimer = new System.Timers.Timer();
        /// <summary>
        /// Scan waits on this monitor until the queued item has read the live samples or 15 seconds
        /// have passed.
        /// </summary>
        protected readonly object sampleLock = new object();
        /// <summary>
        /// Clock value last accepted from the driver by UpdateClock.
        /// </summary>
        protected DateTimeOffset? clockLastUpdated;
        /// <summary>
        /// Host time of the last successful clock read. A null value makes CheckInstrumentClock
        /// read the clock again and skips its test for a changed UTC offset.
        /// </summary>
        protected DateTimeOffset? clockLastChecked;
        /// <summary>
        /// Guards bufferQueue and the worker reference, and is the monitor the worker waits on.
        /// Code that enqueues a pair pulses it, so a waiting worker wakes before its 30-second
        /// timeout.
        /// </summary>
        protected readonly object bufferLock = new object();
        /// <summary>
        /// Monitor the buffer worker waits on while its low-priority queue item reads one buffered
        /// record.
        /// </summary>
        protected readonly object bufferSampleLock = new object();
        /// <summary>
        /// Held while a buffer index is written and samples are read. This keeps a live read from
        /// running between a buffer read's index write and its sample read.
        /// </summary>
        protected readonly object sampleIndexLock = new object();
        protected readonly object communicationLock = new object();
        /// <summary>
        /// Host time minus instrument time in seconds, set by LoadRealTimeClock; it is positive
        /// when the instrument lags. GetScanInterval subtracts it from the elapsed time, and
        /// CheckInstrumentClock compares its magnitude with instrumentClockOffsetMax.
        /// </summary>
        protected double instrumentClockOffset = 0;
        /// <summary>
        /// Pending buffer downloads as (from, to) pairs. From is the last known record time, or
        /// null for the whole buffer; to is the first record time after the gap. The worker reads a
        /// default pair (null, null) as nothing dequeued.
        /// </summary>
        protected ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>> bufferQueue = new ConcurrentQueue<KeyValuePair<DateTimeOffset?, DateTimeOffset?>>();
        /// <summary>
        /// Last device-options bitmap. It is set through SetDeviceOptions so that each option is
        /// mirrored into the extended settings.
        /// </summary>
        private IBitmap deviceOptions;
        /// <summary>
        /// Offset in seconds from which a clock update is scheduled. LoadSettings can replace it
        /// with the Instrument.Clock.InstrumentClockOffsetMaxSeconds configuration value.
        /// </summary>
        protected double instrumentClockOffsetMax = 10;
        /// <summary>
        /// An offset of at least instrumentClockOffsetMax times this value updates the clock at
        /// once instead of at ClockUpdateTime; with the defaults that is 10 × 6 = 60 seconds.
        /// </summary>
        protected int instrumentClockInstantUpdateMultiplier = 6;
        /// <summary>
        /// Counts consecutive Scan runs that found no new samples or failed. It selects between the
        /// retry, Normal and Unknown intervals and is reset after a successful read.
        /// </summary>
        protected int scanRetry = 0;

        #endregion Protected Fields

        #region Public Constructors

        public ModbusPoint() : base()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Last record handled by the buffer worker. ReadData uses its timestamp as the reference
        /// for buffer reads, and the worker clears it when a buffer read yields no record.
        /// </summary>
        public IDeviceRecord BufferRecord { get; set; }

        /// <summary>
        /// Returns the shared static table, so GetDeviceCompatibility reads it through an
        /// overridable property.
        /// </summary>
        public override IList<KeyValuePair<string, string>> SupportedProductModels => supportedProductModels;

        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Assigning this property goes through SetDeviceOptions, which also copies every option
        /// into the extended settings.
        /// </summary>
        protected virtual IBitmap DeviceOptions
        {
            get => deviceOptions;
            set => SetDeviceOptions(value);
        }

        /// <summary>
        /// Floor in milliseconds for every computed scan interval, and the fixed delay for the
        /// Missing and Retry scan types.
        /// </summary>
        protected virtual int scanMinimum => 1000;

        /// <summary>
        /// Kept as a bool entry named "Portable Mode" in the extended settings rather than in a
        /// field, so it is stored and restored with them. Both accessors create the entry with
        /// false when it is absent. The getter casts Data to bool, so the entry must hold a bool.
        /// </summary>
        protected virtual bool portableMode
        {
            get
            {
                var setting = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase));
                if (setting == null)
                {
                    setting = new DeviceSetting
                    {
                        Name = "Portable Mode",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = false
                    };
                    settings.ExtendedSettings.Add(setting);
                }

                return (bool)setting.Data;
            }
            set
            {
                var setting = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase));
                if (setting == null)
                {
                    setting = new DeviceSetting
                    {
                        Name = "Portable Mode",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = false
                    };
                    settings.ExtendedSettings.Add(setting);
                }

                setting.Data = value;
            }
        }

        #endregion Protected Properties

        #region Public Methods

        /// <summary>
        /// Disposes the driver while it is still referenced, then clears the references and stops
        /// and disposes both timers under their own locks. Cancelling the token at the end makes
        /// the buffer worker's loop exit.
        /// </summary>
        public override void Dispose()
        {
            Driver?.Dispose();
            SettingList = null;
            Structure = null;
            Connection = null;
            Driver = null;

            CachedInstrument = null;
            lock (timerLock)
            {
                scanTimer.Stop();
                scanTimer.Dispose();
            }

            lock (heartbeatTimerLock)
            {
                heartBeatTimer.Stop();
                heartBeatTimer.Dispose();
            }

            dataBufferCancellationToken.Cancel();
        }

        /// <summary>
        /// Reads the product and model names through the driver and grades them against
        /// SupportedProductModels. Product "apc remote" with model "handheld" upper-cases to APC
        /// and HANDHELD, which matches an APC entry with a model, so the result is Full. Product
        /// "LPC 110" with model "X" matches only by product, because the empty LPC value never
        /// counts, so the result is Partial. Missing or non-string names, and any exception, give
        /// None.
        /// </summary>
        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            var match = CompatibilityMatch.None;
            try
            {
                var productNameSetting = driver.Read("Product Name");
                var modelNameSetting = driver.Read("Model Name");
                if (productNameSetting == null || modelNameSetting == null)
                {
                    return match;
                }

                if (!(productNameSetting.Data is string productName) || !(modelNameSetting.Data is string modelName))
                {
                    return match;
                }

                // Keeps only the entries whose key occurs in the product name; the model test
                // below looks only at these entries.
                var classPM = SupportedProductModels.Where(pm =>
                {
                    return productName.Trim().ToUpper().Contains(pm.Key);
                });
                var productNameMatch = classPM.Any();
                var modelNameMatch = classPM.Any(pm =>
                {
                    {
                        return !string.IsNullOrEmpty(pm.Value) && modelName.Trim().ToUpper().Contains(pm.Value);
                    }
                });

                if (productNameMatch && modelNameMatch)
                {
                    match = CompatibilityMatch.Full;
                }
                else if (productNameMatch)
                {
                    match = CompatibilityMatch.Partial;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return match;
        }

        /// <summary>
        /// Initializes the driver in the current portable mode, loads the settings and reports the
        /// Device Status bitmap. The old value passed is null, so any readable status sends a
        /// message. It then restores the latest cached record timestamp, makes sure the buffer
        /// worker runs, and arms Scan with the short Missing interval if the device is already
        /// running or sampling. The heartbeat is started in the finally block, so it runs even when
        /// initialization throws.
        /// </summary>
        public override bool Initialize()
        {
            var retVal = false;
            int? newDeviceStatus = null;
            try
            {
                if (Driver != null)
                {
                    retVal = TalkToInstrument(() => Driver.Initialize(portableMode));

                    LoadSettings();
                    // Device Status as a raw integer, or null when it is not a bitmap, for the
                    // change report below.
                    newDeviceStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));
                }

                ProcessDeviceStatusChange(null, newDeviceStatus);

                try
                {
                    // Live reads compare new samples with this timestamp. A failure here is only
                    // logged, and the previous value is kept.
                    CurrentRecordTimestamp = GetLatestCachedRecordTimestamp();
                }
                catch (Exception exc)
                {
                    logger.Log($"Warning: There was a problem getting the current record for instrument: {settings.SerialNumber} at Location: {settings.Location}.\r\n{exc}", LogType.Warning);
                }

                status.Initialized = retVal;
                // Does nothing when a worker task already exists.
                StartDataBufferDownloadWorker();
                if (Driver != null)
                {
                    lock (timerLock)
                    {
                        if ((status.Sampling || status.Running) && !isStarted)
                        {
                            scanTimer.Interval = GetScanInterval(null, ScanType.Missing);
                            scanTimer.Start();
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (!heartBeatTimer.Enabled)
                {
                    heartBeatTimer.Start();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Wires the three timers and loads the cached settings. Call it once per instance: each
        /// call adds another Elapsed subscription, and each subscribed handler then runs on every
        /// tick. SettingList must be built before LoadSettingsFromCache, which derives the cache
        /// setting list from it. The clock timer's 1 ms interval is replaced before
        /// CheckInstrumentClock starts it.
        /// </summary>
        public override void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            ConfigurationProvider = configProvider;

            SettingList = GetSettingList();

            // AutoReset is off on all three timers, so each handler must re-arm its own timer;
            // Scan and Heartbeat do this explicitly.
            scanTimer.AutoReset = false;
            scanTimer.Elapsed += Scan;
            scanTimer.Stop();
            heartBeatTimer.AutoReset = false;
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Stop();
            clockUpdateTimer.AutoReset = false;
            clockUpdateTimer.Elapsed += UpdateClockEvent;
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
            LoadSettingsFromCache();
            // Set after the cached settings are loaded. The heartbeat stays stopped until
            // Initialize starts it.
            heartBeatTimer.Interval = GetHeartbeatInterval();
            heartBeatTimer.Stop();
        }

        /// <summary>
        /// Performs the same setup as the other Load overload, and the same call-once rule applies.
        /// </summary>
        public override void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            ConfigurationProvider = configProvider;

            SettingList = GetSettingList();

            scanTimer.AutoReset = false;
            scanTimer.Elapsed += Scan;
            scanTimer.Stop();
            heartBeatTimer.AutoReset = false;
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Stop();
            clockUpdateTimer.AutoReset = false;
            clockUpdateTimer.Elapsed += UpdateClockEvent;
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
            LoadSettingsFromCache();
            heartBeatTimer.Interval = GetHeartbeatInterval();
            heartBeatTimer.Stop();
        }

        /// <summary>
        /// The buffer-download stop is handled here by cancelling the worker token. Every other
        /// command, including the local and remote control commands, goes to the driver. Returns
        /// false when no driver is loaded.
        /// </summary>
        public override bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings)
        {
            if (Driver == null)
            {
                return false;
            }

            if (command.Equals("Stop Data Buffer Download", StringComparison.InvariantCultureIgnoreCase))
            {
                dataBufferCancellationToken.Cancel();
                return true;
            }

            return Driver.ProcessCommand(command, settings);
        }

        /// <summary>
        /// Saves to the cache, then copies the in-memory settings into the driver's setting objects
        /// and writes them in one batch. Times are held as whole seconds and sent as TimeSpan
        /// values, so a HoldTime of 90 becomes 00:01:30. The serial number must parse as uint and
        /// CalibrationDueDate must have a value, or this throws before anything is written to the
        /// device.
        /// </summary>
        public override bool SaveSettings()
        {
            // UpdateClock takes the same writeLock, so a settings write and a clock write cannot
            // overlap.
            lock (writeLock)
            {
                SaveCacheSettings();
                var serialNumberSetting = Driver.GetSetting("Serial Number");
                var productNameSetting = Driver.GetSetting("Product Name");
                var modelNameSetting = Driver.GetSetting("Model Name");
                var calibrationDueDateSetting = Driver.GetSetting("Calibration Due Date");
                var holdTimeSetting = Driver.GetSetting("Hold Time");
                var sampleTimeSetting = Driver.GetSetting("Sample Time");
                var initialDelaySetting = Driver.GetSetting("Initial Delay");
                var locationNumberSetting = Driver.GetSetting("Location Number");
                var sampleCycleSetting = Driver.GetSetting("Sample Cycle");

                serialNumberSetting.Data = settings.SerialNumber == null ? 0 : uint.Parse(settings.SerialNumber);
                productNameSetting.Data = settings.ProductName;
                modelNameSetting.Data = settings.ModelName;
                calibrationDueDateSetting.Data = settings.CalibrationDueDate.Value;
                // A null hold time or initial delay keeps the device's current value. A sample
                // time that is null or below 1 second also leaves the device value unchanged.
                holdTimeSetting.Data = settings.HoldTime == null ? holdTimeSetting.Data : new TimeSpan(0, 0, (int)settings.HoldTime.Value);
                sampleTimeSetting.Data = settings.SampleTime == null || settings.SampleTime < 1 ? sampleTimeSetting.Data : new TimeSpan(0, 0, (int)settings.SampleTime.Value);
                initialDelaySetting.Data = settings.InitialDelay == null ? initialDelaySetting.Data : new TimeSpan(0, 0, (int)settings.InitialDelay.Value);
                locationNumberSetting.Data = settings.Location;
                sampleCycleSetting.Data = settings.SampleCycles;

                var settingsToWrite = new List<ISetting>
                {
                    serialNumberSetting,
                    productNameSetting,
                    modelNameSetting,
                    calibrationDueDateSetting,
                    holdTimeSetting,
                    sampleTimeSetting,
                    initialDelaySetting,
                    locationNumberSetting,
                    sampleCycleSetting
                };

                // Each configured channel's enable bitmap is looked up by type and zero-padded id;
                // channel 7 of type Particle gives "Particle Channel 007 Enable". A bitmap joins
                // the batch only when its data or alarm flag differs from the channel settings.
                foreach (var c in structure.Channels)
                {
                    var setting = Driver.GetSetting($"{c.ChannelType} Channel {c.Id:000} Enable");
                    if (!(setting.Data is IBitmap enableBitmap))
                    {
                        continue;
                    }

                    if (enableBitmap.OptionEnabled("Data Enable") == c.Enabled && enableBitmap.OptionEnabled("Alarm Enable") == c.AlarmEnabled)
                    {
                        continue;
                    }

                    enableBitmap.SetOption("Data Enable", c.Enabled);
                    enableBitmap.SetOption("Alarm Enable", c.AlarmEnabled);
                    settingsToWrite.Add(setting);
                }

                // Returns true once the write call returns; a communication failure reaches the
                // caller as an exception from TalkToInstrument.
                TalkToInstrument(() => Driver.Write(settingsToWrite));
                return true;
            }
        }

        /// <summary>
        /// Under timerLock, first refreshes the status and the clock offset. If the device already
        /// runs, only a stopped scan timer is started. Otherwise a running scan is stopped, the
        /// device is started through the Repeater, and Scan is armed with the Normal interval.
        /// </summary>
        public override bool Start()
        {
            lock (timerLock)
            {
                TalkToInstrument<object>(() =>
                {
                    LoadStatus();
                    return null;
                });

                LoadRealTimeClock();
                if (status.Running || status.Sampling)
                {
                    if (!isStarted)
                    {
                        scanTimer.Interval = GetScanInterval(null, ScanType.Missing);
                        scanTimer.Start();
                    }
                }
                else
                {
                    if (isStarted)
                    {
                        scanTimer.Stop();
                    }

                    var repeater = new Repeater(repeatDelay, repeatIterations);
                    // The lambda throws when the device still reports neither running nor sampling
                    // after the start command, so that attempt counts as a failure for the
                    // Repeater.
                    if (!TalkToInstrument(() => repeater.Try(() =>
                    {
                        var retVal = Driver.Start(portableMode);
                        LoadStatus();
                        if (!status.Running && !status.Sampling)
                        {
                            throw new Exception($"Error: There was a problem starting the device at location \"{Structure.Settings.Location}\".");
                        }

                        return retVal;
                    })))
                    {
                        SendMessage("Time: {0} Location {1}: Start Failed.", DateTimeOffset.Now, settings.Location);
                        return false;
                    }

                    // The Normal interval needs HoldTime and SampleTime. When the sample time is
                    // unknown, settings are reloaded from the device, and any Device Status
                    // difference between before and after the reload is reported.
                    if (settings.SampleTime == null || settings.SampleTime < 1)
                    {
                        var currentStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));
                        LoadSettings();
                        var latestStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));

                        ProcessDeviceStatusChange(currentStatus, latestStatus);
                    }

                    scanTimer.Interval = GetScanInterval(null, ScanType.Normal);
                    scanTimer.Start();
                }
            }

            SendMessage("Time: {0} Location {1}: Started", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// Queues a (null, MaxValue) pair. This makes the worker walk the whole buffer from the
        /// highest record index downward, sending every record timestamped before the end value. A
        /// cancelled token is replaced first, because the worker loop exits as soon as cancellation
        /// is requested, and a finished or faulted worker is started again.
        /// </summary>
        public override bool StartFullCacheDownload()
        {
            lock (bufferLock)
            {
                if (dataBufferCancellationToken.IsCancellationRequested)
                {
                    dataBufferCancellationToken.Dispose();
                    dataBufferCancellationToken = new CancellationTokenSource();
                }

                if (bufferWorker.IsFaulted || bufferWorker.IsCompleted)
                {
                    if (bufferWorker.Status != TaskStatus.Running)
                    {
                        bufferWorker = null;
                        StartDataBufferDownloadWorker();
                    }
                }

                bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(null, DateTimeOffset.MaxValue));
                // Wakes a worker waiting on bufferLock now instead of after its 30-second timeout.
                Monitor.PulseAll(bufferLock);
                return true;
            }
        }

        /// <summary>
        /// Stops scanning before sending the stop command. Each attempt through the Repeater fails
        /// while the device still reports running or sampling.
        /// </summary>
        public override bool Stop()
        {
            bool retVal;
            lock (timerLock)
            {
                scanTimer.Stop();

                // Clearing the next sample time keeps Heartbeat from pausing for a sample that
                // will not come.
                settings.NextSampleTime = null;
                var repeater = new Repeater(repeatDelay, repeatIterations);
                retVal = TalkToInstrument(() => repeater.Try(() =>
                {
                    var result = Driver.Stop(portableMode);
                    LoadStatus();
                    if (status.Running || status.Sampling)
                    {
                        throw new Exception($"Error: There was a problem stopping the device at location \"{Structure.Settings.Location}\".");
                    }

                    return result;
                }));
            }

            if (!retVal)
            {
                SendMessage("Time: {0} Location {1}: Stop Failed.", DateTimeOffset.Now, settings.Location);
                return false;
            }

            SendMessage("Time: {0} Location {1}: Stopped", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// With no argument, asks the driver to update its clock; with a time, sets that time.
        /// Returns true only when the driver answers with a clock that is neither null nor the Unix
        /// epoch, and records that answer in clockLastUpdated.
        /// </summary>
        public override bool UpdateClock(DateTimeOffset? time = null)
        {
            lock (writeLock)
            {
                DateTimeOffset? clockTime = null;
                if (time == null)
                {
                    clockTime = TalkToInstrument(() => Driver.UpdateClock());
                }
                else
                {
                    clockTime = TalkToInstrument(() => Driver.SetClock((DateTimeOffset)time));
                }

                // Validate
                if (clockTime != null && !clockTime.Value.DateTime.Equals(defaultUnixTime))
                {
                    clockLastUpdated = clockTime;
                    return true;
                }
            }

            return false;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Applies one named setting. In portable mode every setting except an exact "Portable
        /// Mode" key is refused. Channel enable keys only change the matching entry in
        /// Structure.Channels; SaveSettings later writes them to the device through the enable
        /// bitmaps. All other keys go to the base class.
        /// </summary>
        protected override bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            var retVal = false;

            var key = setting.Key.ToUpper();

            // The key is upper-cased first. "Particle Channel 3 Alarm Enable" matches with group 1
            // PARTICLE, group 2 3 and group 3 ALARM; a group 3 of CHANNEL selects the data enable
            // flag instead.
            var enableRegex = new Regex("(PARTICLE|ANALOG) CHANNEL ([0-9]*) (ALARM|CHANNEL) ENABLE");
            var enableMatch = enableRegex.Match(key);
            var value = false;

            if (portableMode && !setting.Key.Equals("Portable Mode"))
            {
                return retVal;
            }

            if (enableMatch.Success)
            {
                var channelNumber = 0;
                if (!int.TryParse(enableMatch.Groups[2].Value, out channelNumber) || !bool.TryParse(setting.Value, out value))
                {
                    return retVal;
                }

                // Channel types are compared upper-cased, so a stored type "Particle" matches the
                // group PARTICLE. A channel that is not in the structure, or a value that is not
                // true or false, leaves everything unchanged.
                var channelSetting = structure.Channels.FirstOrDefault(c => c.ChannelType.ToUpper().Equals(enableMatch.Groups[1].Value) && c.Id.Equals(channelNumber));
                if (channelSetting == null)
                {
                    return retVal;
                }

                if (enableMatch.Groups[3].Value.Equals("ALARM"))
                {
                    channelSetting.AlarmEnabled = value;
                }
                else
                {
                    channelSetting.Enabled = value;
                }

                return retVal;
            }

            if (setting.Key.Equals("Portable Mode", StringComparison.InvariantCultureIgnoreCase) && bool.TryParse(setting.Value, out value))
            {
                retVal = PortableMode(value);
            }
            else
            {
                retVal = base.ChangeSetting(setting);
            }

            return retVal;
        }

        /// <summary>
        /// Picks the setting used to select a buffered record: "Record Number" when the device
        /// options enable "Display Data Record Using Index/Record", otherwise "Record Index".
        /// Options the driver does not hold are read from the device. Any exception, for example
        /// options data that is not a bitmap, falls back to "Record Index".
        /// </summary>
        protected virtual ISetting GetBufferIndexSetting()
        {
            try
            {
                var deviceOptions = Driver.GetSetting("Device Options");
                if (deviceOptions == null || deviceOptions.Data == null)
                {
                    deviceOptions = TalkToInstrument(() => Driver.Read("Device Options"));
                }
                var setting = deviceOptions is {} && ((IBitmap)deviceOptions.Data).OptionEnabled("Display Data Record Using Index/Record") ? "Record Number" : "Record Index";
                return Driver.GetSetting(setting);
            }
            catch (Exception)
            {
                return Driver.GetSetting("Record Index");
            }
        }

        /// <summary>
        /// Reads one buffered record. It initializes if needed, writes the index to the selected
        /// setting, and reads samples as a buffer read. The write and the read share
        /// sampleIndexLock, which ReadData takes again on the same thread, so a live read cannot
        /// reset the index between them.
        /// </summary>
        protected virtual IList<ISample> GetDataBufferSamples(int bufferIndex)
        {
            IList<ISample> samples = null;

            if (!status.Initialized)
            {
                status.Initialized = Initialize();
            }

            var setting = GetBufferIndexSetting();

            lock (sampleIndexLock)
            {
                if (setting != null)
                {
                    setting.Data = bufferIndex;
                    TalkToInstrument(() => Driver.Write(setting));
                }

                samples = ReadData(true);
            }

            return samples;
        }

        /// <summary>
        /// Rebuilds one bitmap from the cached name/value pairs, reversing the flattening done in
        /// ProcessSettingListForCache.
        /// </summary>
        protected virtual IBitmap GetBitmapSetting(string settingName, IEnumerable<InstrumentSettingKeyValue> settings)
        {
            return Bitmap.GetBitmapFromSettings(settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToArray(), settingName);
        }

        /// <summary>
        /// Returns the bitmap's raw integer, or null when the setting is null or its data is not a
        /// bitmap. ProcessDeviceStatusChange and ProcessDataStatusChange compare these integers.
        /// </summary>
        protected int? GetBitmapSettingData(ISetting setting)
        {
            int? retValue = null;
            if (setting == null)
            {
                return retValue;
            }

            if (!(setting.Data is IBitmap bitmap))
            {
                return retValue;
            }

            retValue = bitmap.Data;
            return retValue;
        }

        /// <summary>
        /// Maps each device setting name to a type and an accessor. Called with a value, an
        /// accessor stores it; called with null, it only returns the current value, which is how
        /// callers read the settings. "Device Status", "Flow Rate" and "Flow Unit" store nothing
        /// here, because LoadSettings reads them straight from the driver results. The Location
        /// Number and Record Count accessors unbox to int, so they must receive boxed ints.
        /// </summary>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
        {
            return new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>
            {
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Calibration Due Date", new KeyValuePair<Type, Func<object, object>>(typeof(DateTimeOffset?), s =>
                {
                    if (s != null)
                    {
                        settings.CalibrationDueDate = s as DateTimeOffset?;
                    }

                    return settings.CalibrationDueDate;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Device Status", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s =>
                {
                    return null;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Firmware Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                {
                    if (s != null)
                    {
                        settings.FirmwareVersion = s as string;
                    }

                    return settings.FirmwareVersion;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Flow Rate", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s =>
                {
                    return null;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Flow Unit", new KeyValuePair<Type, Func<object, object>>(typeof(Nullable), s =>
                {
                    return null;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Hold Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s =>
                {
                    if (s != null)
                    {
                        settings.HoldTime = s as uint?;
                    }

                    return settings.HoldTime;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Initial Delay", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s =>
                {
                    if (s != null)
                    {
                        settings.InitialDelay = s as uint?;
                    }

                    return settings.InitialDelay;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Location Number", new KeyValuePair<Type, Func<object, object>>(typeof(int), s =>
                {
                    if (s != null)
                    {
                        settings.Location = (int)s;
                    }

                    return settings.Location;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Model Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                {
                    if (s != null)
                    {
                        settings.ModelName = s as string;
                    }

                    return settings.ModelName;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Product Name", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                {
                    if (s != null)
                    {
                        settings.ProductName = s as string;
                    }

                    return settings.ProductName;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Register Map Version", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                {
                    if (s != null)
                    {
                        settings.ModbusRegisterMap = s as string;
                    }

                    return settings.ModbusRegisterMap;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Record Count", new KeyValuePair<Type, Func<object, object>>(typeof(int), s =>
                {
                    if (s != null)
                    {
                        settings.RecordCount = (int)s;
                    }

                    return settings.RecordCount;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Sample Time", new KeyValuePair<Type, Func<object, object>>(typeof(uint?), s =>
                {
                    if (s != null)
                    {
                        settings.SampleTime = s as uint?;
                    }

                    return settings.SampleTime;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Serial Number", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                {
                    if (s != null)
                    {
                        settings.SerialNumber = s as string;
                    }

                    return settings.SerialNumber;
                })),
                new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>> ("Device Options", new KeyValuePair<Type, Func<object, object>>(typeof(IBitmap), s =>
                {
                    if (s != null)
                    {
                        var bitmap = s as IBitmap;
                        DeviceOptions = bitmap;
                    }

                    return DeviceOptions;
                }))
            };
        }

        /// <summary>
        /// Builds the cache variant of the setting list. Flow Rate is dropped, Flow Unit becomes a
        /// "Flow" entry holding the formatted rate string, and "Slave Address" and "Portable Mode"
        /// are added. Every other device entry is kept unchanged.
        /// </summary>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
        {
            var settingList = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();
            foreach (var item in SettingList)
            {
                switch (item.Key)
                {
                    case "Flow Rate":
                        break;

                    case "Flow Unit":
                        settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Flow", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
                        {
                            if (s != null)
                            {
                                settings.FlowRate = s as string;
                            }

                            return settings.FlowRate;
                        })));
                        break;

                    default:
                        settingList.Add(item);
                        break;
                }
            }

            settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Slave Address", new KeyValuePair<Type, Func<object, object>>(typeof(string), s =>
            {
                if (s != null)
                {
                    settings.SlaveAddress = s as string;
                }

                return settings.SlaveAddress;
            })));

            // Assigning a bool to this entry goes through PortableMode, so restoring it from the
            // cache also sends the local or remote control command to the driver.
            settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Portable Mode", new KeyValuePair<Type, Func<object, object>>(typeof(bool), s =>
            {
                if (s != null && s is bool @bool)
                {
                    PortableMode(@bool);
                }

                return portableMode;
            })));
            return settingList;
        }

        /// <summary>
        /// Converts a driver channel into channel settings; any type containing "Analog" becomes
        /// Analog, and every other type becomes Particle. Label, units, enable flags and thresholds
        /// are copied only when present. Analog thresholds unbox as float and particle thresholds
        /// as uint before widening to double, so data boxed as another type throws
        /// InvalidCastException.
        /// </summary>
        protected virtual ChannelSettings GetChannelSettings(IChannel channel)
        {
            var settings = new ChannelSettings
            {
                ChannelType = channel.ChannelType.Contains("Analog") ? "Analog" : "Particle",
                Id = channel.Identifier,
                Name = channel.ChannelName
            };

            if (channel.Settings.ContainsKey("Data Type"))
            {
                var setting = channel.Settings["Data Type"].Data as string;
                settings.Label = setting;
            }

            if (channel.Settings.ContainsKey("Data Unit"))
            {
                var setting = channel.Settings["Data Unit"].Data as string;
                settings.Units = setting;
            }

            if (channel.Settings.ContainsKey("Enable"))
            {
                var enableBitmap = (IBitmap)channel.Settings["Enable"].Data;
                settings.AlarmEnabled = enableBitmap.OptionEnabled("Alarm Enable");
                settings.Enabled = enableBitmap.OptionEnabled("Data Enable");
            }

            if (channel.Settings.ContainsKey("Threshold Low"))
            {
                double threshold = channel.ChannelType.Contains("Analog") ? (float)channel.Settings["Threshold Low"].Data : (uint)channel.Settings["Threshold Low"].Data;
                settings.ThresholdLow = threshold;
            }

            if (channel.Settings.ContainsKey("Threshold High"))
            {
                double threshold = channel.ChannelType.Contains("Analog") ? (float)channel.Settings["Threshold High"].Data : (uint)channel.Settings["Threshold High"].Data;
                settings.ThresholdHigh = threshold;
            }

            return settings;
        }

        /// <summary>
        /// Lists the names of the data status options set on the sample, and returns null instead
        /// of an empty list when none are set.
        /// </summary>
        protected virtual List<string> GetSampleFaultList(ISample sample)
        {
            var retVal = new List<string>();
            foreach (var status in sample.DataStatus.Options)
            {
                if (sample.DataStatus.OptionEnabled(status.Key))
                {
                    retVal.Add(status.Key);
                }
            }

            return retVal.Count > 0 ? retVal : null;
        }

        /// <summary>
        /// Returns the next scan delay in milliseconds. Normal aims at the next sample: with
        /// HoldTime 5 and SampleTime 55 the interval is 60 s, and if the last sample was 20 s ago
        /// and the instrument lags 2 s, the delay is (60 − (20 − 2)) × 1000 = 42000. A result below
        /// scanMinimum or above the full interval falls back to a quarter interval, here 15000, but
        /// never below scanMinimum. Normal and Unknown need HoldTime and SampleTime, since .Value
        /// on a null nullable throws InvalidOperationException.
        /// </summary>
        protected virtual int GetScanInterval(DateTimeOffset? lastSample = null, ScanType scanType = ScanType.Unknown)
        {
            var retVal = scanMinimum;
            // Seconds elapsed since the last sample, or 0 when no sample time is given.
            var timeValue = (DateTimeOffset.Now - (lastSample ?? DateTimeOffset.Now)).TotalSeconds;
            switch (scanType)
            {
                case ScanType.Normal:
                    var sampleInterval = (settings.HoldTime.Value + settings.SampleTime.Value);
                    retVal = (int)((sampleInterval - (timeValue - instrumentClockOffset)) * 1000);
                    {
                        var intervalForSecond = sampleInterval * 1000;
                        if (retVal < scanMinimum || retVal > intervalForSecond)
                        {
                            var otherInterval = (int)(intervalForSecond / 4);
                            retVal = otherInterval < scanMinimum ? scanMinimum : otherInterval;
                        }

                        break;
                    }

                case ScanType.Missing:
                case ScanType.Retry:
                    retVal = scanMinimum;
                    break;

                case ScanType.Unknown:
                    retVal = (int)((settings.HoldTime.Value + settings.SampleTime.Value) * 1000 / 4);
                    break;
            }

            return retVal;
        }

        protected virtual IEnumerable<KeyValuePair<string, string>> GetSettingsFromBitmap(string settingName, IBitmap bitmap)
        {
            return Bitmap.GetSettingsFromBitmap(settingName, bitmap);
        }

        /// <summary>
        /// Polls the device status once per heartbeat and then checks the instrument clock. The
        /// timer is stopped first and re-armed in finally with any changed heartbeat interval, so
        /// polls never overlap. Gateway, timeout and driver exceptions are only logged. Other
        /// errors also mark the device as not communicating, count a failure and send a status
        /// message on the first consecutive failure.
        /// </summary>
        protected override void Heartbeat(object sender, ElapsedEventArgs args)
        {
            lock (heartbeatTimerLock)
            {
                heartBeatTimer.Stop();
            }

            // Wait till sample is read
            try
            {
                if (structure.Settings.NextSampleTime != null)
                {
                    var timeUntilNextSample = structure.Settings.NextSampleTime.Value - DateTimeOffset.Now;
                    // Pauses only when the next sample is due within the coming second. A sample
                    // due in 0.4 s gives a 500 ms sleep; a time already past or more than 1 s away
                    // gives none.
                    if (timeUntilNextSample.TotalSeconds is var totalSeconds && (totalSeconds <= 1 && totalSeconds >= 0))
                    {
                        Thread.Sleep((int)(timeUntilNextSample.TotalMilliseconds + 100));
                    }
                }
            }
            catch (Exception)
            {
                // Ignore.
            }

            try
            {
                var repeater = new Repeater(repeatDelay, repeatIterations);
                TalkToInstrument<object>(() => repeater.Try<object>(() =>
                {
                    LoadStatus();
                    return null;
                }));
            }
            catch (ModbusGatewayTargetException exc)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: The modbus gateway could not communicate with the instrument at location {settings.Location.ToString()}.\r\n{exc}", LogType.Warning);
            }
            catch (TimeoutException exc)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: A timeout occured trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{exc}", LogType.Warning);
            }
            catch (InstrumentDriverException exc)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: A driver error occurred while trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{exc}", LogType.Warning);
            }
            catch (Exception exc)
            {
                logger.Log($"Warning: Instrument Heartbeat Exception: An error occurred while trying to talk to the instrument at location {settings.Location.ToString()}.\r\n{exc}", LogType.Warning);
                status.Communicating = false;
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
            }
            finally
            {
                lock (heartbeatTimerLock)
                {
                    var hbInterval = GetHeartbeatInterval();
                    if (heartBeatTimer.Interval != hbInterval)
                    {
                        heartBeatTimer.Stop();
                        heartBeatTimer.Interval = hbInterval;
                    }

                    try
                    {
                        heartBeatTimer.Start();
                    }
                    catch (Exception)
                    {
                        // Ignore.
                    }
                }
            }

            // Runs after the heartbeat has been re-armed and outside the heartbeat lock.
            CheckInstrumentClock();
        }

        /// <summary>
        /// Loads the cached instrument and applies each cached setting through the cache setting
        /// list. Returns without changes when the instrument is not in the cache.
        /// </summary>
        protected override void LoadSettingsFromCache()
        {
            //  Read settings from cache
            using (var cacheService = settingFactory.CreateSettingCache())
            {
                var instrument = cacheService.SelectInstruments(Id).FirstOrDefault();
                if (instrument == null)
                {
                    return;
                }

                CachedInstrument = instrument;

                var settingList = GetCacheSettingList();
                var cachedSettings = instrument.InstrumentSetting.Settings.ToArray();
                // The bitmap test calls each accessor with null, which only returns its current
                // value. So a setting is rebuilt from all cached pairs only when it already holds
                // a bitmap; the others are matched by exact name and converted to the entry's
                // declared type.
                foreach (var setting in settingList)
                {
                    //  Assumes read setting is a bitmap
                    if (setting.Value.Value(null) is IBitmap)
                    {
                        setting.Value.Value(GetBitmapSetting(setting.Key, cachedSettings));
                    }
                    else
                    {
                        var cachedSetting = cachedSettings.FirstOrDefault(s => s.Name.Value == setting.Key);
                        if (cachedSetting != null)
                        {
                            var currSetting = ConvertSettingToObject(setting.Value.Key, cachedSetting.Value.Value);
                            setting.Value.Value(currSetting);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds or replaces, in Structure.Channels, every analog and particle channel whose enable
        /// bitmap has "Data Enable" set, matching existing entries by type and id. A replaced
        /// channel is removed and added again at the end. Channels with no enable setting, or with
        /// data disabled, are skipped, and any existing entry for them stays as it is.
        /// </summary>
        protected virtual void LoadChannelSettings()
        {
            var analogChannels = Driver.Channels.Where(c => c.ChannelName.StartsWith("Analog Channel")).Select(c => new
            {
                Channel = c,
                Enable = c.Settings.FirstOrDefault(s => s.Key == "Enable")
            }).ToArray();

            var particleChannels = Driver.Channels.Where(c => c.ChannelName.StartsWith("Particle Channel")).Select(c => new
            {
                Channel = c,
                Enable = c.Settings.FirstOrDefault(s => s.Key == "Enable")
            }).ToArray();

            foreach (var item in analogChannels)
            {
                // A missing Enable entry appears as the default pair; that case and a null setting
                // both give no bitmap, and the channel is skipped.
                var enableSetting = item.Enable.Equals(default(KeyValuePair<string, ISetting>)) || item.Enable.Value == null ? null : item.Enable.Value.Data as IBitmap;
                if (enableSetting == null || !enableSetting.OptionEnabled("Data Enable"))
                {
                    continue;
                }

                var channelSetting = GetChannelSettings(item.Channel);
                var currentSetting = Structure.Channels.FirstOrDefault(c => c.ChannelType == channelSetting.ChannelType && c.Id == channelSetting.Id);

                if (currentSetting != null)
                {
                    Structure.Channels.Remove(currentSetting);
                }

                Structure.Channels.Add(channelSetting);
            }

            foreach (var item in particleChannels)
            {
                var enableSetting = item.Enable.Equals(default(KeyValuePair<string, ISetting>)) || item.Enable.Value == null ? null : item.Enable.Value.Data as IBitmap;
                if (enableSetting == null || !enableSetting.OptionEnabled("Data Enable"))
                {
                    continue;
                }

                var channelSetting = GetChannelSettings(item.Channel);
                var currentSetting = Structure.Channels.FirstOrDefault(c => c.ChannelType == channelSetting.ChannelType && c.Id == channelSetting.Id);

                if (currentSetting != null)
                {
                    Structure.Channels.Remove(currentSetting);
                }

                Structure.Channels.Add(channelSetting);
            }
        }

        /// <summary>
        /// Reads the instrument clock and stores host minus instrument time; host 12:00:10 and
        /// instrument 12:00:00 give an offset of 10 s. When the clock cannot be read,
        /// clockLastChecked becomes null and the previous offset is kept.
        /// </summary>
        protected virtual void LoadRealTimeClock()
        {
            var clockSetting = TalkToInstrument(() => Driver.Read("Clock"));
            DateTimeOffset? rtClock = clockSetting is {} && clockSetting.Data != null ? (DateTimeOffset)clockSetting.Data : null;

            var computerTime = DateTimeOffset.Now;
            if (rtClock == null)
            {
                clockLastChecked = null;
                return;
            }

            clockLastChecked = computerTime;
            var timeSpan = computerTime - rtClock;
            instrumentClockOffset = timeSpan?.TotalSeconds ?? 0;
        }

        /// <summary>
        /// Reads every SettingList name from the device in one call and merges the result with the
        /// cache; an empty result changes nothing. For location, sample cycles, hold time, sample
        /// time and initial delay, the cached value wins unless portable mode is on, in which case
        /// the device value is used. These values, the slave address and the device options are set
        /// only when the instrument is in the cache. Identity, firmware, calibration, status and
        /// flow always come from the device, and the clock offset and channels are reloaded at the
        /// end.
        /// </summary>
        protected virtual void LoadSettings()
        {
            var settingNames = SettingList.Select(sl => sl.Key);
            var settingObjects = TalkToInstrument(() => Driver.Read(settingNames));
            if (settingObjects.Count < 1)
            {
                return;
            }

            using (var cacheService = settingFactory.CreateSettingCache())
            {
                var instrument = cacheService.SelectInstruments(Id).FirstOrDefault();
                if (instrument != null)
                {
                    CachedInstrument = instrument;
                    var cachedSettings = instrument.InstrumentSetting.Settings.ToArray();
                    var slaveAddress = cachedSettings.FirstOrDefault(s => s.Name.Value == "Slave Address");
                    if (slaveAddress != null)
                    {
                        settings.SlaveAddress = slaveAddress.Value.Value;
                    }

                    var locationSetting = cachedSettings.FirstOrDefault(s => s.Name.Value == "Location Number");
                    if (!portableMode && locationSetting != null && int.TryParse(locationSetting.Value.Value, out int locationCached))
                    {
                        settings.Location = locationCached;
                    }
                    else
                    {
                        settings.Location = settingObjects.ContainsKey("Location Number") ? (int)settingObjects["Location Number"].Data : 0;
                    }

                    var cycleSetting = cachedSettings.FirstOrDefault(s => s.Name.Value == "Sample Cycle");
                    if (!portableMode && cycleSetting != null && uint.TryParse(cycleSetting.Value.Value, out uint cycleCached))
                    {
                        settings.SampleCycles = cycleCached;
                    }
                    else
                    {
                        settings.SampleCycles = settingObjects.ContainsKey("Sample Cycle") ? (uint)settingObjects["Sample Cycle"].Data : 0;
                    }

                    var holdTimeSetting = cachedSettings.FirstOrDefault(s => s.Name.Value == "Hold Time");
                    if (!portableMode && holdTimeSetting != null && uint.TryParse(holdTimeSetting.Value.Value, out uint intervalCached))
                    {
                        settings.HoldTime = intervalCached;
                    }
                    else
                    {
                        // Device times arrive as TimeSpan values and are stored as whole seconds,
                        // so 00:01:30 becomes 90.
                        settings.HoldTime = !settingObjects.ContainsKey("Hold Time") ? null : (uint)((TimeSpan)settingObjects["Hold Time"].Data).TotalSeconds;
                    }

                    var sampleTimeSetting = cachedSettings.FirstOrDefault(s => s.Name.Value == "Sample Time");
                    if (!portableMode && sampleTimeSetting != null && uint.TryParse(sampleTimeSetting.Value.Value, out intervalCached))
                    {
                        settings.SampleTime = intervalCached;
                    }
                    else
                    {
                        settings.SampleTime = !settingObjects.ContainsKey("Sample Time") ? null : (uint)((TimeSpan)settingObjects["Sample Time"].Data).TotalSeconds;
                    }

                    var initialDelaySetting = cachedSettings.FirstOrDefault(s => s.Name.Value == "Initial Delay");
                    if (!portableMode && initialDelaySetting != null && uint.TryParse(initialDelaySetting.Value.Value, out intervalCached))
                    {
                        settings.InitialDelay = intervalCached;
                    }
                    else
                    {
                        settings.InitialDelay = !settingObjects.ContainsKey("Initial Delay") ? null : (uint)((TimeSpan)settingObjects["Initial Delay"].Data).TotalSeconds;
                    }

                    LoadDeviceOptions(cachedSettings, settingObjects);
                }
            }

            settings.SerialNumber = settingObjects.ContainsKey("Serial Number") ? settingObjects["Serial Number"].Data.ToString() : null;
            settings.ProductName = settingObjects.ContainsKey("Product Name") ? settingObjects["Product Name"].Data.ToString() : null;
            settings.ModelName = settingObjects.ContainsKey("Model Name") ? settingObjects["Model Name"].Data.ToString() : null;
            settings.RecordCount = settingObjects.ContainsKey("Record Count") ? (int)settingObjects["Record Count"].Data : 0;
            // Firmware and register map versions are kept only when they parse as unsigned
            // integers; otherwise the previous value stays.
            if (settingObjects.ContainsKey("Firmware Version"))
            {
                var currFirmware = settingObjects["Firmware Version"];
                if (currFirmware.Data != null)
                {
                    if (uint.TryParse(currFirmware.Data.ToString(), out uint firmware))
                    {
                        settings.FirmwareVersion = firmware.ToString();
                    }
                }
            }

            if (settingObjects.ContainsKey("Register Map Version") && settingObjects["Register Map Version"].Data != null)
            {
                if (uint.TryParse(settingObjects["Register Map Version"].Data.ToString(), out uint mapVersion))
                {
                    settings.ModbusRegisterMap = mapVersion.ToString();
                }
            }

            settings.CalibrationDueDate = !settingObjects.ContainsKey("Calibration Due Date") ? null : (DateTimeOffset)settingObjects["Calibration Due Date"].Data;

            var bitmap = settingObjects.ContainsKey("Device Status") ? (IBitmap)settingObjects["Device Status"].Data : null;
            if (bitmap != null)
            {
                status.Running = bitmap.OptionEnabled("Running");
                status.Sampling = bitmap.OptionEnabled("Sampling");
                status.NewData = bitmap.OptionEnabled("New Data");
            }

            // The raw flow rate is divided by 100 and shown with two decimals before the unit, so
            // 2832 with unit U becomes "28.32 U".
            var flowUnit = settingObjects.ContainsKey("Flow Unit") ? settingObjects["Flow Unit"].Data.ToString() : null;
            var flowRate = settingObjects.ContainsKey("Flow Rate") ? (uint)settingObjects["Flow Rate"].Data : 0;
            settings.FlowRate = $"{flowRate / 100.0:0.00} {flowUnit}";
            // A configuration value that parses as a double replaces instrumentClockOffsetMax;
            // otherwise the current limit is kept.
            if (ConfigurationProvider != null && ConfigurationProvider.ContainsKey("Instrument.Clock.InstrumentClockOffsetMaxSeconds"))
            {
                var offsetMaxStr = ConfigurationProvider["Instrument.Clock.InstrumentClockOffsetMaxSeconds"];

                if (double.TryParse(offsetMaxStr, out var clockOffsetMax))
                {
                    instrumentClockOffsetMax = clockOffsetMax;
                }
            }

            LoadRealTimeClock();

            LoadChannelSettings();
        }

        /// <summary>
        /// Reads the status, plus the location and timing fields in portable mode, and compares the
        /// results with the values the driver held before the read. A different serial number means
        /// another device answered, so the driver is cleared and the method runs again. A changed
        /// location or timing value reloads the settings, saves them to the cache, reports a status
        /// change and runs again. Otherwise it updates the running, sampling and new-data flags,
        /// arms Scan if needed, syncs the status list and reports any Device Status change.
        /// </summary>
        protected virtual void LoadStatus()
        {
            var oldStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));

            var oldSerialNumber = Driver.GetSetting("Serial Number");
            var oldSerialNumberAsUint = oldSerialNumber is {} && oldSerialNumber.Data != null ? (uint?)oldSerialNumber.Data : null;

            var oldLocationNumber = Driver.GetSetting("Location Number");
            var oldLocationNumberAsInt = oldLocationNumber is {} && oldLocationNumber.Data != null ? (int?)oldLocationNumber.Data : null;

            var oldSampleTime = Driver.GetSetting("Sample Time");
            var oldSampleTimeAsTimeSpan = oldSampleTime is {} && oldSampleTime.Data != null ? (TimeSpan?)oldSampleTime.Data : null;

            var oldHoldTime = Driver.GetSetting("Hold Time");
            var oldHoldTimeAsTimeSpan = oldHoldTime is {} && oldHoldTime.Data != null ? (TimeSpan?)oldHoldTime.Data : null;

            var oldInitialDelay = Driver.GetSetting("Initial Delay");
            var oldInitialDelayAsTimeSpan = oldInitialDelay is {} && oldInitialDelay.Data != null ? (TimeSpan?)oldInitialDelay.Data : null;

            // Outside portable mode only the status and serial number are read, so the comparison
            // of location and timing below never fires. A new value that is null never counts as a
            // change.
            string[] statusFields = portableMode ? new[] { "Device Status", "Serial Number", "Location Number", "Sample Time", "Hold Time", "Initial Delay" } : new[] { "Device Status", "Serial Number" };
            var readObjects = TalkToInstrument(() => Driver.Read(statusFields));
            var newStatus = readObjects["Device Status"];

            var newSerialNumberAsUint = readObjects.ContainsKey("Serial Number") ? readObjects["Serial Number"].Data as uint? : null;
            var newLocationNumberAsInt = readObjects.ContainsKey("Location Number") ? readObjects["Location Number"].Data as int? : null;
            var newSampleTimeAsTimeSpan = readObjects.ContainsKey("Sample Time") ? readObjects["Sample Time"].Data as TimeSpan? : null;
            var newHoldTimeAsTimeSpan = readObjects.ContainsKey("Hold Time") ? readObjects["Hold Time"].Data as TimeSpan? : null;
            var newInitialDelayAsTimeSpan = readObjects.ContainsKey("Initial Delay") ? readObjects["Initial Delay"].Data as TimeSpan? : null;
            //  Check if device is still responding as we expect.
            if (newSerialNumberAsUint != oldSerialNumberAsUint)
            {
                Driver = null; //  Hit a device and it's not responding as we expect
                LoadStatus();
                return;
            }

            if ((newLocationNumberAsInt != null && newLocationNumberAsInt != oldLocationNumberAsInt) ||
                (newSampleTimeAsTimeSpan != null && newSampleTimeAsTimeSpan != oldSampleTimeAsTimeSpan) ||
                (newHoldTimeAsTimeSpan != null && newHoldTimeAsTimeSpan != oldHoldTimeAsTimeSpan) ||
                (newInitialDelayAsTimeSpan != null && newInitialDelayAsTimeSpan != oldInitialDelayAsTimeSpan))
            {
                // The device's new values reach the cache before the status is read again.
                LoadSettings();
                SaveCacheSettings();
                SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                LoadStatus();
                return;
            }

            var newStatusAsUInt = GetBitmapSettingData(newStatus);
            var newStatusBitmap = (IBitmap)newStatus.Data;
            status.Running = newStatusBitmap.OptionEnabled("Running");
            status.Sampling = newStatusBitmap.OptionEnabled("Sampling");
            status.NewData = newStatusBitmap.OptionEnabled("New Data");

            // Arms Scan with the Missing interval when the device runs but Scan is not started,
            // and only once hold and sample time are known.
            lock (timerLock)
            {
                if (!isStarted)
                {
                    if ((status.Running || status.Sampling) && settings.SampleTime != null && settings.HoldTime != null)
                    {
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Missing);
                        scanTimer.Start();
                    }
                }
            }

            // Mirrors six flags into StatusList. A flag that is set is added once, and a flag that
            // clears is removed, so the list never holds duplicates.
            foreach (var item in new List<KeyValuePair<string, bool>>
            {
                new KeyValuePair<string, bool>("Device Error", newStatusBitmap.OptionEnabled("Device Error")), new KeyValuePair<string, bool>("Purge", newStatusBitmap.OptionEnabled("Purge")), new KeyValuePair<string, bool>("Stirrer", newStatusBitmap.OptionEnabled("Stirrer")), new KeyValuePair<string, bool>("Slide", newStatusBitmap.OptionEnabled("Slide")), new KeyValuePair<string, bool>("Last Cycle", newStatusBitmap.OptionEnabled("Last Cycle")), new KeyValuePair<string, bool>("Pausing", newStatusBitmap.OptionEnabled("Pausing"))
            })
            {
                var cachedItem = status.StatusList.FirstOrDefault(i => i.Key == item.Key);
                var itemExists = !cachedItem.Equals(default(KeyValuePair<string, bool>));

                if (item.Value && !itemExists)
                {
                    status.StatusList.Add(item);
                }
                else if (!item.Value && itemExists)
                {
                    status.StatusList.Remove(cachedItem);
                }
            }

            ProcessDeviceStatusChange(oldStatus, newStatusAsUInt);
        }

        /// <summary>
        /// The cached bitmap takes priority; the device's own Device Options bitmap is used only
        /// when the cache has none.
        /// </summary>
        protected virtual void LoadDeviceOptions(IEnumerable<InstrumentSettingKeyValue> cacheSettings, IEnumerable<KeyValuePair<string, ISetting>> instrumentSettings)
        {
            var deviceOptions = GetBitmapSetting("Device Options", cacheSettings);
            if (deviceOptions != null)
            {
                DeviceOptions = deviceOptions;
            }
            else
            {
                var setting = instrumentSettings.FirstOrDefault(s => s.Key.Equals("Device Options"));
                var bitmap = setting.Value == null ? null : setting.Value.Data as IBitmap;
                DeviceOptions = bitmap;
            }
        }

        /// <summary>
        /// Stores the flag in the extended settings, sends EnableLocalControl or
        /// EnableRemoteControl to the driver, and returns the driver's result.
        /// </summary>
        protected virtual bool PortableMode(bool enable)
        {
            portableMode = enable;
            return Driver.ProcessCommand(enable ? "EnableLocalControl" : "EnableRemoteControl", Enumerable.Empty<KeyValuePair<string, string>>());
        }

        /// <summary>
        /// Turns setting values into cache strings. Null values are skipped, bitmaps expand into
        /// one pair per option through Bitmap.GetSettingsFromBitmap, and every other value uses
        /// ToString.
        /// </summary>
        protected virtual IList<KeyValuePair<string, string>> ProcessSettingListForCache(IEnumerable<KeyValuePair<string, object>> settings)
        {
            var retVal = new List<KeyValuePair<string, string>>();
            foreach (var item in settings)
            {
                if (!(item.Value is IBitmap bitmap))
                {
                    if (item.Value != null)
                    {
                        retVal.Add(new KeyValuePair<string, string>(item.Key, item.Value.ToString()));
                    }

                    continue;
                }

                foreach (var bitmapOption in Bitmap.GetSettingsFromBitmap(item.Key, bitmap))
                {
                    retVal.Add(bitmapOption);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes every cache setting for this instrument and commits once at the end. The
        /// connection reference is refreshed from the cache first: by its id when a connection is
        /// set, otherwise from the cached instrument.
        /// </summary>
        protected override void SaveCacheSettings()
        {
            using (var cacheService = settingFactory.CreateSettingCache())
            {
                var instrument = cacheService.SelectInstruments(Id).FirstOrDefault();

                var instrumentSettings = instrument?.InstrumentSetting.Settings.Select(s => new KeyValuePair<string, string>(s.Name.Value, s.Value.Value)).ToList();

                var cachedSettings = GetCacheSettingList();

                var connection = Connection == null ? instrument?.Connection : cacheService.SelectConnections(Connection.Id).FirstOrDefault();
                Connection = connection;
                IList<KeyValuePair<string, string>> settingList = null;
                try
                {
                    // Each accessor is called with null, which returns its value without changing
                    // it.
                    settingList = ProcessSettingListForCache(cachedSettings.Select(s => new KeyValuePair<string, object>(s.Key, s.Value.Value(null))));
                }
                catch (Exception exc)
                {
                    logger.Log($"Error: There was a problem saving instrument settings for the device at location \"{settings.Location}\".\r\n{exc}", LogType.Error);
                }

                foreach (var setting in settingList)
                {
                    cacheService.UpdateInstrumentSetting(Id, setting.Key, setting.Value);
                }

                cacheService.Commit();
            }
        }

        /// <summary>
        /// Reads live samples for one scan and re-arms the timer. The read runs as a high-priority
        /// item on the driver connection while this thread waits on sampleLock for at most 15 s.
        /// Monitor.Wait releases the lock, so the item can pulse it when done, and an exception
        /// inside the item is captured and rethrown here. New samples are processed, sent, and
        /// checked against the previous data status.
        /// </summary>
        protected virtual void Scan(object sender, ElapsedEventArgs args)
        {
            lock (timerLock)
            {
                //  Stop the timer from automatically executing.
                scanTimer.Stop();
                try
                {
                    if (!status.Initialized)
                    {
                        status.Initialized = Initialize();
                    }

                    // Data Status as held before the read; it is compared with the value after the
                    // read to detect a data status change.
                    var dataStatus = GetBitmapSettingData(Driver.GetSetting("Data Status"));

                    //  Try to read samples.
                    IList<ISample> samples = null;
                    Exception tempException = null;
                    lock (sampleLock)
                    {
                        var itemTimeout = 15000;
                        var item = new QueueItem(() =>
                        {
                            try
                            {
                                samples = ReadData(false);
                            }
                            catch (Exception exc)
                            {
                                tempException = exc;
                                samples = null;
                            }
                            finally
                            {
                                //  Wake up waiting thread after the element (just in case no elements are in queue).
                                lock (sampleLock)
                                {
                                    Monitor.PulseAll(sampleLock);
                                }
                            }
                        }, itemTimeout);

                        Driver.ConnectionHighPriorityEnQueue(item);
                        // If the item has not finished within 15 s, this thread continues with
                        // samples still null and the scan counts as empty.
                        Monitor.Wait(sampleLock, itemTimeout);
                    }

                    if (tempException != null)
                    {
                        throw tempException;
                    }

                    var newDataStatus = GetBitmapSettingData(Driver.GetSetting("Data Status"));

                    //  Determine if any new samples were found.
                    if (samples == null || samples.Count < 1)
                    {
                        // Empty reads retry after scanMinimum up to three times. After that, a
                        // running device goes back to the Normal interval, while an idle device is
                        // left unscheduled with the counter reset.
                        if (scanRetry < 3)
                        {
                            scanRetry++;
                            scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Retry);
                            scanTimer.Start();
                        }
                        else if (status.Sampling || status.Running)
                        {
                            scanRetry++;
                            scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Normal);
                            scanTimer.Start();
                        }
                        else
                        {
                            scanRetry = 0;
                        }
                    }
                    else
                    {
                        scanRetry = 0;
                        // The first sample's time anchors the Normal interval computed next.
                        settings.LastSampleTime = samples[0].Timestamp;
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Normal);
                        scanTimer.Start();
                        // The next sample is expected SampleTime plus HoldTime seconds after the
                        // last one; 55 + 5 puts it 60 s later.
                        settings.NextSampleTime = settings.LastSampleTime.Value.AddSeconds((double)(settings.SampleTime + settings.HoldTime));
                        var currentData = ProcessSamples(samples);

                        //  Process data
                        CurrentRecordTimestamp = currentData.TimeStamp;

                        SendSample(currentData);
                        ProcessDataStatusChange(dataStatus, newDataStatus);
                    }
                }
                catch (ModbusGatewayTargetException exc)
                {
                    // Gateway and timeout failures are only logged; these two branches do not
                    // re-arm the timer.
                    logger.Log($"Warning: Instrument Scan Exception: The modbus gateway could not communicate with the instrument.\r\n{exc.ToString()}", LogType.Warning);
                }
                catch (TimeoutException exc)
                {
                    logger.Log($"Warning: Instrument Scan Exception: Could not open the socket.\r\n{exc.ToString()}", LogType.Warning);
                }
                catch (Exception exc)
                {
                    // Because of the post-increment, other errors re-arm with the Unknown interval
                    // while the count before the increment is 0 through 4, then scheduling stops.
                    if (scanRetry++ < 5)
                    {
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Unknown);
                        scanTimer.Start();
                    }

                    logger.Log($"Warning: Instrument Scan Exception:\r\n{exc.ToString()}", LogType.Warning);
                }
            }
        }

        private void DataBufferDownloadWorker()
        {
            while (!dataBufferCancellationToken.IsCancellationRequested)
            {
                KeyValuePair<DateTimeOffset?, DateTimeOffset?> queueRecord;
                lock (bufferLock)
                {
                    if (!bufferQueue.TryDequeue(out queueRecord))
                    {
                        if (status.Buffering)
                        {
                            status.Buffering = false;
                            SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                        }

                        Monitor.Wait(bufferLock, 30000);
                    }
                    else if (!status.Buffering)
                    {
                        status.Buffering = true;
                        SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                    }
                }

                while (!queueRecord.Equals(default(KeyValuePair<DateTimeOffset?, DateTimeOffset?>)) && !dataBufferCancellationToken.IsCancellationRequested)
                {
                    var fullBufferRead = true;

                    var count = Driver == null ? null : Driver.GetSetting("Record Count");
                    var index = 0;
                    var originalCount = -1;
                    var errorCount = 0;

                    IDeviceRecord record = null;
                    if (count != null)
                    {
                        count = TalkToInstrument(() => Driver.Read(count));
                        if (count.Data != null)
                        {
                            originalCount = (int)count.Data;
                            index = originalCount - 1;
                            do
                            {
                                if (index < 0)
                                {
                                    break;
                                }

                                //  Read buffer data
                                IList<ISample> tempSamples = null;
                                Exception tempException = null;
                                try
                                {
                                    lock (bufferSampleLock)
                                    {
                                        var itemTimeout = 15000;
                                        var item = new QueueItem(() =>
                                        {
                                            try
                                            {
                                                tempSamples = GetDataBufferSamples(index--);
                                            }
                                            catch (Exception exc)
                                            {
                                                tempException = exc;
                                                tempSamples = null;
                                            }
                                            finally
                                            {
                                                //  Wake up waiting thread after the element (just in case no elements are in queue).
                                                lock (bufferSampleLock)
                                                {
                                                    Monitor.PulseAll(bufferSampleLock);
                                                }
                                            }
                                        }, itemTimeout);

                                        Driver.ConnectionLowPriorityEnQueue(item);
                                        Monitor.Wait(bufferSampleLock, itemTimeout);
                                    }

                                    if (tempException != null)
                                    {
                                        throw tempException;
                                    }

                                    if (tempSamples == null || tempSamples.Count < 1)
                                    {
                                        record = null;
                                    }
                                    else
                                    {
                                        record = ProcessSamples(tempSamples);
                                        record.Type = SampleType.Buffer.ToString();
                                    }
                                }

                                catch (ModbusGatewayTargetException exc)
                                {
                                    logger.Log($"Warning: Data Buffer Download Exception: The modbus gateway could not communicate with the instrument.\r\n{exc.ToString()}", LogType.Warning);

                                    index++;
                                }
                                catch (TimeoutException exc)
                                {
                                    logger.Log($"Warning: Data Buffer Download Exception: Could not open the socket.\r\n{exc.ToString()}", LogType.Warning);

                                    index++;
                                }
                                catch (Exception exc)
                                {
                                    logger.Log($"Warning: Data Buffer Download Exception:\r\n{exc.ToString()}", LogType.Warning);

                                    index++;
                                    if (errorCount > 5)
                                    {
                                        break;
                                    }
                                }

                                if (record == null)
                                {
                                    errorCount++;
                                    BufferRecord = null;
                                    continue;
                                }

                                errorCount = 0;
                                //  Check if we are over lapping data in our cache.  If so, break out.
                                if (queueRecord.Key != null && record.TimeStamp < queueRecord.Key)
                                {
                                    break;
                                }

                                if (queueRecord.Key == null || record.TimeStamp > queueRecord.Key)
                                {
                                    //  Check the gap
                                    if (record.TimeStamp < queueRecord.Value)
                                    {
                                        //  Client takes care of calculating missing time.
                                        BufferRecord = record;
                                        SendSample(record);
                                        BufferRecord = record;
                                        record = null;
                                        continue;
                                    }
                                }

                                //  Check if we should break out.
                                if (queueRecord.Key != null && record.TimeStamp.Equals(queueRecord.Key))
                                {
                                    break;
                                }

                                BufferRecord = record;
                                record = null;
                            }
                            while (commFailureCount < commFailureThreshold && fullBufferRead && !dataBufferCancellationToken.IsCancellationRequested);

                            //  Get next tuple and see if we are finished with the download.
                            bufferQueue.TryDequeue(out queueRecord);
                        }
                    }
                }

                if (dataBufferCancellationToken.IsCancellationRequested && status.Buffering)
                {
                    status.Buffering = false;
                    SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
            }
        }

        /// <summary>
        /// Keeps the bitmap and mirrors each option as a bool extended setting in the "Device
        /// Options" group. The entry, with a generated description, is created the first time an
        /// option name appears; after that only its value is updated.
        /// </summary>
        protected virtual void SetDeviceOptions(IBitmap deviceOptions)
        {
            this.deviceOptions = deviceOptions;
            foreach (var option in this.deviceOptions.Options)
            {
                var optionSetting = settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals(option.Key) && s.Grouping == "Device Options");
                if (optionSetting == null)
                {
                    //  Add the setting to extended properties
                    optionSetting = new DeviceSetting
                    {
                        Name = option.Key,
                        Description = $"The \"{option.Key}\" setting in device options.",
                        Grouping = "Device Options",
                        DataType = typeof(bool).ToString()
                    };
                    settings.ExtendedSettings.Add(optionSetting);
                }

                optionSetting.Data = this.deviceOptions.OptionEnabled(option.Key);
            }
        }

        /// <summary>
        /// Runs a clock update and, when it succeeds, reads the clock again so
        /// instrumentClockOffset reflects the new time. Failures are logged. The timer is always
        /// disabled at the end, which lets CheckInstrumentClock schedule it again, because
        /// CheckInstrumentClock arms only a disabled timer.
        /// </summary>
        protected void UpdateClockEvent(object sender, ElapsedEventArgs args)
        {
            try
            {
                if (UpdateClock())
                {
                    LoadRealTimeClock();
                }
            }
            catch (Exception exc)
            {
                var msg = $"Warning: Update Clock Event Exception: An error happened while trying to automatically update the clock for the device at location \"{settings.Location}\".\r\n{exc}";
                logger.Log(msg, LogType.Warning);
            }
            finally
            {
                lock (timerLock)
                {
                    clockUpdateTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Reports whether the step between two live sample times suggests missed records. A
        /// missing new time means no gap, and a first sample with no old time always counts as a
        /// gap. Otherwise, with SampleTime 55 and HoldTime 5, the limit is 1.25 × 60 = 75 s: a step
        /// of 80 s is a gap and a step of 60 s is not. A step under one whole second returns false.
        /// </summary>
        protected virtual bool PossibleDataGap(DateTimeOffset? oldTimestamp, DateTimeOffset? newTimestamp)
        {
            if (newTimestamp == null)
            {
                return false;
            }

            if (oldTimestamp == null && newTimestamp != null)
            {
                return true;
            }

            if ((long)(((DateTimeOffset)newTimestamp).Subtract((DateTimeOffset)oldTimestamp)).TotalSeconds == 0)
            {
                return false;
            }

            var sampleTime = settings.SampleTime ?? 0;
            var holdTime = settings.HoldTime ?? 0;
            var warmUp = settings.InitialDelay ?? 0;

            if (((DateTimeOffset)newTimestamp - (DateTimeOffset)oldTimestamp).TotalSeconds >= 1.25 * (holdTime + sampleTime))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds one record from a set of samples. The first sample sets the timestamp, location
        /// and sample time. Each sample becomes a channel entry only when Structure has that
        /// channel type and id enabled; the rest are dropped. Returns null for null or empty input.
        /// </summary>
        protected virtual IDeviceRecord ProcessSamples(IEnumerable<ISample> samples)
        {
            if (samples == null || samples.Count() < 1)
            {
                return null;
            }

            var deviceRecord = new DeviceRecord
            {
                InstrumentSettings = settings,
                InstrumentStatus = status
            };
            foreach (var sample in samples)
            {
                if (deviceRecord.TimeStamp == null)
                {
                    deviceRecord.TimeStamp = sample.Timestamp;
                    deviceRecord.Location = sample.Location;
                    deviceRecord.SampleTime = sample.SampleTime;
                }

                var channelSetting = Structure.Channels.FirstOrDefault(c => c.ChannelType == sample.ChannelType && c.Id == sample.ChannelNumber && c.Enabled);
                if (channelSetting == null)
                {
                    continue;
                }

                var recordChannel = new ChannelRecord
                {
                    Id = sample.ChannelNumber,
                    ChannelType = sample.ChannelType,
                    AlarmStatus = sample.InAlarm.ToString(),
                    Value = sample.Data.ToString(),
                    Settings = channelSetting,
                    Label = channelSetting.Label,
                    FaultList = GetSampleFaultList(sample)
                };

                deviceRecord.Channels.Add(recordChannel);
            }

            return deviceRecord;
        }

        /// <summary>
        /// Reads the current sample set and decides whether it is new. A live read first writes the
        /// buffer index back to -1 when a buffer read left another value, and compares against
        /// CurrentRecordTimestamp; a buffer read compares against BufferRecord. Returns null when
        /// the driver gives nothing, or, for a live read, when the timestamp is missing or in the
        /// same whole second as the reference. A live read that PossibleDataGap flags queues a
        /// (reference, new) pair for the buffer worker.
        /// </summary>
        protected virtual IList<ISample> ReadData(bool isBufferRead)
        {
            DateTimeOffset? deviceClock = null;
            IList<ISample> samples = null;

            lock (sampleIndexLock)
            {
                if (isBufferRead)
                {
                    deviceClock = BufferRecord?.TimeStamp;
                }
                else
                {
                    deviceClock = CurrentRecordTimestamp;

                    var setting = GetBufferIndexSetting();
                    if (setting != null && (int)setting.Data != -1)
                    {
                        setting.Data = -1;
                        TalkToInstrument(() => Driver.Write(setting));
                    }
                }

                samples = TalkToInstrument(() => Driver.GetSamples());
            }

            if (samples == null || samples.Count < 1)
            {
                return null;
            }

            // A default DateTimeOffset is handled as no timestamp. A live read then returns null,
            // while a buffer read still returns its samples.
            var timestampStr = samples.First().Timestamp;
            var timestamp = timestampStr.Equals(default(DateTimeOffset)) ? (DateTimeOffset?)null : samples.First().Timestamp;
            if (timestamp == null && !isBufferRead)
            {
                return null;
            }

            if (deviceClock != null)
            {
                if (!isBufferRead && (long)(((DateTimeOffset)deviceClock).Subtract((DateTimeOffset)timestamp)).TotalSeconds == 0)
                {
                    return null;
                }
            }

            if (!isBufferRead && PossibleDataGap(deviceClock, timestamp))
            {
                lock (bufferLock)
                {
                    // A previous record at 10:00 and a new one at 10:05 queue the pair (10:00,
                    // 10:05); the worker then sends the buffered records between them.
                    bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(deviceClock, timestamp));
                    Monitor.PulseAll(bufferLock);
                }
            }

            return samples;
        }

        /// <summary>
        /// Formats the message with string.Format and sends it as an information message for this
        /// structure.
        /// </summary>
        protected virtual void SendMessage(string message, params object[] args)
        {
            SendMessage(MessageType.Information, true, Structure, string.Format(message, args));
        }

        /// <summary>
        /// Decides whether to correct the instrument clock, and does nothing while the device is
        /// not communicating. The clock is read again when it is unknown or was last checked 30 or
        /// more minutes ago. With the defaults, an offset of 60 s or more, or a change in the
        /// host's UTC offset since the last check, updates the clock at once. An offset from 10 s
        /// up to 60 s schedules one update at ClockUpdateTime unless one is already pending.
        /// </summary>
        protected virtual void CheckInstrumentClock()
        {
            if (!status.Communicating)
            {
                return;
            }

            try
            {
                if (clockLastChecked == null || Math.Abs((DateTimeOffset.Now - (DateTimeOffset)clockLastChecked).TotalMinutes) >= 30)
                {
                    LoadRealTimeClock();
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            lock (timerLock)
            {
                if (Math.Abs(instrumentClockOffset) >= instrumentClockOffsetMax * instrumentClockInstantUpdateMultiplier || (clockLastChecked != null && DateTimeOffset.Now.Offset != ((DateTimeOffset)clockLastChecked).Offset))
                {
                    UpdateClockEvent(null, null);
                }
                else if (!clockUpdateTimer.Enabled && Math.Abs(instrumentClockOffset) >= instrumentClockOffsetMax)
                {
                    // The interval is measured to ClockUpdateTime on today's date. If that time
                    // has already passed today, the same time on the next day is used.
                    var interval = ((DateTimeOffset.Now.Date + ClockUpdateTime) - DateTimeOffset.Now.DateTime).TotalMilliseconds;
                    // At 14:00 with ClockUpdateTime 02:00 the interval is −12 h, so one day is
                    // added, giving 12 h.
                    if (interval <= 0)
                    {
                        interval += TimeSpan.FromDays(1).TotalMilliseconds;
                    }
                    clockUpdateTimer.Interval = interval;
                    clockUpdateTimer.Start();
                }
            }
        }

        /// <summary>
        /// Sends a status-change message when the Device Status bits under mask 0x1F9 differ, or
        /// when there is no old value; a null new value sends nothing. Old 0x001 and new 0x003 both
        /// mask to 0x001, so no message is sent. Old 0x001 and new 0x009 mask to 0x001 and 0x009,
        /// so one is sent. An error while sending is reported as a message instead of being thrown.
        /// </summary>
        protected virtual void ProcessDeviceStatusChange(int? oldStatus, int? newStatus)
        {
            try
            {
                if (newStatus == null || (oldStatus != null && ((oldStatus.Value & 0x1F9) == (newStatus.Value & 0x1F9))))
                {
                    return;
                }

                SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
            }
            catch (Exception exc)
            {
                SendMessage("Time: {0} Error: Could not process status change for the device at location \"{1}\".\r\n {2}", DateTimeOffset.Now.ToString(), Structure.Settings.Location.ToString(), exc.ToString());
            }
        }

        /// <summary>
        /// Applies the same rule to Data Status with mask 0x4F. Old 0x10 and new 0x00 both mask to
        /// 0 and are ignored, while a change from 0x01 to 0x00 is reported.
        /// </summary>
        protected virtual void ProcessDataStatusChange(int? oldStatus, int? newStatus)
        {
            try
            {
                if (newStatus == null || (oldStatus != null && ((oldStatus.Value & 0x0000004F) == (newStatus.Value & 0x0000004F))))
                {
                    return;
                }

                SendMessage(MessageType.Warning, true, Structure, $"Data Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a data status change.");
            }
            catch (Exception exc)
            {
                SendMessage("Time: {0} Error: Could not process data status change for the device at location \"{1}\".\r\n {2}", DateTimeOffset.Now.ToString(), Structure.Settings.Location.ToString(), exc.ToString());
            }
        }

        /// <summary>
        /// Runs one driver call and keeps the communication state. On success it marks the device
        /// communicating, stamps LastContact and resets commFailureCount. When the flag changes
        /// from not communicating, it checks compatibility and then reloads and saves the settings,
        /// or clears the driver and repeats the call if the device no longer qualifies. Any change
        /// of the flag also sends a status message.
        /// </summary>
        protected virtual T TalkToInstrument<T>(Func<T> func)
        {
            try
            {
                var currStatus = status.Communicating;
                var retVal = func();
                status.Communicating = true;
                status.LastContact = DateTimeOffset.Now;
                if (currStatus != status.Communicating)
                {
                    if (!currStatus)
                    {
                        // Both the driver's own compatibility and the product and model match must
                        // reach CompatibilityLevel.
                        if (Driver.GetDriverCompatibility() >= CompatibilityLevel && (int)GetDeviceCompatibility(Driver) >= (int)CompatibilityLevel)
                        {
                            LoadSettings();
                            SaveSettings();
                        }
                        else
                        {
                            Driver = null;
                            return TalkToInstrument(func);
                        }
                    }

                    SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }

                commFailureCount = 0;
                return retVal;
            }
            catch (TimeoutException)
            {
                // A timeout stops scanning, marks the device as not communicating and counts a
                // failure; only the first consecutive failure sends a message. Once
                // commFailureThreshold is reached, the driver is cleared and the call repeated;
                // otherwise the exception is rethrown.
                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.Warning, true, Structure, $"Error: Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
                else if (commFailureCount >= commFailureThreshold)
                {
                    Driver = null;
                    return TalkToInstrument(func);
                }

                throw;
            }
            catch (ModbusGatewayTargetException)
            {
                // Gateway errors follow the same rule as timeouts.
                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                }
                else if (commFailureCount >= commFailureThreshold)
                {
                    Driver = null;
                    return TalkToInstrument(func);
                }

                throw;
            }
            catch (NullReferenceException exc)
            {
                // A NullReferenceException while a driver is loaded is rethrown unchanged. With no
                // driver, it is reported and turned into InstrumentDriverNotFoundException.
                if (Driver != null)
                {
                    throw;
                }

                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                SendMessage(MessageType.Error, true, Structure, $"Warning: Instrument Exception: The device at location \"{Structure.Settings.Location.ToString()}\" has no driver loaded.");
                throw new InstrumentDriverNotFoundException("Error: No driver was found for the device at location {0}.", exc, settings.Location.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts the single background task that serves bufferQueue, and returns at once if a task
        /// already exists. The task waits on bufferLock for a pair and sends a message each time it
        /// sets or clears the buffering flag. For each pair it reads the record count and walks the
        /// indexes from count − 1 downward, one low-priority connection item at a time. It ends
        /// only when the token is cancelled.
        /// </summary>
        protected virtual void StartDataBufferDownloadWorker()
        {
            lock (bufferLock)
            {
                if (bufferWorker != null)
                {
                    return;
                }

                bufferWorker = Task.Factory.StartNew(() =>
                {
                    while (!dataBufferCancellationToken.IsCancellationRequested)
                    {
                        KeyValuePair<DateTimeOffset?, DateTimeOffset?> queueRecord;
                        lock (bufferLock)
                        {
                            if (!bufferQueue.TryDequeue(out queueRecord))
                            {
                                if (status.Buffering)
                                {
                                    status.Buffering = false;
                                    SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                                }

                                // Woken by a pulse from ReadData or StartFullCacheDownload, or
                                // after 30 s; the loop then checks cancellation and the queue
                                // again.
                                Monitor.Wait(bufferLock, 30000);
                            }
                            else if (!status.Buffering)
                            {
                                status.Buffering = true;
                                SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                            }
                        }

                        // queueRecord stays at its default value when nothing was dequeued, which
                        // skips this loop.
                        while (!queueRecord.Equals(default(KeyValuePair<DateTimeOffset?, DateTimeOffset?>)) && !dataBufferCancellationToken.IsCancellationRequested)
                        {
                            var fullBufferRead = true;

                            var count = Driver == null ? null : Driver.GetSetting("Record Count");
                            var index = 0;
                            var originalCount = -1;
                            var errorCount = 0;

                            IDeviceRecord record = null;
                            if (count != null)
                            {
                                count = TalkToInstrument(() => Driver.Read(count));
                                if (count.Data != null)
                                {
                                    // A count of 100 starts at index 99. The item decrements the
                                    // index after each read attempt, and the failure branches add
                                    // it back, so a failed index is read again.
                                    originalCount = (int)count.Data;
                                    index = originalCount - 1;
                                    do
                                    {
                                        if (index < 0)
                                        {
                                            break;
                                        }

                                        //  Read buffer data
                                        IList<ISample> tempSamples = null;
                                        Exception tempException = null;
                                        try
                                        {
                                            lock (bufferSampleLock)
                                            {
                                                var itemTimeout = 15000;
                                                var item = new QueueItem(() =>
                                                {
                                                    try
                                                    {
                                                        // index-- passes the current index and moves on to
                                                        // the next one. The lambda runs on the connection
                                                        // while this thread waits.
                                                        tempSamples = GetDataBufferSamples(index--);
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        tempException = exc;
                                                        tempSamples = null;
                                                    }
                                                    finally
                                                    {
                                                        //  Wake up waiting thread after the element (just in case no elements are in queue).
                                                        lock (bufferSampleLock)
                                                        {
                                                            Monitor.PulseAll(bufferSampleLock);
                                                        }
                                                    }
                                                }, itemTimeout);

                                                Driver.ConnectionLowPriorityEnQueue(item);
                                                Monitor.Wait(bufferSampleLock, itemTimeout);
                                            }

                                            if (tempException != null)
                                            {
                                                throw tempException;
                                            }

                                            if (tempSamples == null || tempSamples.Count < 1)
                                            {
                                                record = null;
                                            }
                                            else
                                            {
                                                record = ProcessSamples(tempSamples);
                                                record.Type = SampleType.Buffer.ToString();
                                            }
                                        }

                                        catch (ModbusGatewayTargetException exc)
                                        {
                                            // Gateway and timeout failures retry the same index
                                            // until the do-while condition ends the walk, for
                                            // example when commFailureCount reaches
                                            // commFailureThreshold.
                                            logger.Log($"Warning: Data Buffer Download Exception: The modbus gateway could not communicate with the instrument.\r\n{exc.ToString()}", LogType.Warning);

                                            index++;
                                        }
                                        catch (TimeoutException exc)
                                        {
                                            logger.Log($"Warning: Data Buffer Download Exception: Could not open the socket.\r\n{exc.ToString()}", LogType.Warning);

                                            index++;
                                        }
                                        catch (Exception exc)
                                        {
                                            // Other errors also retry the same index. Once six
                                            // reads in a row have produced no record, the next
                                            // such error ends the walk for this pair.
                                            logger.Log($"Warning: Data Buffer Download Exception:\r\n{exc.ToString()}", LogType.Warning);

                                            index++;
                                            if (errorCount > 5)
                                            {
                                                break;
                                            }
                                        }

                                        // A read with no record, whether from an empty result, an
                                        // error or the 15-second wait running out, counts toward
                                        // errorCount. It also clears BufferRecord, so the next
                                        // buffer read has no reference time.
                                        if (record == null)
                                        {
                                            errorCount++;
                                            BufferRecord = null;
                                            continue;
                                        }

                                        // Records are classified against the pair. A record older
                                        // than from means the walk has reached data already held,
                                        // so it stops, and a record equal to from also stops it. A
                                        // record newer than from but older than to fills the gap
                                        // and is sent. A record at or after to is only remembered.
                                        // With the pair (10:00, 10:05), 10:05 is skipped, 10:04
                                        // down to 10:01 are sent, and 10:00 ends the walk.
                                        errorCount = 0;
                                        //  Check if we are over lapping data in our cache.  If so, break out.
                                        if (queueRecord.Key != null && record.TimeStamp < queueRecord.Key)
                                        {
                                            break;
                                        }

                                        if (queueRecord.Key == null || record.TimeStamp > queueRecord.Key)
                                        {
                                            //  Check the gap
                                            if (record.TimeStamp < queueRecord.Value)
                                            {
                                                //  Client takes care of calculating missing time.
                                                BufferRecord = record;
                                                SendSample(record);
                                                BufferRecord = record;
                                                record = null;
                                                continue;
                                            }
                                        }

                                        //  Check if we should break out.
                                        if (queueRecord.Key != null && record.TimeStamp.Equals(queueRecord.Key))
                                        {
                                            break;
                                        }

                                        BufferRecord = record;
                                        record = null;
                                    }
                                    while (commFailureCount < commFailureThreshold && fullBufferRead && !dataBufferCancellationToken.IsCancellationRequested);

                                    //  Get next tuple and see if we are finished with the download.
                                    bufferQueue.TryDequeue(out queueRecord);
                                }
                            }

                            // Without a record count, the same pair is retried after 30 s, or
                            // sooner if the token is cancelled.
                            if (count == null || count.Data == null)
                            {
                                dataBufferCancellationToken.Token.WaitHandle.WaitOne(30000);
                            }
                        }

                        // After cancellation, the buffering flag is cleared with a message before
                        // the loop exits.
                        if (dataBufferCancellationToken.IsCancellationRequested && status.Buffering)
                        {
                            status.Buffering = false;
                            SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{Structure.Settings.Location.ToString()}\" had a status change.");
                        }
                    }
                });
            }
        }

        #endregion Protected Methods
    }
}
