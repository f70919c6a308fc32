/*
 * Represents one Modbus instrument point that only works with an IApexDriver and translates
 * between user-facing settings and the driver's named settings, status bitmaps and samples.
 * ChangeSetting edits state in memory only: device options, channel thresholds and six LED
 * percentage properties. SaveSettings later writes that state to the instrument as one batch.
 * GetSettingList, LoadSettingsFromCache and SaveSettings all share the LED properties through
 * closures. LoadStatus polls the device, watches the serial number, the settings-change timestamp
 * and the location ID, and reloads when any of them changes. ReadData fetches samples and queues a
 * time gap for a buffer read when one is detected.
 */
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;

namespace LORLEDOR.Instrument.Class.ApexPoint {
    /// <summary>
    /// Most of the shared state used below (settings, structure, status, the locks, scanTimer,
    /// bufferQueue) comes from ModbusPoint; this class overrides its hooks.
    /// </summary>
    public class ApexPoint : ModbusPoint {
        /// <summary>
        /// Holds the same object as Driver, typed as IApexDriver, so the override methods can call
        /// it directly; it may be null after LoadStatus clears it.
        /// </summary>
        private IApexDriver driver;

        /// <summary>
        /// Reports BestMatch as this class's own level, the same value GetDeviceCompatibility
        /// returns on a name match.
        /// </summary>
        protected override CompatibilityMatch CompatibilityLevel { get { return CompatibilityMatch.BestMatch; } }

        /// <summary>
        /// Each pair needs its key inside the upper-cased product name and its value inside the
        /// upper-cased model name for a device to count as compatible.
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("APC", "APEX") };
        /// <summary>
        /// The six LED properties hold intensity as a percentage per colour, not a 0-255 byte; hex
        /// text is converted at the edges by the hex helpers below.
        /// </summary>
        protected virtual uint ledDutyCycleRedEven { get; set; }
        protected virtual uint ledDutyCycleRedOdd { get; set; }
        protected virtual uint ledDutyCycleGreenEven { get; set; }
        protected virtual uint ledDutyCycleGreenOdd { get; set; }
        protected virtual uint ledDutyCycleBlueEven { get; set; }
        protected virtual uint ledDutyCycleBlueOdd { get; set; }

        public override IList<KeyValuePair<string, string>> SupportedProductModels { get { return supportedProductModels; } }

        public ApexPoint() {
        }

        /// <summary>
        /// The setter accepts null, which LoadStatus uses to drop the driver when the serial number
        /// changes; any other type that is not an IApexDriver throws.
        /// </summary>
        public override IDriver Driver {
            get {
                return driver;
            }
            set {
                if (value != null && !(value is IApexDriver)) {
                    throw new Exception("Invalid type exception: The ApexPoint class can only accept drivers that implement the IApexDriver interface.");
                }

                driver = value as IApexDriver;
            }
        }

        /// <summary>
        /// Reads the product and model names from the driver and compares them with
        /// SupportedProductModels; a missing name, a failed read or any exception all give NoMatch.
        /// </summary>
        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver) {
            var returnValue = CompatibilityMatch.NoMatch;
            if (driver is IApexDriver) {
                try {
                    var productName = driver.Read("Product Name")?.Data as string;
                    var modelName = driver.Read("Model Name")?.Data as string;
                    if (productName != null && modelName != null) {
                        // Matching is case-insensitive and by substring, so a product name of "
                        // apc 1 " becomes "APC 1" and matches the key "APC"; the model check only
                        // looks at pairs whose key already matched.
                        var possibleProducts = SupportedProductModels.Where(pm => productName.Trim().ToUpper().Contains(pm.Key));
                        var hasKey = possibleProducts.Any();
                        var hasValue = possibleProducts.Any(pm => !string.IsNullOrEmpty(pm.Value) && modelName.Trim().ToUpper().Contains(pm.Value));
                        if (hasKey && hasValue) {
                            returnValue = CompatibilityMatch.BestMatch;
                        }
                    }
                }
                catch (Exception) {
                    // Don't report the exception here.  This is only for determining compatibility
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Runs under writeLock, takes the driver's current setting objects, overwrites their data
        /// from the in-memory settings, and writes them in one batch; returns true when no write
        /// result reports failure.
        /// </summary>
        public override bool SaveSettings() {
            lock(writeLock) {
            // This runs first so settings.Location can take a non-zero Location ID before the
            // cache is written.
            SaveCacheSettings();

            List<ISetting> driverSettings;
            var holdTimeSetting = driver.GetSetting("Hold Time");
            var sampleTimeSetting = driver.GetSetting("Sample Time");
            var initialDelaySetting = driver.GetSetting("Initial Delay");
            var deviceOptionsSetting = driver.GetSetting("Device Options");
            var locationSetting = GetLocationSetting();
            var lastChangeSetting = driver.GetSetting("Last Setting Change Timestamp");

            // Hold time is stored in whole seconds, so 90 becomes a TimeSpan of 00:01:30; a null
            // value keeps the driver's current data.
            holdTimeSetting.Data = settings.HoldTime.HasValue ? new TimeSpan(0, 0, (int)settings.HoldTime.Value) : holdTimeSetting.Data;
            // A sample time below 1 second is ignored, and the driver's existing value is written
            // back unchanged.
            sampleTimeSetting.Data = settings.SampleTime.HasValue && settings.SampleTime >= 1 ? new TimeSpan(0, 0, (int)settings.SampleTime.Value) : sampleTimeSetting.Data;
            initialDelaySetting.Data = settings.InitialDelay.HasValue ? new TimeSpan(0, 0, (int)settings.InitialDelay.Value) : initialDelaySetting.Data;
            // The four settings in the list that follows are written on every save, whether or not
            // they changed.
            deviceOptionsSetting.Data = DeviceOptions != null ? DeviceOptions : deviceOptionsSetting.Data;

            driverSettings = new List<ISetting>() { holdTimeSetting, sampleTimeSetting, initialDelaySetting, deviceOptionsSetting };

            // Add the Software LED Duty Cycle
            foreach (var ext in GetSettingList().Where(s => s.Key.StartsWith("LED Duty Cycle")).ToArray()) {
                // The setting keys from GetSettingList are used directly as driver setting names;
                // a name the driver does not have returns null and is skipped.
                var dutyCycleHex = driver.GetSetting(ext.Key);
                if (dutyCycleHex != null) {
                    // Calling a setting function with null only reads the current property and
                    // stores nothing, so this writes the stored percentage, such as 100 for a full
                    // red channel.
                    dutyCycleHex.Data = ext.Value.Value(null);
                    driverSettings.Add(dutyCycleHex);
                }
            }

            foreach (var c in structure.Channels) {
                // Channel ids are zero-padded to three digits, so particle channel 1 is addressed
                // as "Particle Channel 001 Enable".
                var setting = driver.GetSetting(string.Format("{0} Channel {1} Enable", c.ChannelType, c.Id.ToString("000")));
                var options = setting.Data as IBitmap;

                // The enable bitmap is only added to the batch when a data or alarm flag differs
                // from the channel's state, which keeps the write smaller.
                if (options != null && (options.OptionEnabled("Data Enable") != c.Enabled || options.OptionEnabled("Alarm Enable") != c.AlarmEnabled)) {
                    options.SetOption("Data Enable", c.Enabled);
                    options.SetOption("Alarm Enable", c.AlarmEnabled);

                    driverSettings.Add(setting);
                }

                // A threshold of zero or less is never sent, so a threshold cannot be cleared to
                // zero through this path.
                if (c.ThresholdLow > 0) {
                    var thresholdSetting = driver.GetSetting(string.Format("{0} Channel {1} Threshold Low", c.ChannelType, c.Id.ToString("000")));
                    if (!thresholdSetting.Data.Equals(c.ThresholdLow)) {
                        // Particle thresholds are converted to uint, which drops the fractional
                        // part, so 25.9 is written as 25; other channel types keep the double.
                        thresholdSetting.Data = c.ChannelType.Equals("Particle") ? (uint)c.ThresholdLow : c.ThresholdLow;
                        driverSettings.Add(thresholdSetting);
                    }
                }
                if (c.ThresholdHigh > 0) {
                    var thresholdSetting = driver.GetSetting(string.Format("{0} Channel {1} Threshold High", c.ChannelType, c.Id.ToString("000")));
                    if (!thresholdSetting.Data.Equals(c.ThresholdHigh)) {
                        thresholdSetting.Data = c.ChannelType.Equals("Particle") ? (uint)c.ThresholdHigh : c.ThresholdHigh;
                        driverSettings.Add(thresholdSetting);
                    }
                }
            }

            // The location is written only when GetLocationSetting fell back to Location Number,
            // which happens when Location ID is null or zero.
            if (locationSetting.Name == "Location Number") {
                locationSetting.Data = settings.Location;
                driverSettings.Add(locationSetting);
            }

            // TalkToInstrument yields keyed boolean results; the save succeeds only if none of
            // them is false, so an empty result also counts as success.
            return !this.TalkToInstrument(() => {
                lock(communicationLock) {
                    var saveResult = driver.Write(driverSettings);
                    // The change timestamp is read back inside the same lock right after the
                    // write, so the driver already holds the new timestamp when LoadStatus next
                    // compares old and new values.
                    driver.Read(lastChangeSetting);
                    return saveResult;
                }
            }).Any(r => !r.Value);
            }
        }

        /// <summary>
        /// Applies one named setting to in-memory state and returns true when it was applied;
        /// SaveSettings must run afterwards to reach the instrument. Names are matched in upper
        /// case, so key case does not matter except for "Portable Mode".
        /// </summary>
        protected override bool ChangeSetting(KeyValuePair<string, string> setting) {
            var retVal = false;
            var settingType = setting.Key.ToUpper();
            var isLocationBracket = settingType.Equals("LOCATION BRACKET");
            var isSoftwareControlled = settingType.Equals("SOFTWARE CONTROLLED RGB LED");
            var isSoftwareLED = settingType.StartsWith("LED DUTY CYCLE");
            // The pattern is not anchored, so a key such as "Particle Channel 002 Threshold High"
            // gives group 2 "002" and group 4 "HIGH".
            var ndCheck = new Regex(@"(PARTICLE CHANNEL) ([0-9]*) (THRESHOLD) (LOW|HIGH)");
            var ndMatch = ndCheck.Match(settingType);

            // Only allow the Portable Mode setting to be changed when in portable mode
            if (portableMode && !setting.Key.Equals("Portable Mode")) {
                // In portable mode every key except "Portable Mode" is refused here; that key then
                // falls through to the base class, because none of the checks below match it.
                return retVal;
            }
            else if (isLocationBracket | isSoftwareControlled) {
                var check = false;
                // If the value does not parse as a boolean, check stays false, so text such as
                // "yes" turns the option off.
                bool.TryParse(setting.Value, out check);

                // Without a device options bitmap there is nothing to set, and the setting is
                // refused.
                if (DeviceOptions == null) {
                    return retVal;
                }

                if (isLocationBracket) {
                    DeviceOptions.SetOption("Location Bracket", check);
                }
                else {
                    DeviceOptions.SetOption("Software Controlled RGB LED", check);
                }

                // The option only reaches the instrument through SaveSettings, which copies
                // DeviceOptions into the "Device Options" setting.
                SetDeviceOptions(DeviceOptions);
                retVal = true;
            }
            else if (isSoftwareLED) {
                // example: red LED Duty Cycle Even = FF0000, LED code must be in hex, and must be having 6 characters
                var isEven = settingType.EndsWith("EVEN");
                var isOdd = settingType.EndsWith("ODD");
                uint redHex = 0, greenHex = 0, blueHex = 0;

                try {
                    // Only keys ending in EVEN or ODD pass this check, such as "LED Duty Cycle
                    // Even". A key like "LED Duty Cycle Even - Red" starts with the prefix but
                    // ends in RED, so it returns false.
                    if (string.IsNullOrEmpty(setting.Value) || setting.Value.Length < 6 || !(isEven || isOdd))
                        return retVal;

                    // A value of "#ff0000" becomes "FF0000", which is the text stored in the
                    // extended setting.
                    string ledHexCode = setting.Value.Trim(new char[] { '#' }).ToUpper();
                    // Parsing turns each pair into a percentage: "FF0000" gives red 100, green 0
                    // and blue 0.
                    if (!ParseHexFullColorCode(ledHexCode, out redHex, out greenHex, out blueHex)) {
                        return retVal;
                    }
                   
                    if (isEven) {
                        // The extended setting is updated only if LoadSettingsFromCache has
                        // created it; the percentage properties are set either way.
                        var extended = settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals("LED Duty Cycle Even"));
                        if (extended != null) {
                            extended.Data = ledHexCode;
                        }
                        // These properties are what SaveSettings later sends through the
                        // GetSettingList functions.
                        ledDutyCycleRedEven = redHex;
                        ledDutyCycleGreenEven = greenHex;
                        ledDutyCycleBlueEven = blueHex;
                    }
                    else {
                        var extended = settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals("LED Duty Cycle Odd"));
                        if (extended != null) {
                            extended.Data = ledHexCode;                            
                        }
                        ledDutyCycleRedOdd = redHex;
                        ledDutyCycleGreenOdd = greenHex;
                        ledDutyCycleBlueOdd = blueHex;
                    }

                    retVal = true;
                }
                catch (Exception) {
                    return retVal;
                }
            }
            else if (ndMatch.Success) {
                var particleChannel = 0;
                var threshold = 0.0;

                // Both the channel number and the threshold must parse; "001" parses to 1 and
                // matches the channel whose Id is 1.
                if (!int.TryParse(ndMatch.Groups[2].Value, out particleChannel) || !double.TryParse(setting.Value, out threshold)) {
                    return retVal;
                }

                // Only a particle channel with that Id is changed; an unknown channel refuses the
                // setting.
                var channel = structure.Channels.FirstOrDefault(c => c.ChannelType.Equals("Particle") && c.Id.Equals(particleChannel));
                if (channel == null) {
                    return retVal;
                }

                if (ndMatch.Groups[4].Value.Equals("LOW")) {
                    // The threshold takes effect on the device at the next SaveSettings, and only
                    // if it is above zero.
                    channel.ThresholdLow = threshold;
                }
                else {
                    channel.ThresholdHigh = threshold;
                }
                retVal = true;
            }
            else {
                // Any other key is left to the base class.
                retVal = base.ChangeSetting(setting);
            }

            return retVal;
        }

        /// <summary>
        /// Adds six LED entries to the base list, each pairing a name with uint and a function that
        /// stores a non-null uint argument and always returns the current value.
        /// </summary>
        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetSettingList() {
            var settingList = base.GetSettingList();

            var ledChgRed = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Even - Red", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    // The argument is unboxed to uint, so a boxed int or any other type throws
                    // InvalidCastException instead of being stored.
                    if (s != null) {
                        ledDutyCycleRedEven = (uint)s;
                    }
                    return ledDutyCycleRedEven;
                }));

            var ledChgRedOdd = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Odd - Red", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    if (s != null) {
                        ledDutyCycleRedOdd = (uint)s;
                    }
                    return ledDutyCycleRedOdd;
                }));

            var ledChgGreen = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Even - Green", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    if (s != null) {
                        ledDutyCycleGreenEven = (uint)s;
                    }
                    return ledDutyCycleGreenEven;
                }));

            var ledChgGreenOdd = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Odd - Green", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    if (s != null) {
                        ledDutyCycleGreenOdd = (uint)s;
                    }
                    return ledDutyCycleGreenOdd;
                }));

            var ledChgBlue = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Even - Blue", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    if (s != null) {
                        ledDutyCycleBlueEven = (uint)s;
                    }
                    return ledDutyCycleBlueEven;
                }));

            var ledChgBlueOdd = new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>
                ("LED Duty Cycle Odd - Blue", new KeyValuePair<Type, Func<object, object>>(typeof(uint), s => {
                    if (s != null) {
                        ledDutyCycleBlueOdd = (uint)s;
                    }
                    return ledDutyCycleBlueOdd;
                }));

            // SaveSettings finds these six entries by the "LED Duty Cycle" prefix, so a renamed
            // entry would no longer be written.
            settingList.Add(ledChgRed);
            settingList.Add(ledChgRedOdd);
            settingList.Add(ledChgGreen);
            settingList.Add(ledChgGreenOdd);
            settingList.Add(ledChgBlue);
            settingList.Add(ledChgBlueOdd);

            return settingList;
        }

        /// <summary>
        /// After the base load, picks settings.Location from the device's Location ID, from
        /// Location Number, or from the setting cache, depending on which values exist and on
        /// portable mode.
        /// </summary>
        protected override void LoadSettings() {
            base.LoadSettings();

            // When the read returns nothing, the location set by the base load is kept.
            var locationSettings = TalkToInstrument(() => driver.Read(new string[] { "Location Number", "Location ID" }));
            if (locationSettings.Count < 1) {
                return;
            }

            // A key missing from the read gives a default pair with a null Value, so
            // GetLocationSetting falls back to asking the driver.
            var locationSetting = GetLocationSetting(locationSettings.FirstOrDefault(s => s.Key.Equals("Location Number")).Value,
                locationSettings.FirstOrDefault(s => s.Key.Equals("Location ID")).Value);
            var locationIdSet = locationSetting != null && locationSetting.Data != null;

            // The temp LID is what the instrument has.  If portable mode is enabled then load the temp LID from device, otherwise lookup correct value
            if (locationIdSet && (locationSetting.Name == "Location ID" || portableMode) && (int)locationSetting.Data != 0) {
                // A non-zero Location ID is always trusted; a non-zero Location Number is trusted
                // only in portable mode.
                settings.Location = (int)locationSetting.Data;
            } else {
                // Otherwise the cached "Location Number" wins. For example, with Location ID 0, a
                // device Location Number 12 and a cached "7", the location becomes 7; with no
                // cached value it becomes 12.
                using(var settingDb = settingFactory.CreateSettingCache()) {
                    var inst = settingDb.SelectInstruments(Id).FirstOrDefault();
                    if(inst != null) {
                        var locationSettingTemp = inst.InstrumentSetting.Settings.ToArray().FirstOrDefault(s => s.Name.Value == "Location Number");
                        // The cached text must parse as a short, so a value above 32767 does not
                        // parse and falls back to the device value or 0.
                        settings.Location = (locationSettingTemp != null && short.TryParse(locationSettingTemp.Value.Value, out var loc) ? loc : locationIdSet ? (int)locationSetting.Data : 0);
                    }
                    else {
                        settings.Location = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure both LED hex strings exist as extended settings, then always rebuilds them
        /// from the six percentage properties, so the properties win over any cached text.
        /// </summary>
        protected override void LoadSettingsFromCache() {
            base.LoadSettingsFromCache();

            var odd = settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals("LED Duty Cycle Odd"));
            var even = settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals("LED Duty Cycle Even"));

            // The settings are created with string data type and added to the list only when
            // missing, so repeated loads do not add duplicates.
            if (odd == null) {
                odd = new DataStructures.DeviceSetting() { Name = "LED Duty Cycle Odd", Description = "The 6 digit hex color code for the RGB LED blink on odd seconds.", DataType = typeof(string).ToString() };
                settings.ExtendedSettings.Add(odd);
            }
            if (even == null) {
                even = new DataStructures.DeviceSetting() { Name = "LED Duty Cycle Even", Description = "The 6 digit hex color code for the RGB LED blink on even seconds.", DataType = typeof(string).ToString() };
                settings.ExtendedSettings.Add(even);
            }

            // For odd percentages red 100, green 0 and blue 0, the odd setting becomes "FF0000".
            odd.Data = GetFullHexColorCode(ledDutyCycleRedOdd, ledDutyCycleGreenOdd, ledDutyCycleBlueOdd);
            even.Data = GetFullHexColorCode(ledDutyCycleRedEven, ledDutyCycleGreenEven, ledDutyCycleBlueEven);
        }

        /// <summary>
        /// Snapshots the serial number, status bitmap, Location ID and change timestamp, reads
        /// fresh values, and either restarts (serial, settings or location changed) or updates
        /// running flags, the scan timer and the status list.
        /// </summary>
        protected override void LoadStatus() {
            // The old values come from the driver's stored settings before the read, so they can
            // be compared with what the read returns.
            var oldStatus = GetBitmapSettingData(driver.GetSetting("Extended Device Status"));
            var serialNumber = driver.GetSetting("Extended Serial Number");
            // A missing serial setting gives null, which differs from any serial number read from
            // the device and forces a driver reset.
            var oldNumber = serialNumber != null && serialNumber.Data != null ? (uint?)serialNumber.Data : default(uint?);
            var locationSetting = driver.GetSetting("Location ID");
            var oldLocationNumber = locationSetting != null && locationSetting.Data != null ? (int?)locationSetting.Data : default;
            ISetting oldChangeTimeSetting = null;
            var oldChangeTime = default(DateTimeOffset?);

            // The old timestamp setting is fetched inside the same lock as the read, so it is the
            // instance the read will refresh; its data is taken before the read runs.
            var readings = TalkToInstrument(() => {
                lock(communicationLock) {
                    oldChangeTimeSetting = driver.GetSetting("Last Setting Change Timestamp");
                    oldChangeTime = oldChangeTimeSetting != null && oldChangeTimeSetting.Data != null ? (DateTimeOffset?)oldChangeTimeSetting.Data : default(DateTimeOffset?);
                    return driver.Read(new string[] {"Location ID", "Extended Device Status", "Extended Serial Number", "Last Sample Timestamp", "Last Setting Change Timestamp",
                    "Run-time Particle Alarm High", "Run-time Particle Alarm Low", "Run-time Analog Alarm High", "Run-time Analog Alarm Low" });
                }
            });

            // The run-time alarm bitmaps are used below without null checks, so the read has to
            // return all four.
            var lastSample = readings["Last Sample Timestamp"];
            var newStatus = readings["Extended Device Status"];
            var newLocationNumber = readings["Location ID"] != null ? readings["Location ID"].Data as int? : default;
            var newNumber = readings["Extended Serial Number"] != null ? readings["Extended Serial Number"].Data as uint? : default;
            var newChangeTime = readings["Last Setting Change Timestamp"] != null ? readings["Last Setting Change Timestamp"].Data as DateTimeOffset? : default(DateTimeOffset?);
            var particleHighsInsideAlarm = readings["Run-time Particle Alarm High"].Data as IBitmap;
            var particleLowsInsideAlarm = readings["Run-time Particle Alarm Low"].Data as IBitmap;
            var analogHighsInsideAlarm = readings["Run-time Analog Alarm High"].Data as IBitmap;
            var analogLowsInsideAlarm = readings["Run-time Analog Alarm Low"].Data as IBitmap;

            // If the serial number has changed, reload the driver so we are talking to a new instance of the serial interface.
            if (oldNumber != newNumber) {
                // Clearing Driver and calling LoadStatus again starts the whole check over; it
                // stops repeating once two reads report the same serial number.
                Driver = null;
                LoadStatus();
                return;
            }

            // If the settings or the location number changed, reload the settings, report the change and start over.
            if (!oldChangeTime.Equals(newChangeTime) || oldLocationNumber != newLocationNumber) {
                // Settings are reloaded and cached before the warning, so the message shows the
                // location just loaded; the next pass sees equal timestamps and carries on.
                LoadSettings();
                SaveCacheSettings();
                SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{ Structure.Settings.Location.ToString() }\" had a status change.");
                LoadStatus();
                return;
            }

            // The converted status is passed to ProcessDeviceStatusChange at the end, which
            // compares it with the old one.
            var deviceStatusThresholds = GetBitmapSettingData(newStatus);

            // The above check will populate or reset the Ids and Bitmap members with new values, so the below references those properties/values.
            var statusData = (IBitmap)newStatus.Data;
            // These three flags are copied straight from the bitmap on every poll.
            status.Running = statusData.OptionEnabled("Running");
            status.Sampling = statusData.OptionEnabled("Sampling");
            status.NewData = statusData.OptionEnabled("New Data");

            // The timer is started only while the point is not started, and only if the device
            // reports running or sampling and both sample and hold times are known.
            lock(timerLock) {
                if (!isStarted) {
                    if (status.Running || status.Sampling) {
                        // If the sample and hold times are known, we can start the scan timer.
                        // Sample time and hold time might not be greater than 0 if the instrument sends us its settings
                        // before the point object is started.
                        if (settings.SampleTime != null && settings.HoldTime != null) {
                            // The interval comes from the last sample time using the Missing scan
                            // type.
                            scanTimer.Interval = GetScanInterval(settings.LastSampleTime, ScanType.Missing);
                            scanTimer.Start();
                        }
                    }
                }
            }

            // Every device-level flag is listed with its current bit value; the loop below turns
            // the list into additions and removals on status.StatusList.
            var flags = new List<KeyValuePair<string, bool>>() { new KeyValuePair<string, bool>("Device Error", statusData.OptionEnabled("Device Error")),
                new KeyValuePair<string, bool>("Purge", statusData.OptionEnabled("Purge")), new KeyValuePair<string, bool>("Stirrer", statusData.OptionEnabled("Stirrer")), new KeyValuePair<string, bool>("Slide", statusData.OptionEnabled("Slide")),
                new KeyValuePair<string, bool>("Last Cycle", statusData.OptionEnabled("Last Cycle")), new KeyValuePair<string, bool>("Pausing", statusData.OptionEnabled("Pausing")), new KeyValuePair<string, bool>("Data Validation", statusData.OptionEnabled("Data Validation")),
                new KeyValuePair<string, bool>("Location Validation", statusData.OptionEnabled("Location Validation")), new KeyValuePair<string, bool>("Laser", statusData.OptionEnabled("Laser")), new KeyValuePair<string, bool>("Flow", statusData.OptionEnabled("Flow")),
                new KeyValuePair<string, bool>("Service", statusData.OptionEnabled("Service")), new KeyValuePair<string, bool>("Threshold High", statusData.OptionEnabled("Threshold High")), new KeyValuePair<string, bool>("Threshold Low", statusData.OptionEnabled("Threshold Low")),
                new KeyValuePair<string, bool>("Laser Power", statusData.OptionEnabled("Laser Power")), new KeyValuePair<string, bool>("Laser Current", statusData.OptionEnabled("Laser Current")), new KeyValuePair<string, bool>("Laser Supply", statusData.OptionEnabled("Laser Supply")),
                new KeyValuePair<string, bool>("Laser Life", statusData.OptionEnabled("Laser Life")), new KeyValuePair<string, bool>("No Flow", statusData.OptionEnabled("No Flow")), new KeyValuePair<string, bool>("Photoamp Supply", statusData.OptionEnabled("Photoamp Supply")),
                new KeyValuePair<string, bool>("Background", statusData.OptionEnabled("Background")), new KeyValuePair<string, bool>("Photodiode", statusData.OptionEnabled("Photodiode")), new KeyValuePair<string, bool>("Calibration Due Date", statusData.OptionEnabled("Calibration Due Date")),
                new KeyValuePair<string, bool>("Location Bracket", statusData.OptionEnabled("Location Bracket"))
            };

            // Add status for each channel
            if (structure.Channels != null) {
                foreach (ChannelSettings channel in structure.Channels) {
                    // Per-channel names follow the setting naming, such as "Analog Channel 003
                    // High", while the alarm bitmaps use the shorter option name "Channel 003".
                    var highName = string.Format("{0} Channel {1} High", channel.ChannelType, channel.Id.ToString("000"));
                    var lowName = string.Format("{0} Channel {1} Low", channel.ChannelType, channel.Id.ToString("000"));
                    var channelName = "Channel " + channel.Id.ToString("000");
                    var threshBitmap = channel.ChannelType.Equals("Particle") ? particleLowsInsideAlarm : analogLowsInsideAlarm;
                    var insideBitmap = channel.ChannelType.Equals("Particle") ? particleHighsInsideAlarm : analogHighsInsideAlarm;

                    // The High flag comes from the run-time alarm-high bitmap and the Low flag
                    // from the alarm-low bitmap for the channel's type.
                    flags.Add(new KeyValuePair<string, bool>(highName, insideBitmap.OptionEnabled(channelName)));
                    flags.Add(new KeyValuePair<string, bool>(lowName, threshBitmap.OptionEnabled(channelName)));
                }
            }

            // An entry is added only when its flag is set and it is missing, and removed only when
            // its flag is clear and it is present, so repeated polls add no duplicates.
            foreach (var item in flags) {
                var currentValue = status.StatusList.FirstOrDefault(i => i.Key == item.Key);
                // FirstOrDefault returns a default pair (null key, false) when nothing matches,
                // and that default is how "not found" is detected.
                var exists = !currentValue.Equals(default(KeyValuePair<string, bool>));

                if (item.Value && !exists)
                    status.StatusList.Add(item);
                else if (!item.Value && exists)
                    status.StatusList.Remove(currentValue);
            }

            // The status comparison runs last, after any restart path has returned.
            ProcessDeviceStatusChange(oldStatus, deviceStatusThresholds);
        }

         /// <summary>
         /// Sends a status-change warning when there was no earlier status or the masked status
         /// values differ; no new status means no message, and errors are reported as a message
         /// instead of thrown.
         /// </summary>
         protected override void ProcessDeviceStatusChange(int? oldStatus, int? newStatus) {
             try {
                 if (!newStatus.HasValue) {
                     return;
                 }

                 // Base does some checking that isn't required for this point type
                 if (!oldStatus.HasValue || ((oldStatus.Value & 0xFFFFFFF9) != (newStatus.Value & 0xFFFFFFF9))) {
                     // Both values are masked before the comparison, so a change only in the bits
                     // cleared by 0xFFFFFFF9 sends no warning.
                     SendMessage(MessageType.Warning, true, Structure, $"Status Change: The device at location \"{ Structure.Settings.Location.ToString() }\" had a status change.");
                 }
             }
             catch (Exception e) {
                 // The exception text goes into the message so a failed status check does not stop
                 // the caller's polling.
                 SendMessage("Time: {0} Error: Could not process status change for the device at location \"{1}\".\r\n {2}", new object[] { DateTimeOffset.Now.ToString(), Structure.Settings.Location.ToString(), e.ToString() });
             }
         }

        /// <summary>
        /// Reads either the device buffer or the current samples, drops current readings that are
        /// empty, have no timestamp or repeat the last one, and queues a possible gap between the
        /// last and current timestamps.
        /// </summary>
        protected override IList<ISample> ReadData(bool isBufferRead) {
            DateTimeOffset? lastTime;
            IList<ISample> data = null;

            // The previous timestamp and the read are taken under one lock, so the comparison
            // below uses the timestamp that was current when this read ran.
            lock (sampleIndexLock) {
                if(isBufferRead) {
                    lastTime = BufferRecord?.TimeStamp;
                    
                    data = TalkToInstrument(() => driver.GetSamples());
                }
                else {
                    lastTime = CurrentRecordTimestamp;
                    data = TalkToInstrument(() => driver.GetCurrentSamples());
                }
            }

            // If no data, don't do anything
            if(data == null || data.Count < 1) {
                return null;
            }

            // Ensure that the current has been updated (it can be a timestamp of DateTimeOffset.MinValue)
            var currentTime = data.First().Timestamp != default(DateTimeOffset) ? (DateTimeOffset?)data.First().Timestamp : default;
            // Buffer reads go on even when the first sample has a default timestamp; current reads
            // stop here.
            if(!currentTime.HasValue && !isBufferRead) {
                return null;
            }

            // Verify this is new data
            if(!isBufferRead && lastTime.HasValue && (long)(lastTime.Value - currentTime.Value).TotalSeconds == 0) {
                // The difference is truncated to whole seconds, so readings 0.9 s apart count as
                // the same sample and return null.
                return null;
            }

            // A gap is only looked for on current reads; buffer reads are what fill such gaps.
            if(!isBufferRead && PossibleDataGap(lastTime, currentTime)) {
                lock(bufferLock) {
                    // The queued pair is the missing interval (last, current), and PulseAll wakes
                    // any thread waiting on bufferLock to take it.
                    bufferQueue.Enqueue(new KeyValuePair<DateTimeOffset?, DateTimeOffset?>(lastTime, currentTime));
                    Monitor.PulseAll(bufferLock);
                }
            }

            // Return data
            return data;
        }

        /// <summary>
        /// When the device has a non-zero Location ID, it overwrites settings.Location before the
        /// base class writes the cache.
        /// </summary>
        protected override void SaveCacheSettings() {
            var locationSetting = GetLocationSetting(null, null);
            // Comparing the name tells which setting was chosen; when it is "Location Number", the
            // existing settings.Location is kept.
            if(locationSetting.Name == "Location ID") {
                settings.Location = (int)locationSetting.Data;
            }

            base.SaveCacheSettings();
        }

        /// <summary>
        /// Joins three two-character codes into a six-character hex colour; percentages 100, 50 and
        /// 0 give "FF7F00".
        /// </summary>
        protected string GetFullHexColorCode(uint red, uint green, uint blue) {
            StringBuilder sbHex = new StringBuilder(7);
            sbHex.Append(GetHexSingleColorCode(red));
            sbHex.Append(GetHexSingleColorCode(green));
            sbHex.Append(GetHexSingleColorCode(blue));

            return sbHex.ToString();
        }

        /// <summary>
        /// Maps a percentage to 0-255 and truncates, so 50 becomes 127.5 and then 127, which is
        /// "7F". A value over 100 can need three hex digits (101 gives 257, "101") and then returns
        /// null, which StringBuilder.Append adds as nothing.
        /// </summary>
        protected string GetHexSingleColorCode(uint color) {
            //convert color/intensity value in % to 0-255
            color = (uint)(((decimal)color / 100) * 255);

            //convert to hex
            var hexCode = color.ToString("X2");

            //should be 2 character
            return hexCode.Length == 2 ? hexCode : null;
        }

        /// <summary>
        /// Returns false for null, short or non-hex text; the out values may already hold the
        /// colours parsed before a failure.
        /// </summary>
        protected bool ParseHexFullColorCode(string hexCode, out uint red, out uint green, out uint blue) {
            var retVal = false;
            red = blue = green = 0;

            if (string.IsNullOrEmpty(hexCode) || hexCode.Length < 6)
                return retVal;

            try {
                // The length check runs before '#' is trimmed, so "#FF000" passes it, trims to
                // five characters, and Substring(4, 2) throws, which gives false.
                string fullHex = hexCode.Trim(new char[] { '#' }).ToUpper();

                // A pair that is not hex gives null, and reading .Value then throws; the catch
                // turns that into false.
                red = ParseHexSingleColorCode(fullHex.Substring(0, 2)).Value;
                green = ParseHexSingleColorCode(fullHex.Substring(2, 2)).Value;
                blue = ParseHexSingleColorCode(fullHex.Substring(4, 2)).Value;

                retVal = true;
            }
            catch (Exception) {
                return retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Parses exactly two hex characters in the invariant culture and converts 0-255 into a
        /// truncated percentage; anything else returns null.
        /// </summary>
        protected uint? ParseHexSingleColorCode(string hexCode) {
            uint rgb = 0;

            if (string.IsNullOrEmpty(hexCode) || hexCode.Length != 2 || !uint.TryParse(hexCode, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out rgb)) {
                return null;
            }

            //convert from 0-255 to 0-100% intensity
            rgb = (uint)(((decimal)rgb / 255) * 100);
            // "7F" is 127, and 127/255*100 is 49.8, stored as 49, so a 50 percent value read back
            // through hex becomes 49.
            return rgb;
        }

        /// <summary>
        /// Prefers the Location ID setting and falls back to Location Number when the ID is
        /// missing, has no data or is zero; passing already-read settings avoids asking the driver
        /// for them.
        /// </summary>
        private ISetting GetLocationSetting(ISetting locNumber = null, ISetting locID = null) {
            // If the location ID is 0 this means the current setting is invalid or hasn't been computed yet, meaning the location ID setting will be empty
            var locationSetting = locID ?? driver.GetSetting("Location ID");

            // If location number exists and location id == null or 0, use the location number
            if (locationSetting == null || locationSetting.Data == null || (int)locationSetting.Data == 0) {
                // The fallback result can still be null when the driver has no Location Number,
                // and callers that read Name then throw.
                locationSetting = locNumber ?? driver.GetSetting("Location Number");
            }

            return locationSetting;
        }
    }
}
