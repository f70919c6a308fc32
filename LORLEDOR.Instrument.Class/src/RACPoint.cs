using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Timers;

namespace LORLEDOR.Instrument.Class
{
    /// <summary>
    /// This uses the modbus protocol to interact with RAC instrument.
    /// </summary>
    [DataContract]
    public class RACPoint : ModbusPoint
    {
        /// <summary>
         /// Contains the product model names and values that this driver supports.
         /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("VIABLE", "RAC")
        };

        /// <summary>
        /// A cached local property that derefrences the LSB of the device status register.
        /// </summary>
        private bool lastCycle = false;

        /// <summary>
        /// A cached local property that derefrences the MSB of the device status register.
        /// </summary>
        private bool paused = false;

        /// <summary>
        /// Gets the interval at which a heartbeat is requested.
        /// </summary>
        protected override double heartbeatInterval
        {
            // Values are in milliseconds, used as System.Timers intervals: 3000 ms is a 3 s
            // heartbeat while sampling.
            get { return 3000; }
        }

        /// <summary>
        /// Gets the minimum interval at which a heartbeat can be requested.
        /// </summary>
        protected override double heartbeatMinimum
        {
            // GetHeartbeatInterval uses this when communication is fine but the device is not
            // sampling.
            get { return 1500; }
        }

        /// <summary>
        /// Gets the maximum interval at which a heartbeat can be requested.
        /// </summary>
        protected override double heartbeatMaximum
        {
            // 90000 ms (90 s) is used once commFailureCount reaches commFailureThreshold.
            get { return 90000; }
        }

        /// <summary>
        /// Gets the minimum scan interval for this instrument class.
        /// </summary>
        protected override int scanMinimum
        {
            // Scans are no closer than 5 s, as long as the base class applies this floor.
            get { return 5000; }
        }

        /// <summary>
        /// Gets this driver's compatibility to this point.
        /// </summary>
        protected override CompatibilityMatch CompatibilityLevel
        {
            // Preferred is also the level GetDeviceCompatibility returns on a match;
            // FindCompatibleClassPoint accepts it on the preassigned path.
            get { return CompatibilityMatch.Preferred; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RACPoint() : base()
        {
        }

        /// <summary>
        /// Gets the supported product model names and values for this driver.
        /// </summary>
        public override IList<KeyValuePair<string, string>> SupportedProductModels
        {
            // Keys are matched against the upper-cased product name and values against the
            // upper-cased model name, so both must be stored in upper case.
            get { return supportedProductModels; }
        }

        /// <summary>
        /// Changes the setting of the corresponding name and value on the device's.
        /// </summary>
        /// <param name="setting">A key value pair containing the setting to change.</param>
        protected override bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            // changed is never set to true, so the portable mode check returns false; other
            // keys are passed to base.ChangeSetting.
            bool changed = false;

            //Check if device is in portable mode. If it is, then ignore all settings
            if (portableMode && !setting.Key.Equals("Portable Mode"))
            {
                // In portable mode only "Portable Mode" gets past this check.
                return changed;
            }

            //Check what type of setting we need to handle
            switch (setting.Key)
            {
                // Zero is accepted as a sample cycle count; anything that does not parse as
                // UInt32, including negatives, is ignored.
                case "Sample Cycle":
                    {
                        //Make sure that the sample cycle has a value
                        if (!String.IsNullOrEmpty(setting.Value))
                        {
                            //Makes sure that the sample cycle is a valid number
                            Boolean intParsed = UInt32.TryParse(setting.Value, out uint sampleCycle);
                            if (intParsed)
                            {
                                //Assign the sample cycle the new value
                                settings.SampleCycles = sampleCycle;
                                return true;
                            }
                        }
                        break;
                    }
                // Sample time must be at least 1, because Scan adds it to LastSampleTime to get
                // NextSampleTime.
                case "Sample Time":
                    {
                        if (!String.IsNullOrEmpty(setting.Value))
                        {
                            Boolean intParsed = UInt32.TryParse(setting.Value, out uint sampleTime);
                            if (intParsed && sampleTime > 0)
                            {
                                settings.SampleTime = sampleTime;
                                return true;
                            }
                        }
                        break;
                    }
            }

            //Pass settings along to base
            return base.ChangeSetting(setting);
        }

        /// <summary>
        /// Gets the compatibility of this instrument class based on the compatibility list.
        /// </summary>
        /// <param name="driver">The driver to record the compatibility for.</param>
        /// <returns>Return the compatible cast of driver to point.</returns>
        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            //No compatibility given
            CompatibilityMatch compatibility = CompatibilityMatch.None;
            // Any driver failure during the read leaves the result at None and does not throw.
            try
            {
                //Fetch product name instrument setting
                ISetting productNameSetting = driver.Read("Product Name", null);

                //Fetch model name instrument setting
                ISetting modelNameSetting = driver.Read("Model Name", null);

                //The driver could not read the requested settings
                if (productNameSetting == null || modelNameSetting == null)
                {
                    return compatibility;
                }

                //Assign the new data to the setting
                String productName = productNameSetting.Data as string;
                // Data that is not a string, such as a number, counts as unreadable and gives
                // None.
                String modelName = modelNameSetting.Data as string;

                //Check if the data is null
                if (productName == null || modelName == null)
                {
                    return compatibility;
                }

                //Find all the keys that match the product name
                IEnumerable<KeyValuePair<String, String>> modelParameters = SupportedProductModels.Where(pm => productName.Trim().ToUpper().Contains(pm.Key));

                //Find any matches
                bool foundProductName = modelParameters.Any();

                //Check if the modelParamters did not match any key token names
                bool foundModelName = modelParameters.Any(pm => (!String.IsNullOrEmpty(pm.Value)) && modelName.Trim().ToUpper().Contains(pm.Value));

                //Check if the product and model name were matched
                if (foundProductName && foundModelName)
                {
                    //Set Device driver compatibility as preferred
                    compatibility = CompatibilityMatch.Preferred;
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
            return compatibility;
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        /// <returns>True if the device is initialized successfully, False otherwise.</returns>
        public override bool Initialize()
        {
            // deviceStatus stays null without a driver. ProcessDeviceStatusChange then sends no
            // message, because newStatus has no value.
            bool initialized = false;
            int? deviceStatus = null;

            try
            {
                //Check if the driver is still attached
                if (Driver != null)
                {
                    // LoadSettings runs even if Driver.Initialize failed, so cached values may be
                    // reloaded from an uninitialized device.
                    initialized = TalkToInstrument(() => Driver.Initialize());

                    //Load the device settings
                    LoadSettings();

                    //Get the device status information
                    deviceStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));
                }

                //Process the current device status
                ProcessDeviceStatusChange(null, deviceStatus);

                //Forces the most recent data to be reloaded.
                CurrentRecordTimestamp = GetLatestCachedRecordTimestamp();

                //Check if the device has been initialized
                status.Initialized = initialized;

                //Start the work on loading unread records
                StartDataBufferDownloadWorker();
            }
            finally
            {
                //Always monitor the device connection
                heartBeatTimer.Start();
            }

            // The heartbeat is started in finally, so the connection is watched even when
            // initialization throws.
            return initialized;
        }

        /// <summary>
        /// Notifies the Instrument Class to start listening to scans and making records the data captured.
        /// </summary>
        public override bool Start()
        {
            // Holding timerLock keeps Scan from restarting scanTimer while Start decides its
            // state.
            lock (timerLock)
            {
                // This forces the device status to be reloaded
                TalkToInstrument(() => 
                {
                    LoadStatus();
                    // A null object is returned only to fit the TalkToInstrument signature; only
                    // the side effects of LoadStatus matter.
                    return (object)null;
                });

                //Load the device's real time clock
                LoadRealTimeClock();

                //Check if this device was sampling by loading the instrument status setting
                if (status.Sampling)
                {
                    //Check if the scan timer is already running
                    if (!isStarted)
                    {
                        //Scan the instrument immeidately if communication is still open and it was sampling
                        scanTimer.Interval = GetScanInterval(null, ScanType.Missing);
                        // If the device was already sampling, it is not sent Start again; the
                        // Missing interval picks up samples missed while disconnected.
                        scanTimer.Start();
                    }
                }
                else
                {
                    //Stop all communication to the device
                    if (isStarted)
                    {
                        scanTimer.Stop();
                    }

                    //Use a repeater object to start the instrument
                    Repeater repeater = new Repeater(repeatDelay, repeatIterations);

                    //Send start command to the device a few times or until it is successful
                    if (!TalkToInstrument(() => repeater.Try(() =>
                    {
                        //Communicate with the device
                        var start = Driver.Start();

                        //Load the status
                        LoadStatus();
                        return start;
                    })))
                    {
                        SendMessage("Time: {0} Location {1}: Start Failed.", DateTimeOffset.Now, settings.Location);
                        // On failure scanTimer stays stopped, and any earlier run was already
                        // stopped above.
                        return false;
                    }

                    //Check if the device will not be able to sample
                    if (settings.SampleTime == null || settings.SampleTime < 1)
                    {
                        //Get the device status information
                        int? oldStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));

                        //Reload the settings
                        LoadSettings();

                        //Get the device status information
                        int? newStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));

                        //Process any device status changes
                        ProcessDeviceStatusChange(oldStatus, newStatus);
                    }

                    //Determine the scan interval for the device
                    scanTimer.Interval = GetScanInterval(null, ScanType.Normal);
                    scanTimer.Start();
                }
            }
            
            // This is also sent when the device was already sampling and the timer was already
            // running.
            SendMessage("Time: {0} Location {1}: Started", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// Notifies the Instrument Class to stop the scan timer and listen to commands.
        /// </summary>
        public override bool Stop()
        {
            // NextSampleTime is cleared before the stop command, so it is null even when the stop
            // fails.
            bool success = false;
            lock (timerLock)
            {
                //Stop the timer
                scanTimer.Stop();

                //Clear the next sample time
                settings.NextSampleTime = null;

                //Use a repeater object to Stop the instrument
                Repeater repeater = new Repeater(repeatDelay, repeatIterations);

                //Send Stop command to the device a few times or until it is successful
                success = TalkToInstrument(() => repeater.Try(() =>
                {
                    //Communicate with the device
                    var stop = Driver.Stop();

                    //Load the status
                    LoadStatus();
                    return stop;
                }));
            }

            //Check if the Stop failed for some reason.
            if (!success)
            {
                SendMessage("Time: {0} Location {1}: Stop Failed.", DateTimeOffset.Now, settings.Location);
                return false;
            }

            SendMessage("Time: {0} Location {1}: Stopped", DateTimeOffset.Now, settings.Location);
            return true;
        }

        /// <summary>
        /// Loads the device with the given parameters.
        /// </summary>
        /// <param name="instrumentId">The id of this instrument.</param>
        /// <param name="driver">The driver object used to communciate with the driver.</param>
        /// <param name="settingFactory">A setting factory used to create cache objects for this device.</param>
        /// <param name="dataFactory">A data factory used to create cache objects for this device.</param>
        /// <param name="logger">An object that handles logging for the application.</param>
        /// <param name="configProvider">An object that manages the application's configuration.</param> 
        /// <remarks><para>The purpose of this function is to give the calling function an opportunity to create a device and load it with the needed parameters. If no driver is given. Then this instrument class will configure with the given id. Else, this instance will configure with the given driver's connection id.</para></remarks>
        public override void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            //Save configuration provider
            ConfigurationProvider = configProvider;

            //Create the setting list and store it in the settingList Property.
            SettingList = GetSettingList();

            //Set the timer to call the scan method at the predetermined interval
            scanTimer.Elapsed += Scan;
            // Each Load call adds another handler. Calling Load twice on the same point runs Scan,
            // Heartbeat and UpdateClockEvent twice per tick.
            scanTimer.Stop();

            //Set the timer to call the heartbeat method
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Stop();

            //Set the timer to update the real time clock at 1 second.
            clockUpdateTimer.Elapsed += UpdateClockEvent;
            // System.Timers intervals are in milliseconds, so this is 1000 ms, the 1 second the
            // comment above states.
            clockUpdateTimer.Interval = 1000;
            clockUpdateTimer.Stop();

            // Check if a driver was given to this instrument
            if (driver != null)
            {
                //Set the class's driver property.
                Driver = driver;

                //Make sure that the structureObject is assigned the connection id as well since the driver is a property and not part of the structure.
                structure.ConnectionId = Driver.ConnectionId;
            }

            //Assign the instrument id
            Id = structure.Id = instrumentId;

            //Save the cache factories
            this.settingFactory = settingFactory;
            // settingFactory and dataFactory must be set before LoadSettingsFromCache, which reads
            // through them.
            this.dataFactory = dataFactory;

            //Pass in the logger object to the local property
            this.logger = logger;

            //Load the settings from cache.
            LoadSettingsFromCache();

            //Sets the interval that this class monitors the device connection.
            heartBeatTimer.Interval = GetHeartbeatInterval();
            // The interval is set here but the timer stays stopped until Initialize starts it.
            heartBeatTimer.Stop();
        }

        /// <summary>
        /// Loads the device with the given parameters.
        /// </summary>
        /// <param name="instrumentId">The id of this instrument.</param>
        /// <param name="connectionId">The id of the connection that this point will use to send data to.</param>
        /// <param name="driver">The driver object used to communciate with the driver.</param>
        /// <param name="settingFactory"> A setting factory used to create cache objects for this device.</param>
        /// <param name="dataFactory"> A data factory used to create cache objects for this device.</param>
        /// <param name="logger">An object that handles logging for the application.</param>
        /// <param name="configProvider">An object that manages the application's configuration.</param> 
        /// <remarks><para>The purpose of this function is to give the calling function an opportunity to create a device and load it with the needed parameters. If no driver is given. Then this instrument class will configure with the given id. Else, this instance will configure with the given driver's connection id.</para></remarks>
        public override void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            //Save configuration provider
            ConfigurationProvider = configProvider;

            //Create the setting list and store it in the settingList Property.
            SettingList = GetSettingList();

            //Set the timer to call the scan method at the predetermined interval
            scanTimer.Elapsed += Scan;
            // connectionId is not used here; ConnectionId comes only from the driver, and stays
            // unset when the driver is null.
            scanTimer.Stop();

            //Set the timer to call the heartbeat method
            heartBeatTimer.Elapsed += Heartbeat;
            heartBeatTimer.Stop();

            //Set the timer to update the real time clock at 1 second.
            clockUpdateTimer.Elapsed += UpdateClockEvent;
            // This is 1000 ms, as in the other Load overload.
            clockUpdateTimer.Interval = 1000;
            clockUpdateTimer.Stop();

            // Check if a driver was given to this instrument
            if (driver != null)
            {
                //Set the class's driver property.
                Driver = driver;

                //Make sure that the structureObject is assigned the connection id as well since the driver is a property and not part of the structure.
                structure.ConnectionId = Driver.ConnectionId;
            }

            //Assign the instrument id
            Id = structure.Id = instrumentId;

            //Save the cache factories
            this.settingFactory = settingFactory;
            // This must stay before LoadSettingsFromCache, as in the other overload.
            this.dataFactory = dataFactory;

            //Pass in the logger object to the local property
            this.logger = logger;

            //Load the settings from cache.
            LoadSettingsFromCache();

            //Sets the interval that this class monitors the device connection.
            heartBeatTimer.Interval = GetHeartbeatInterval();
            heartBeatTimer.Stop();
        }

        /// <summary>
        /// Gets a list of key, value pairs where the key is the setting name and value is a setting getter/setter object.
        /// </summary>
        /// <returns>A list of key, value pairs where the key is the setting name and value is a setting object.</returns>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList()
        {
            //Create setting list object
            IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> settingList = base.GetSettingList();

            //Sample Cycle
            settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>("Sample Cycle", new KeyValuePair<Type, Func<object, object>>(typeof(UInt32?), (s) =>
            {
                // Null means a read: the stored value is returned unchanged. A boxed value of any
                // type other than UInt32 is stored as null.
                if (s != null)
                {
                    settings.SampleCycles = s as UInt32?;
                }
                return settings.SampleCycles;
            }
            )));

            // The base list is changed in place, so the base entries stay, followed by "Sample
            // Cycle".
            return settingList;
        }

        /// <summary>
        /// This loads setting status and error messages from the instrument.
        /// </summary>
        protected override void LoadStatus()
        {
            //Retrieve the old device status informaiton
            int? oldStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));

            //Get the current serial number from the device in its current state
            UInt32? oldSerialNumber = Driver.GetSetting("Serial Number")?.Data as uint?;

            //Fetch setting from the instrument. Note that cannonical driver is used because this command comes from within the type code.
            IDictionary<string, ISetting> readSettings = TalkToInstrument<IDictionary<string, ISetting>>(() => Driver.Read(new string[] { "Device Status", "Serial Number" }, null));

            //Pull the statuses off the instrument
            ISetting deviceStatus = readSettings["Device Status"];
            // The cached values on the driver are read before the live read, so each old value is
            // compared with the value just read.
            UInt32? newSerialNumber = readSettings["Serial Number"]?.Data as uint?;

            //Check if the ids matched
            if (!oldSerialNumber.Equals(newSerialNumber))
            {
                //Remove reference to the driver 
                Driver = null;

                //Call the load status method again
                LoadStatus();

                //Prevent further processing
                return;
            }

            //Retreive the new device status
            int? newStatus = GetBitmapSettingData(deviceStatus);
            // A different serial number means a different device is on the connection, so the
            // driver reference is dropped. The call to LoadStatus is then made with Driver null.
            ProcessDeviceStatusChange(oldStatus, newStatus);

            //Cast generic types to device statuses
            IBitmap deviceStatusBitmap = deviceStatus.Data as IBitmap;

            //Retreive sampling informaiton
            status.Running = deviceStatusBitmap.OptionEnabled("Running");
            // The flags are only read here; they drive Start and Scan scheduling.
            status.Sampling = deviceStatusBitmap.OptionEnabled("Sampling");
            status.NewData = deviceStatusBitmap.OptionEnabled("New Data");
            paused = deviceStatusBitmap.OptionEnabled("Pausing");
            lastCycle = deviceStatusBitmap.OptionEnabled("Last Cycle");


            //Prevent initial sampling.
            lock (timerLock)
            {
                // After a restart, if the device is already sampling, scanning resumes at the
                // Missing interval. This needs both SampleTime and HoldTime, which are used to
                // work out the timing.
                if (!isStarted && status.Sampling)
                {
                    //Determine when the last sample was sent to user.
                    if (settings.SampleTime != null && settings.HoldTime != null)
                    {
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Missing);
                        scanTimer.Start();
                    }
                }
            }
            
            // StatusList keeps only flags that are currently set: a flag is added when it is set
            // and removed when it clears, with no duplicates.
            foreach (KeyValuePair<string, bool> requiredKey in new List<KeyValuePair<string, bool>>()
            {
                new KeyValuePair<string, bool>("Device Error", deviceStatusBitmap.OptionEnabled("Device Error")),
                new KeyValuePair<string, bool>("Purge", deviceStatusBitmap.OptionEnabled("Purge")),
                new KeyValuePair<string, bool>("Stirrer", deviceStatusBitmap.OptionEnabled("Stirrer")),
                new KeyValuePair<string, bool>("Slide", deviceStatusBitmap.OptionEnabled("Slide")),
                new KeyValuePair<string, bool>("Last Cycle", lastCycle),
                new KeyValuePair<string, bool>("Pausing", paused)
            })
            {
                //Check if the key is in the status list and assigned to the flags
                KeyValuePair<string, bool> deviceStatusValue = status.StatusList.FirstOrDefault(i => i.Key == requiredKey.Key);

                //Check if the key was found
                bool inList = !deviceStatusValue.Equals(default(KeyValuePair<string, bool>));
                // Entries are found by key only, so a stale value stored under the same key is
                // still removed.
                if (requiredKey.Value && !inList)
                {
                    //Add the key to the status list
                    status.StatusList.Add(requiredKey);
                }
                else if (!requiredKey.Value && inList)
                {
                    //Remove the key from the status list
                    status.StatusList.Remove(deviceStatusValue);
                }
            }
        }

        /// <summary>
        /// Check if the error flags are the same and displays a message if not.
        /// </summary>
        /// <param name="oldStatus">The old status value.</param>
        /// <param name="newStatus">The new status value.</param>
        protected override void ProcessDeviceStatusChange(int? oldStatus, int? newStatus)
        {
            // Mask 0x01FB covers bits 0-1 and 3-8 and ignores bit 2 and bits above 8. Example:
            // 0x0004 against 0x0000 sends no message, but 0x0001 against 0x0000 does.
            try
            {
                //Check if the device device error flags match
                if (newStatus.HasValue && (oldStatus == null || (oldStatus.Value & 0x01FB) != (newStatus.Value & 0x01FB)))
                {
                    //Send log message
                    SendMessage(MessageType.Instrument, true, Structure, String.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                }
            }
            catch (Exception exp)
            {
                //Log error
                SendMessage("Error: Could not process status change for the device at location \"{0}\".\r\n {1}", Structure.Settings.Location.ToString(), exp.ToString());
                // Failures are reported through SendMessage and not rethrown, so status loading
                // goes on.
                return;
            }
        }

        /// <summary>
        /// Scans the connected driver for data.
        /// </summary>
        /// <param name="sender">The object that this method was called for.</param>
        /// <param name="args">Elapsed event arguments.</param>
        protected override void Scan(object sender, ElapsedEventArgs args)
        {
            // The timer is stopped first so this scan cannot overlap another; every path below
            // that wants another scan must start it again.
            lock (timerLock)
            {
                // Stop the timer
                scanTimer.Stop();
                try
                {
                    //Check if the device is initialized.
                    if (!status.Initialized)
                    {
                        //Attempt to initialize the devce
                        status.Initialized = Initialize();
                    }

                    // Track data status
                    int? oldDataStatus = GetBitmapSettingData(Driver.GetSetting("Data Status"));

                    // Fetch samples from the instrument
                    IList<ISample> samples = null;
                    // The job runs on the connection queue thread, so its exception is kept here
                    // and rethrown on this thread.
                    Exception tempException = null;
                    lock (sampleLock)
                    {
                        // This is in milliseconds. If Wait times out, samples is still null and
                        // the empty-result retry path runs, though the job may still write samples
                        // later.
                        int timeout = 15000; //15 Seconds
                        QueueItem job = new QueueItem(() => {
                            try {
                                samples = ReadData(false);
                            }
                            catch (Exception exp) {
                                tempException = exp;
                                samples = null;
                            }
                            finally
                            {
                                //Tell main thread that this thread is complete by pulsing it
                                lock (sampleLock)
                                {
                                    // The job takes sampleLock as well; this works because
                                    // Monitor.Wait releases the lock while this thread waits.
                                    System.Threading.Monitor.PulseAll(sampleLock);
                                }
                            }
                        }, timeout);

                        //Add the job to the front of the connection queue to prevent it from running other devices' jobs
                        Driver.ConnectionHighPriorityEnQueue(job);

                        //Wait a maximum of 15 seconds to allow this job to finish writing the sample
                        System.Threading.Monitor.Wait(sampleLock, timeout);
                    }

                    //Check if an exception was captured from the device
                    if (tempException != null)
                    {
                        //Rethrow that exception so that the underlying method can handle it
                        throw tempException;
                    }

                    // Track data status
                    int? newDataStatus = GetBitmapSettingData(Driver.GetSetting("Data Status"));

                    // Check if no samples were returned
                    if (samples == null || samples.Count < 1)
                    {
                        // Check if the scan retry counter is less than the 3
                        if (scanRetry < 3)
                        {
                            //Increment retry counter
                            scanRetry++;

                            //Retry the scan
                            scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Retry);
                            // Up to three quick retries are made. After that, scans go on at the
                            // normal interval only while sampling; otherwise the timer stays
                            // stopped.
                            scanTimer.Start();
                        }
                        else if (status.Sampling)
                        {
                            //Increment retry counter
                            scanRetry++;

                            // Retry in over sampling time if there are no records to pick up
                            scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Normal);
                            // scanRetry keeps rising past 3 here, so the quick retries do not
                            // return until a sample arrives.
                            scanTimer.Start();
                        }
                        else
                        {
                            //Reset retry counter
                            scanRetry = 0;
                        }
                    }
                    else
                    {
                        //Reset scan retry counter
                        scanRetry = 0;

                        //Schedule next scan time
                        settings.LastSampleTime = samples[0].Timestamp;

                        //Start the scan timer
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Normal);
                        // samples[0] is taken as the latest sample. Example: last at 10:00:00 with
                        // SampleTime 60 and HoldTime 30 gives next at 10:01:30.
                        scanTimer.Start();

                        //Calculate the next sample time by adding the sample length and the hold time in seconds to the last sample time
                        settings.NextSampleTime = settings.LastSampleTime.Value.AddSeconds((uint)(settings.SampleTime + settings.HoldTime));

                        //Convert list of samples into data records
                        IDeviceRecord record = ProcessSamples(samples);

                        // Setting this after ProcessSamples means a failed conversion falls to the
                        // general catch and leaves the timestamp unchanged.
                        CurrentRecordTimestamp = record.TimeStamp;

                        //Send sanple to all instrument data streams
                        SendSample(record);

                        //Process error status
                        ProcessDataStatusChange(oldDataStatus, newDataStatus);
                    }
                }
                catch (Communication.ModbusGatewayTargetException exp)
                {
                    //Unable to communicate with the instrument
                    logger.Log(String.Format("Warning: Instrument Scan Exception: The modbus gateway could not communicate with the instrument.\r\n{0}", exp), LogType.Error);
                }
                catch (System.TimeoutException exp)
                {
                    //The device is unable to open the socket
                    logger.Log(String.Format("Warning: Instrument Scan Exception: Could not open the socket.\r\n{0}", exp), LogType.Error);
                }
                catch (Exception exp)
                {

                    // Try to read the instrument five times before completely giving up
                    // This is in case of out of sequence response from the instrument
                    // or any other corrigable issue
                    if (scanRetry++ < 5)
                    {
                        //Retry the scan
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Unknown);
                        // Gateway and socket timeout errors above do not restart the timer, so
                        // scanning stops until something else starts it again. Here, retries stop
                        // once scanRetry reaches 5.
                        scanTimer.Start();
                    }

                    //Log error 
                    logger.Log(String.Format("Warning: Instrument Scan Exception:\r\n{0}", exp), LogType.Error);
                }
            }
        }

        /// <summary>
        /// Gets the heartbeat interval period.
        /// </summary>
        /// <returns>A double containing the heartbeat interval period.</returns>
        /// <remarks>
        /// This instrument manipulates the heartbeat interval based on communication error counters:
        /// - If communication passes, then the heartbeat interval is set to the heartbeat interval.
        /// - If communication fails, then the heartbeat interval is set to the heartbeat max interval.
        /// </remarks>
        protected override double GetHeartbeatInterval()
        {
            //Set to minimum
            double interval = heartbeatMinimum;

            //Check if communication is failing
            if (commFailureCount >= commFailureThreshold)
            {
                // Repeated failure slows polling to 90 s; a failing device is checked least often.
                interval = heartbeatMaximum;
            }
            else if (structure.Status.Sampling)
            {
                // Sampling devices are polled every 3 s; idle devices fall back to the 1.5 s
                // minimum, which is faster.
                interval = heartbeatInterval;
            }

            return interval;
        }
    }
}
