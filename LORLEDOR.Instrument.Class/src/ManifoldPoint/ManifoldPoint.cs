/*
 * Drives a Modbus manifold controller point. It accepts a device whose product and model names
 * match its table, maps 33 manifold positions to location numbers, and keeps status, clock and
 * settings in step with the instrument. Location and auto-numbering values live as extended
 * settings and are reached through get/set accessors in CacheSettingList, which Load builds after
 * the base load. ChangeSetting and LoadCachedSettings both send position keys through that table.
 * Scan checks the New Data flag through the driver's priority queue before handing off to the base
 * scan, and ReadData and SendMessage use the position entries to rewrite sample locations and to
 * send one structure copy per position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Threading.Tasks;
using LORLEDOR.DataStructures;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Core;
using LORLEDOR.Instrument.Driver;
using Newtonsoft.Json;

namespace LORLEDOR.Instrument.Class.ManifoldPoint
{
    public class ManifoldPoint : ModbusPoint
    {
        #region Fields/Properties

        /// <summary>
        /// Pairs of product name (key) and model name (value) that GetDeviceCompatibility accepts.
        /// The two halves are matched separately, so any listed product name with any listed model
        /// name passes, for example "CONTROLLER" with "UMC".
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels =
            new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string,string>("CONTROLLER", "MANIFOLD CNTRLR"),
                new KeyValuePair<string,string>("CONTROLLER", "UMC")
            };

        /// <summary>
        /// Table from setting name to (value type, accessor), built by GetCacheSettingList during
        /// Load. Each accessor sets the value when given an object of exactly that type and always
        /// returns the current value, so passing null reads without changing anything.
        /// </summary>
        protected IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> CacheSettingList;


        /// <summary>
        /// Backed by the "Auto Numbering Enabled" extended setting. Both the getter and the setter
        /// create that setting with a default of true when it is missing, so even a read can add an
        /// entry to ExtendedSettings. The getter unboxes Data as bool.
        /// </summary>
        protected virtual bool autoNumber
        {
            get
            {
                var settingData = settings.ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Auto Numbering Enabled", StringComparison.InvariantCultureIgnoreCase));
                if (settingData == null)
                {
                    settingData = new DeviceSetting()
                    {
                        Name = "Auto Numbering Enabled",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = true
                    };
                    settings.ExtendedSettings.Add(settingData);
                }
                return (bool)settingData.Data;
            }
            set
            {
                var settingData = settings.ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Auto Numbering Enabled", StringComparison.InvariantCultureIgnoreCase));
                if (settingData == null)
                {
                    settingData = new DeviceSetting()
                    {
                        Name = "Auto Numbering Enabled",
                        Grouping = "Device Settings",
                        DataType = typeof(bool).ToString(),
                        Data = true
                    };
                    settings.ExtendedSettings.Add(settingData);
                }
                settingData.Data = value;
            }
        }

        protected override CompatibilityMatch CompatibilityLevel => CompatibilityMatch.HwAndSw;

        /// <summary>
        /// The value read and written is settings.Location. The "Location For Position 000"
        /// extended setting is created on first access, seeded from settings.Location, and the
        /// setter updates it so that position entries and ReadData see position 000 at this
        /// location. The getter does not read that entry back.
        /// </summary>
        protected virtual int location
        {
            get
            {
                var settingData = settings.ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Location For Position 000", StringComparison.InvariantCultureIgnoreCase));
                if (settingData == null)
                {
                    settingData = new DeviceSetting()
                    {
                        Name = "Location For Position 000",
                        Grouping = "Position Location",
                        DataType = typeof(int).ToString(),
                        Data = settings.Location
                    };
                    settings.ExtendedSettings.Add(settingData);
                }
                return this.settings.Location;
            }
            set
            {
                // settings.Location is assigned first, so an entry created just below is seeded
                // with the new value before being set to it again.
                this.settings.Location = value;
                var settingData = settings.ExtendedSettings
                    .FirstOrDefault(es => es.Name.Equals("Location For Position 000", StringComparison.InvariantCultureIgnoreCase));
                if (settingData == null)
                {
                    settingData = new DeviceSetting()
                    {
                        Name = "Location For Position 000",
                        Grouping = "Position Location",
                        DataType = typeof(int).ToString(),
                        Data = settings.Location
                    };
                    settings.ExtendedSettings.Add(settingData);
                }
                settingData.Data = value;
            }
        }

        protected override int scanMinimum => 2000;

        public override IList<KeyValuePair<string, string>> SupportedProductModels => supportedProductModels;

        #endregion

        #region Contructors

        #endregion

        #region Methods

        /// <summary>
        /// Reads Product Name and Model Name from the driver, trims and upper-cases them, and
        /// returns HwAndSw only when both match entries in SupportedProductModels. A null read, a
        /// non-string value or any exception yields Incompatible. For example, " umc " becomes
        /// "UMC" and matches a model value.
        /// </summary>
        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            var compatibilityLevel = CompatibilityMatch.Incompatible;
            try
            {
                var productNameStt = driver.Read("Product Name");
                var modelNameStt = driver.Read("Model Name");
                if (productNameStt == null || modelNameStt == null)
                    return compatibilityLevel;

                var productName = productNameStt.Data as string;
                var modelName = modelNameStt.Data as string;
                if (productName == null || modelName == null)
                    return compatibilityLevel;

                var productNameMatch = SupportedProductModels
                    .Any(pm => productName.Trim().ToUpper().Equals(pm.Key));
                var modelNameMatch = SupportedProductModels
                    .Any(pm => modelName.Trim().ToUpper().Equals(pm.Value));
                if (productNameMatch && modelNameMatch)
                    compatibilityLevel = CompatibilityMatch.HwAndSw;
            }
            catch (Exception)
            {
                // We do not want to log anything from this method.
                // exceptions need not be errors,
                // they may simply be informing us that this driver was not compatible with the point
            }
            return compatibilityLevel;
        }

        /// <summary>
        /// Both Load overloads run the base load first and only then assign CacheSettingList.
        /// </summary>
        public override void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory
            , IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            base.Load(instrumentId, driver, settingFactory, dataFactory, logger, configProvider);
            CacheSettingList = GetCacheSettingList();
        }

        public override void Load(Guid instrumentId, Guid connectionId, IDriver driver, ISettingCacheFactory settingFactory
            , IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            base.Load(instrumentId, connectionId, driver, settingFactory, dataFactory, logger, configProvider);
            CacheSettingList = GetCacheSettingList();
        }


        /// <summary>
        /// Applies a "Location For Position NNN" key through CacheSettingList. The value must parse
        /// as an int, and the matched phrase is then looked up case-insensitively, so only the
        /// three-digit names 000 to 032 resolve. For example, key "location for position 007" with
        /// value "12" finds the 007 accessor, stores 12 and returns true. "Location For Position 7"
        /// matches the pattern but no table name, so it returns false.
        /// </summary>
        protected virtual bool ChangePositionSetting(KeyValuePair<string, string> setting)
        {
            var processed = false;

            // attempt to match spec
            var regex = new Regex(@"Location For Position ([0-9]+)", RegexOptions.IgnoreCase);
            // The pattern is unanchored, so the key only has to contain the phrase. Groups[0] is
            // the matched phrase, not the whole key.
            var positionMatch = regex.Match(setting.Key);
            if (!positionMatch.Success || !int.TryParse(setting.Value, out int locationValue))
                return processed;

            var offset = 0;
            if (!int.TryParse(positionMatch.Groups[1].Value, out offset))
                return processed;

            var match = CacheSettingList.FirstOrDefault(cs => cs.Key.Equals(positionMatch.Groups[0].Value, StringComparison.InvariantCultureIgnoreCase));
            // When nothing matches, FirstOrDefault on KeyValuePair yields a default pair with a
            // null Key, which this check catches.
            if (string.IsNullOrEmpty(match.Key))
                return processed;
            var result = match.Value.Value(locationValue);
            // Success is judged by the accessor returning a boxed Int32, which both kinds of
            // position accessor do after an int write.
            processed = result != null && result.GetType().Equals(typeof(Int32));

            return processed;
        }

        /// <summary>
        /// Handles Location Number and Auto Numbering Enabled here and passes other keys to the
        /// base. When none of these report a change, it tries the key as a position setting. In
        /// portable mode, every key except the exact, case-sensitive "Portable Mode" is refused
        /// with false.
        /// </summary>
        protected override bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            var changed = false;

            if (portableMode && !setting.Key.Equals("Portable Mode"))
                return changed;

            if (setting.Key.Equals("Location Number", StringComparison.InvariantCultureIgnoreCase))
            {
                // A value that does not parse leaves changed false. The key then falls through to
                // ChangePositionSetting, which rejects it because it lacks the position phrase.
                if (int.TryParse(setting.Value, out int locationValue))
                {
                    location = locationValue;
                    changed = true;
                }
            }
            else if (setting.Key.Equals("Auto Numbering Enabled", StringComparison.InvariantCultureIgnoreCase))
            {
                if (bool.TryParse(setting.Value, out bool numberingValue))
                {
                    autoNumber = numberingValue;
                    changed = true;
                }
            }
            else
            {
                changed = base.ChangeSetting(setting);
            }

            // Position keys go to the base first and reach the position table only when the base
            // returns false.
            if (changed)
                return changed;

            return ChangePositionSetting(setting);
        }

        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
        {
            var settingList = base.GetCacheSettingList();

            settingList = GetDynamicCacheSettingList(settingList);

            return settingList;
        }

        /// <summary>
        /// Appends one auto-numbering accessor and 33 position accessors, named "Location For
        /// Position 000" to "Location For Position 032". Position 000 reads and writes location,
        /// while each other position keeps its own extended setting. A null list starts a new one.
        /// </summary>
        protected virtual IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetDynamicCacheSettingList(
            IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> settingList = null)
        {
            if (settingList == null)
                settingList = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();

            settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>(
                "Auto Numbering Enabled"
                , new KeyValuePair<Type, Func<object, object>>(
                    typeof(Boolean)
                    , new Func<object, object>(s =>
                    {   // Get/Set
                        if (s != null && typeof(Boolean).Equals(s.GetType()))
                            autoNumber = (bool)s;
                        return autoNumber;
                    })
                )));
            var positionLocation = @"Location For Position {0}";
            for (var i = 0; i < 33; i++)
            {
                var positionLocationStr = string.Format(positionLocation, i.ToString("000"));
                if (i == 0)
                {   // special case Location For Position 000, 
                    // this setting overrides Location Number
                    settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>(
                        positionLocationStr
                        , new KeyValuePair<Type, Func<object, object>>(
                            typeof(Int32)
                            , new Func<object, object>(s =>
                            {   // Get/Set
                                if (s != null && typeof(Int32).Equals(s.GetType()))
                                    location = (int)s;
                                return location;
                            })
                        )));
                }
                else
                {
                    // A for-loop variable is shared by all iterations, so it is copied into a
                    // body-scoped local. Without the copy, every closure would see the final value
                    // 33. positionLocationStr is declared in the body for the same reason.
                    var offset = i;
                    settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>(
                        positionLocationStr
                        , new KeyValuePair<Type, Func<object, object>>(
                            typeof(Int32)
                            , new Func<object, object>(s =>
                            {   // Get/Set
                                // The entry is found by case-sensitive name. When absent, it is
                                // created with the default location + offset taken at that moment.
                                // For example, with location 100, the first access to position 005
                                // creates it at 105, and a later change of location does not move
                                // it.
                                var settingData = settings.ExtendedSettings
                                .FirstOrDefault(es => es.Name.Equals(positionLocationStr));
                                if (settingData == null)
                                {
                                    settingData = new DeviceSetting()
                                    {
                                        DataType = typeof(Int32).ToString(),
                                        Grouping = "Position Location",
                                        Name = positionLocationStr,
                                        Data = location + offset
                                    };
                                    settings.ExtendedSettings.Add(settingData);
                                }
                                if (s != null && typeof(Int32).Equals(s.GetType()))
                                    settingData.Data = (int)s;
                                return settingData.Data;
                            })
                        )));
                }
            }
            return settingList;
        }

        /// <summary>
        /// Reads the stored instrument for this Id from a setting cache, which is disposed at the
        /// end, and reapplies its location, auto-numbering and position values. Nothing is applied
        /// when the cache has no such instrument. Location is set before the position keys, so a
        /// cached "Location For Position 000" wins over Location Number, and newly created position
        /// entries are seeded from the loaded location.
        /// </summary>
        protected virtual void LoadCachedSettings()
        {
            using (var cache = settingFactory.CreateSettingCache())
            {
                var instrument = cache.SelectInstruments(Id).FirstOrDefault();
                if (instrument == null)
                    return;

                // cache settings
                CachedInstrument = instrument;
                // This local array hides the settings field inside this block.
                var settings = instrument.InstrumentSetting.Settings.ToArray();

                // location
                var locationSetting = settings.FirstOrDefault(s => s.Name.Value.ToUpper().Equals("LOCATION NUMBER"));
                if (locationSetting != null && int.TryParse(locationSetting.Value.Value, out int locationValue))
                    location = locationValue;

                // auto numbering
                var autoNumberingSetting = settings.FirstOrDefault(s => s.Name.Value.ToUpper().Equals("AUTO NUMBERING ENABLED"));
                if (autoNumberingSetting != null && bool.TryParse(autoNumberingSetting.Value.Value, out bool numberingValue))
                    autoNumber = numberingValue;

                // positional numbers
                foreach (var setting in settings.Where(s => s.Name.Value.ToUpper().Contains("POSITION")))
                {
                    ChangePositionSetting(new KeyValuePair<string, string>(setting.Name.Value, setting.Value.Value));
                }
            }
        }

        /// <summary>
        /// Reads the instrument clock and takes the machine time right after the read. It then
        /// stores the difference in seconds as instrumentClockOffset and sets clockLastChecked to
        /// that machine time. When no clock is read, clockLastChecked is cleared and the offset is
        /// left as it was.
        /// </summary>
        protected override void LoadRealTimeClock()
        {
            // use 2 reads to determine rtc skew
            DateTimeOffset? instrumentClock = null;
            var rtcSetting = TalkToInstrument(() => Driver
                .Read("Clock"));
            var machineClock = DateTimeOffset.Now;
            if (rtcSetting != null && rtcSetting.Data != null)
                instrumentClock = (DateTimeOffset?)rtcSetting.Data;

            if (instrumentClock == null)
            {
                clockLastChecked = null;
                return;
            }

            int firmware;
            // Applies to firmware 102 and below, or to a version string that is not an integer.
            // The read value is moved back by the number of days in the machine's current month,
            // for example 30 days in a 30-day month. If the moved value is still at least
            // instrumentClockOffsetMax times instrumentClockInstantUpdateMultiplier seconds off,
            // the value returned by Driver.UpdateClock is used instead.
            if (!int.TryParse(this.settings.FirmwareVersion, out firmware) || firmware <= 102)
            {
                var instrumentClockInverted = instrumentClock.Value.AddDays(
                    DateTime.DaysInMonth(machineClock.Year, machineClock.Month) * -1).DateTime;

                if (Math.Abs((machineClock.DateTime - instrumentClockInverted).TotalSeconds)
                    >= (instrumentClockOffsetMax * instrumentClockInstantUpdateMultiplier))
                {   // instant update behind the scenes
                    // this should more or less never happen
                    instrumentClock = Driver.UpdateClock();
                }
                else
                {
                    // .DateTime drops the offset, so assigning back to DateTimeOffset? applies the
                    // local machine offset to the shifted time.
                    instrumentClock = instrumentClockInverted;
                }
            }
            clockLastChecked = machineClock;
            // The result is positive when the instrument is behind the machine, and a null clock
            // gives 0.
            instrumentClockOffset = (machineClock - instrumentClock)?.TotalSeconds ?? 0.0;
        }

        /// <summary>
        /// Cached values are applied after the base load, so they override what the base load set
        /// for location, auto numbering and positions.
        /// </summary>
        protected override void LoadSettings()
        {
            base.LoadSettings();
            LoadCachedSettings();
        }

        /// <summary>
        /// Compares the instrument's answers with the values the driver already holds, taken
        /// through GetSetting before the read. Outside portable mode, only status and serial number
        /// are read. In portable mode, location, sample, hold and initial-delay times are read too,
        /// and any difference forces a settings reload. A serial number mismatch drops the driver.
        /// Otherwise the status flags, scan timer and status list are updated from the Device
        /// Status bitmap.
        /// </summary>
        protected override void LoadStatus()
        {
            var deviceStatus = GetBitmapSettingData(Driver.GetSetting("Device Status"));
            var serialNumber = (uint?)Driver.GetSetting("Serial Number")?.Data;
            var address = (int?)Driver.GetSetting("Location Number")?.Data;
            var sampleTime = (TimeSpan?)Driver.GetSetting("Sample Time")?.Data;
            var holdTime = (TimeSpan?)Driver.GetSetting("Hold Time")?.Data;
            var initialDelay = (TimeSpan?)Driver.GetSetting("Initial Delay")?.Data;

            // Outside portable mode, the other four keys are absent from deviceData, so their
            // values stay null and the change check below cannot fire.
            var statusFields = portableMode == true
                ? new[] {
                    "Device Status",
                    "Serial Number",
                    "Location Number",
                    "Sample Time",
                    "Hold Time",
                    "Initial Delay"
                } : new[] {
                    "Device Status",
                    "Serial Number"
                };
            var deviceData = TalkToInstrument(() => Driver
                .Read(statusFields));

            // status
            var deviceStatusSetting = deviceData["Device Status"];
            // Serial Number
            // Take advantage of the fact that NULLABLE is smart
            // this is valid .Data as uint? == null, and will handle a null reference
            var deviceSerialNumber = deviceData.ContainsKey("Serial Number")
                ? deviceData["Serial Number"].Data as uint?
                : (uint?)null;
            var deviceAddress = deviceData.ContainsKey("Location Number")
                ? deviceData["Location Number"].Data as int?
                : (int?)null;
            var deviceSampleTime = deviceData.ContainsKey("Sample Time") 
                ? deviceData["Sample Time"].Data as TimeSpan?
                : (TimeSpan?)null;
            var deviceHoldTime = deviceData.ContainsKey("Hold Time")
                ? deviceData["Hold Time"].Data as TimeSpan?
                : (TimeSpan?)null;
            var deviceInitialDelay = deviceData.ContainsKey("Initial Delay") 
                ? deviceData["Initial Delay"].Data as TimeSpan?
                : (TimeSpan?)null;

            if (serialNumber != deviceSerialNumber)
            {   // disconnect if the driver was talking to the wrong instrument
                // will reconnect on next scan
                Driver = null;
                LoadStatus();
                return;
            }

            // Each field counts only when the device returned it, so only values read in portable
            // mode can trigger the reload.
            if (
                (deviceAddress.HasValue && deviceAddress != address)
                || (deviceSampleTime.HasValue && deviceSampleTime != sampleTime)
                || (deviceHoldTime.HasValue && deviceHoldTime != holdTime)
                || (deviceInitialDelay.HasValue && deviceInitialDelay != initialDelay)
                )
            {   // Log a forced update that the settings changed
                // refresh of settings is required
                LoadSettings();
                SaveCacheSettings();
                // When Structure is an IInstrumentStructure, the SendMessage override below sends
                // one copy of it per position location.
                SendMessage(MessageType.ConfigChangeEvent, true, Structure
                    , string.Format("Status Change: The device at location \"{0}\" had a status change."
                        , Structure.Settings.Location.ToString()));
                //  trigger a recalc
                LoadStatus();
                return;
            }

            // device status
            var deviceStatusBitmap = GetBitmapSettingData(deviceStatusSetting);

            var deviceStatusData = (IBitmap)deviceStatusSetting.Data;

            status.Running = deviceStatusData.OptionEnabled("Running");
            status.Sampling = deviceStatusData.OptionEnabled("Sampling");
            status.NewData = deviceStatusData.OptionEnabled("New Data");

            // "Retransmit" and "Retransmitting" move to the setting cache
            // we do not need either, retransmit is always on if buffer reads are enabled
            // if buffer reads are not enabled then they are not available from read buffer
            lock (timerLock)
            {
                // inform the timer we are sampling so it resets its self
                if (!isStarted)
                {
                    // The timer is started here only when it is idle and the instrument reports
                    // running or sampling with both sample and hold times known. The interval is
                    // derived from the last sample time.
                    if ((status.Running || status.Sampling)
                        && settings.SampleTime != null && settings.HoldTime != null)
                    {
                        scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Missing);
                        scanTimer.Start();
                    }
                }
            }

            // extended status messaging
            foreach (var sl in new List<KeyValuePair<string, bool>>()
            {
                new KeyValuePair<string, bool>("Device Error", deviceStatusData.OptionEnabled("Device Error")),
                new KeyValuePair<string, bool>("Purge", deviceStatusData.OptionEnabled("Purge")),
                new KeyValuePair<string, bool>("Stirrer", deviceStatusData.OptionEnabled("Stirrer")),
                new KeyValuePair<string, bool>("Slide", deviceStatusData.OptionEnabled("Slide")),
                new KeyValuePair<string, bool>("Last Cycle", deviceStatusData.OptionEnabled("Last Cycle")),
                new KeyValuePair<string, bool>("Pausing", deviceStatusData.OptionEnabled("Pausing")),
            })
            {
                // When the key is absent, FirstOrDefault returns a default pair with a null Key,
                // which the comparison below treats as no match. A flag is added when it turns on
                // and removed when it turns off, so each of these six keys appears while its flag
                // is set.
                var found = status.StatusList.FirstOrDefault(i => i.Key == sl.Key);
                var match = !found.Equals(new KeyValuePair<string, bool>());
                if (sl.Value && !match)
                    status.StatusList.Add(sl);
                else if (!sl.Value & match)
                    status.StatusList.Remove(found);
            }

            // The first argument is the driver's held setting taken before the read, and the
            // second is the status just read.
            ProcessDeviceStatusChange(deviceStatus, deviceStatusBitmap);
        }

        /// <summary>
        /// Returns null, not an empty list, when the base read yields nothing. Each sample's
        /// Location is treated as a position number and replaced with that position's location. For
        /// example, a sample at 5 formats as "005", matches "Location For Position 005" and, with
        /// that entry at 105, becomes 105. Samples with no matching entry keep their location.
        /// </summary>
        protected override IList<ISample> ReadData(bool isBufferRead)
        {
            var sampleList = base.ReadData(isBufferRead);

            if (sampleList == null || sampleList.Count < 1)
                return null;

            // Only position entries already created and holding data take part. The Grouping match
            // here is case-sensitive.
            var positionSettings = settings.ExtendedSettings
                .Where(es => es.Grouping.Equals("Position Location"))
                .Where(es => es.Data != null)
                .ToArray();
            foreach (var sample in sampleList)
            {
                var loc = positionSettings.FirstOrDefault(es => es.Name.EndsWith(sample.Location.ToString("000")));
                if (loc != null)
                    sample.Location = (int)loc.Data;
            }

            return sampleList;
        }

        /// <summary>
        /// Runs under writeLock. It writes the cache first, then pushes the point's settings plus
        /// any changed channel enables to the driver in a single Write, and returns true once that
        /// call returns.
        /// </summary>
        public override bool SaveSettings()
        {
            lock (writeLock)
            {
                // write to the cache first
                SaveCacheSettings();

                // write to the driver
                // always save all settings incase one of the properties were updated
                // this will also reset up and down arrows on the instrument
                var serialNumberSetting = Driver.GetSetting("Serial Number");
                var productNameSetting = Driver.GetSetting("Product Name");
                var modelNameSetting = Driver.GetSetting("Model Name");
                var calibrationDueDataSetting = Driver.GetSetting("Calibration Due Date");
                var holdTimeSetting = Driver.GetSetting("Hold Time");
                var sampleTimeSetting = Driver.GetSetting("Sample Time");
                var initialDelaySetting = Driver.GetSetting("Initial Delay");
                var sampleCycleSetting = Driver.GetSetting("Sample Cycle");
                // A null serial number is written as 0. Otherwise the text must parse as an
                // unsigned integer, or uint.Parse throws.
                serialNumberSetting.Data = settings.SerialNumber == null
                    ? 0u
                    : uint.Parse(settings.SerialNumber);
                productNameSetting.Data = settings.ProductName;
                modelNameSetting.Data = settings.ModelName;
                // CalibrationDueDate is read through .Value, so it must hold a value here.
                calibrationDueDataSetting.Data = settings.CalibrationDueDate.Value;
                // Times are whole seconds, so HoldTime 90 becomes 00:01:30. A null value, or a
                // sample time below 1, leaves the driver's current value in place.
                holdTimeSetting.Data = settings.HoldTime == null
                    ? holdTimeSetting.Data
                    : new TimeSpan(0, 0, (int)settings.HoldTime);
                sampleTimeSetting.Data = settings.SampleTime == null || settings.SampleTime < 1
                    ? sampleTimeSetting.Data
                    : new TimeSpan(0, 0, (int)settings.SampleTime);
                initialDelaySetting.Data = settings.InitialDelay == null
                    ? initialDelaySetting.Data
                    : new TimeSpan(0, 0, (int)settings.InitialDelay);
                sampleCycleSetting.Data = settings.SampleCycles;

                var driverSettings = new List<ISetting>()
                {
                    serialNumberSetting,
                    productNameSetting,
                    modelNameSetting,
                    calibrationDueDataSetting,
                    holdTimeSetting,
                    sampleTimeSetting,
                    initialDelaySetting,
                    sampleCycleSetting
                };

                // The remainder of the settable properties...
                var channels = structure.Channels;
                foreach (var channel in channels)
                {
                    // Names are built as "<ChannelType> Channel <Id as three digits> Enable", so
                    // channel 3 gives "... Channel 003 Enable". A channel is skipped when its
                    // setting is not a bitmap. It is added only when Data Enable or Alarm Enable
                    // differs from the channel.
                    var channelEnableSetting = Driver.GetSetting(
                        string.Format("{0} Channel {1} Enable",
                        channel.ChannelType, channel.Id.ToString("000")));
                    var bmp = channelEnableSetting.Data as IBitmap;
                    if (bmp == null)
                        continue;
                    if (bmp.OptionEnabled("Data Enable") != channel.Enabled
                        || bmp.OptionEnabled("Alarm Enable") != channel.AlarmEnabled)
                    {
                        bmp.SetOption("Data Enable", channel.Enabled);
                        bmp.SetOption("Alarm Enable", channel.AlarmEnabled);
                        driverSettings.Add(channelEnableSetting);
                    }
                }

                TalkToInstrument(() => Driver.Write(driverSettings));

                return true;
            }
        }
        #endregion

        /// <summary>
        /// Stops the scan timer under timerLock and checks the instrument's New Data flag through a
        /// high-priority queue item before scanning. With no new data, the scan is retried up to
        /// three times by restarting the timer with a retry interval. Once scanRetry reaches 3,
        /// base.Scan runs whether or not new data was seen.
        /// </summary>
        protected override void Scan(object sender, ElapsedEventArgs args)
        {
            lock (timerLock)
            {
                scanTimer.Stop();

                // check for new data before we get the sample time but after we have the connection
                Exception tempException = null;
                var newData = false;
                lock (sampleLock)
                {
                    const int waitInMs = 15000;
                    // The queue item runs on the driver's queue. Its finally block pulses
                    // sampleLock, so the waiting thread below wakes whether the read succeeded or
                    // failed. Any exception is stored and rethrown on this thread after the wait.
                    QueueItem queueItem = new QueueItem(
                    () =>
                    {
                        try
                        {
                            var ds = (IBitmap)TalkToInstrument(() => Driver.Read("Device Status")).Data;
                            newData = ds.OptionEnabled("New Data");
                        }
                        catch (Exception oEx)
                        {
                            tempException = oEx;
                            return;
                        }
                        finally
                        {
                            lock (sampleLock)
                            {
                                Monitor.PulseAll(sampleLock);
                            }
                        }
                    }, waitInMs);

                    Driver.ConnectionHighPriorityEnQueue(queueItem);

                    // wait for the queue item to be processed
                    Monitor.Wait(sampleLock, waitInMs);
                }

                if (tempException != null)
                    throw tempException;

                if (!newData && scanRetry < 3)
                {
                    scanRetry++;
                    scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Retry);
                    scanTimer.Start();
                    return;
                }

                base.Scan(sender, args);
            }
        }

        /// <summary>
        /// Data that is not an IInstrumentStructure passes straight to the base. For a structure,
        /// one message is sent per Position Location entry with non-null data. Each runs on its own
        /// task with a copy of the structure field whose Location is that entry's value. With no
        /// such entries nothing is sent, and the tasks run independently, so messages may arrive in
        /// any order.
        /// </summary>
        protected override void SendMessage(MessageType type, bool success, object data, string message)
        {
            if (!(data is IInstrumentStructure))
            {
                base.SendMessage(type, success, data, message);
                return;
            }

            var positionList = settings.ExtendedSettings
                .Where(es => es.Grouping.Equals("Position Location", StringComparison.InvariantCultureIgnoreCase))
                .ToArray();
            foreach (var position in positionList)
            {
                if (position.Data != null)
                    Task.Factory.StartNew(() =>
                    {   // create a "new" structure per sample
                        // The JSON round trip gives each task its own copy, so setting Location on
                        // one does not touch the shared structure or the other copies. Settings
                        // must deserialize as DeviceSettings for the cast.
                        var tempStructure = JsonConvert.DeserializeObject<InstrumentStructure>(
                            JsonConvert.SerializeObject(structure));
                        ((DeviceSettings)tempStructure.Settings).Location = (int)position.Data;
                        base.SendMessage(type, success, tempStructure, message);
                    });
            }
        }
    }
}
