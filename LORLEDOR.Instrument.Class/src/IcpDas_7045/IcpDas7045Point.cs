using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LORLEDOR.DataStructures;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Communication.IcpDas.Dcon.Interfaces;
using LORLEDOR.Communication.IcpDas.Dcon.Concretes;
using LORLEDOR.Core;
using Newtonsoft.Json;
using LORLEDOR.Instrument.Class.DconPoint;

namespace LORLEDOR.Instrument.Class.IcpDas_7045
{
    /// <summary>
    /// Adds IAlarmTower on top of DconPoint. The tower members below act on the channels named by
    /// the 'Alarm Tower ... State' extended settings and report success as Booleans.
    /// </summary>
    public class IcpDas7045Point : DconPoint.DconPoint, IAlarmTower
    {
        /// <summary>
        /// Bits of 'All Channel Data' that belong to any alarm tower channel, rebuilt by
        /// UpdateAlarmTowerStates. LoadStatus compares only these bits, so a change on a line
        /// outside every tower never triggers a re-apply. While it is zero both sides of that
        /// comparison are zero, so nothing is re-applied until the first update.
        /// </summary>
        protected Int32 channelBitmapMask = 0;
        /// <summary>
        /// Tower bits as last seen on the device, already ANDed with channelBitmapMask. Its Options
        /// are copied once from the device bitmap so that line names can be set on it.
        /// </summary>
        protected Bitmap channelBitmapState = new Bitmap { Data = 0, Options = new Dictionary<String, Int32>() };
        /// <summary>
        /// Per-line safe values last read from the device. LoadSettings and LoadSafeValues set it
        /// to null when the device returns no 'Safe Value'.
        /// </summary>
        protected Bitmap safeValue = new Bitmap { Data = 0, Options = new Dictionary<String, Int32>() };
        /// <summary>
        /// Per-line power-on values last read from the device; set to null the same way as
        /// safeValue when the device returns none.
        /// </summary>
        protected Bitmap powerOn = new Bitmap { Data = 0, Options = new Dictionary<String, Int32>() };

        /// <summary>
        /// LoadStatus recomputes this when it detects a change and sets it when WatchdogHasOccurred
        /// reports a timeout. A FEED WATCHDOG command clears it only after re-arming the watchdog;
        /// while it is false, that command is just forwarded to the driver.
        /// </summary>
        private Boolean watchdogOcurred = false;

        /// <summary>
        /// Module codes this point claims through SupportedModules; a one-entry list.
        /// </summary>
        private IList<String> supportedModules = new List<String>()
        {
            "7045"
        };

        #region Public Accessors

        public override IList<String> SupportedModules
        {
            get
            {
                return supportedModules;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pushes the point's in-memory state to the device under writeLock. The cache is saved
        /// first, then only settings whose values differ from the device are queued, and all queued
        /// settings go out in one Driver.Write through TalkToInstrument. Returns true once the
        /// write has been issued; the per-setting results are not inspected.
        /// </summary>
        public override Boolean SaveSettings()
        {
            lock (writeLock)
            {
                SaveCacheSettings();
                var driverSettings = new List<ISetting>();

                // Setting objects from the driver. Their Data is compared with the point's fields,
                // and the same objects are reused as the write payload.
                var newModuleConfigSettings = Driver.GetSetting("Module Configuration");
                var newWatchdogStatusSettings = base.driver.GetSetting("Watchdog Status");
                var newWatchdogConfigSettings = Driver.GetSetting("Watchdog Configuration");
                var newAllSettings = Driver.GetSetting("All Channel Data");

                // Configurations are compared by their ToString text. The module configuration is
                // queued only when the driver's value is present and its text differs from
                // moduleConfig.
                var moduleConfigTemp = newModuleConfigSettings.Data as IModuleConfiguration;
                if (moduleConfigTemp != null && !moduleConfigTemp.ToString().Equals(moduleConfig.ToString()))
                {
                    newModuleConfigSettings.Data = moduleConfig;
                    driverSettings.Add(newModuleConfigSettings);
                }

                var newWatchdogStatusTemp = new WatchdogStatus(newWatchdogStatusSettings);
                var watchdogConfigTemp = newWatchdogConfigSettings.Data as IWatchdogConfiguration;
                // A changed watchdog configuration is queued with the watchdog status, but the
                // status is included only when it reports Timedout true. A null or false Timedout
                // sends the configuration alone.
                if (watchdogConfigTemp != null && !watchdogConfigTemp.ToString().Equals(watchdogConfig.ToString()))
                {
                    if (newWatchdogStatusSettings != null)
                    {
                        if (newWatchdogStatusTemp.Timedout != null)
                        {
                            if (newWatchdogStatusTemp.Timedout.Value)
                            {
                                driverSettings.Add(newWatchdogStatusSettings);
                            }
                        }
                    }
                    newWatchdogConfigSettings.Data = watchdogConfig;
                    driverSettings.Add(newWatchdogConfigSettings);
                }

                var productCode = this.ToString();
                var bitmapTemp = newAllSettings.Data as IBitmap;
                // For product codes containing 7067p, the bitmap gets SetOneIndex(true) before any
                // option lookup. LoadStatus, UpdateAlarmTowerStates and ToggleChannelState repeat
                // this step before they use options.
                if (bitmapTemp != null && productCode.ToLowerInvariant().Contains("7067p"))
                {
                    bitmapTemp.SetOneIndex(true);
                }

                if (bitmapTemp != null && structure.Channels.Any())
                {
                    // The channel's own On setting is found by its Id, but the bitmap option is
                    // found by its Line Number. For example, channel Id 2 with Line Number 5 reads
                    // 'Digital_Out Channel 002 On' and sets option 'Digital_Out Channel 005 On'.
                    String channelStr = "Digital_Out Channel {0} On";
                    foreach (var channel in structure.Channels)
                    {
                        var matchedSetting = channel.ExtendedChannelSettings.FirstOrDefault(s => s.Name.Equals(String.Format(channelStr, channel.Id.ToString("000"))));
                        var lineSetting = channel.ExtendedChannelSettings.FirstOrDefault(s => s.Name.Equals("Line Number"));
                        if (matchedSetting != null && lineSetting != null)
                        {
                            var option = bitmapTemp.Options.FirstOrDefault(o => o.Key.Equals(String.Format(channelStr, ((Int32)lineSetting.Data).ToString("000"))));
                            // An option missing from the bitmap comes back as a default pair with
                            // a null key and is skipped. An option for which OptionEnabled returns
                            // false is also left unchanged.
                            if (!String.IsNullOrEmpty(option.Key) && bitmapTemp.OptionEnabled(option.Key))
                            {
                                bitmapTemp.SetOption(option.Key, (Boolean)matchedSetting.Data);
                            }

                        }
                    }
                    // The whole channel bitmap is queued whenever it exists and channels exist,
                    // even if no option was changed.
                    driverSettings.Add(newAllSettings);
                }

                // All queued settings travel in a single Write; when nothing differed, Write is
                // still called, with an empty list.
                TalkToInstrument<IDictionary<ISetting, Boolean>>(() => { return Driver.Write(driverSettings); });

                return true;
            }
        }

        /// <summary>
        /// Sets one named tower state, then reloads channel settings so the point's channel view
        /// shows the new output bits. Returns EnableTowerState's result.
        /// </summary>
        public Boolean ToggleState(string state, Boolean enable)
        {
            var retVal = EnableTowerState(state, enable);
            LoadChannelSettings();

            return retVal;
        }

        public Boolean ToggleAlarm(Boolean enable)
        {
            // The && short-circuits: if turning Clear off fails, Alarm is not touched and false is
            // returned. The channel reload runs either way.
            var retVal = EnableTowerState("Clear", false) && EnableTowerState("Alarm", enable);
            LoadChannelSettings();
            return retVal;
        }

        public Boolean ToggleWarning(Boolean enable)
        {
            // Same order as ToggleAlarm: Clear is turned off first, and Warning is changed only if
            // that succeeded.
            var retVal = EnableTowerState("Clear", false) && EnableTowerState("Warning", enable);
            LoadChannelSettings();
            return retVal;
        }

        public Boolean ToggleFault(Boolean enable)
        {
            // Same order as ToggleAlarm, with Fault as the second state.
            var retVal = EnableTowerState("Clear", false) && EnableTowerState("Fault", enable);
            LoadChannelSettings();
            return retVal;
        }

        public Boolean TriggerClear()
        {
            // Inside the parentheses, && stops at the first failure, so a failed Alarm skips
            // Warning and Fault. The single & still forces the attempt to turn Clear on. For
            // example, if Warning fails, Clear is still set and the call returns false.
            var retVal = (EnableTowerState("Alarm", false) && EnableTowerState("Warning", false) && EnableTowerState("Fault", false)) & EnableTowerState("Clear", true);
            LoadChannelSettings();
            return retVal;
        }

        /// <summary>
        /// Turns off each listed state whose 'Alarm Tower In {state}' flag is not already off.
        /// Results are combined with &amp;= so every state is tried. An empty list, or states with
        /// no flag, return true.
        /// </summary>
        public Boolean ResetStates(List<String> states)
        {
            var retVal = true;

            foreach(var state in states)
            {
                String stateOnStr = @"Alarm Tower In {0}";
                // The flag name is matched without regard to case, so 'alarm' finds 'Alarm Tower
                // In Alarm'.
                var stateSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals(String.Format(stateOnStr, state), StringComparison.InvariantCultureIgnoreCase));

                // Only data whose text is exactly False counts as off; a Boolean false prints as
                // False. A missing flag skips the state.
                if (stateSetting != null && !stateSetting.Data.ToString().Equals("False"))
                {
                    var setSuccess = EnableTowerState(state, false);
                    retVal &= setSuccess;
                }
            }

            return retVal;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Lets the base class apply the channel settings first, then handles the 'On' ones itself
        /// by writing output bits to the device. Returns the base results plus one entry for each
        /// On request whose value is not Toggle.
        /// </summary>
        protected override List<KeyValuePair<String, Boolean>> ChangeChannelSettings(IEnumerable<KeyValuePair<Match, String>> settingMatches)
        {
            var changedList = base.ChangeChannelSettings(settingMatches);
            Boolean success = false;

            // The groups follow the channel regex in ChangeSettings. 'Digital_Out Channel 003 On'
            // gives ChannelType Digital_Out, ChannelId 003 and group 4 On, and the request's value
            // text becomes TurnOn. The query is deferred and is enumerated again in the loop
            // below.
            var toggleChannels = from sm in settingMatches
                                 where sm.Key.Groups[4].Value.Equals("On", StringComparison.InvariantCultureIgnoreCase)
                                 let match = sm.Key
                                 let value = sm.Value
                                 select new
                                 {
                                     SettingName = match.Groups[0].Value,
                                     ChannelType = match.Groups[1].Value,
                                     ChannelId = match.Groups[3].Value,
                                     TurnOn = value
                                 };

            // Parse failures land in the empty catch and leave success false. A TurnOn of Toggle
            // makes Boolean.Parse throw, and a channel id too large for Int32 makes Int32.Parse
            // throw.
            try
            {
                // Joins requests to existing channels by exact ChannelType text and numeric Id, so
                // 003 and 3 reach the same channel; requests for unknown channels drop out. Both
                // Any and ToggleChannelState enumerate this query, so parsing happens inside the
                // try both times.
                var channelStatesToSet = from cs in toggleChannels
                                         join c in structure.Channels
                                         on new { ChannelType = cs.ChannelType, Id = Int32.Parse(cs.ChannelId) } equals new { ChannelType = c.ChannelType, Id = c.Id }
                                         select new KeyValuePair<IChannelSettings, Boolean>(c as IChannelSettings, Boolean.Parse(cs.TurnOn));

                if (channelStatesToSet.Any())
                {
                    success = ToggleChannelState(channelStatesToSet);
                    if (success)
                    {
                        LoadChannelSettings();
                        // After a successful write, channel settings are reloaded and a
                        // DeviceStatusChange is sent for the point's location.
                        SendMessage(MessageType.DeviceStatusChange, true, Structure, String.Format(@"Status Change: The device at location ""{0}"" had a status change.", settings.Location.ToString()));
                    }
                }
            }
            catch { }

            // Toggle requests get no result entry. Every other On request is reported with the
            // shared success flag, so one failure marks the whole batch false.
            foreach (var toggle in toggleChannels.Where(tc => !tc.TurnOn.Equals("Toggle", StringComparison.InvariantCultureIgnoreCase)))
            {
                changedList.Add(new KeyValuePair<String, Boolean>(toggle.SettingName, success));
            }

            return changedList;
        }

        /// <summary>
        /// Sorts incoming name/value pairs into four groups by regex and applies them in a fixed
        /// order: channel settings, safe values, power-on values, then the remaining settings
        /// through the base class. The patterns are tried in that order, so a name that fits the
        /// channel pattern is never treated as a safe or power-on name.
        /// </summary>
        public override IEnumerable<KeyValuePair<String, Boolean>> ChangeSettings(IEnumerable<KeyValuePair<String, String>> settings)
        {

            var standardSettings = new List<KeyValuePair<String, String>>();
            var channelSettingMatches = new List<KeyValuePair<Match, String>>();
            var powerSettingMatches = new List<KeyValuePair<Match, String>>();
            var safeSettingMatches = new List<KeyValuePair<Match, String>>();

            foreach (var set in settings)
            {
                // Example names are 'Digital_Out Channel 003 On' (channel, group 3 = 003),
                // 'Digital_Out PowerOn 3' and 'Digital_Out Safe 3'. Matching ignores case, and the
                // whole name must match.
                var channelSettingRegex = new Regex(@"^([A-Za-z_]+) (Channel) ([0-9]+) ([A-Za-z ]+)$", RegexOptions.IgnoreCase);
                var powerSettingRegex = new Regex(@"^([A-Za-z_]+) (PowerOn) ([0-9]+)$", RegexOptions.IgnoreCase);
                var safeSettingRegex = new Regex(@"^([A-Za-z_]+) (Safe) ([0-9]+)$", RegexOptions.IgnoreCase);
                var channelMatch = channelSettingRegex.Match(set.Key);
                var powerOnMatch = powerSettingRegex.Match(set.Key);
                var safeMatch = safeSettingRegex.Match(set.Key);

                if (channelMatch.Success)
                {
                    channelSettingMatches.Add(new KeyValuePair<Match, String>(channelMatch, set.Value));
                    continue;
                }
                else if (powerOnMatch.Success)
                {
                    powerSettingMatches.Add(new KeyValuePair<Match, String>(powerOnMatch, set.Value));
                    continue;
                }
                else if (safeMatch.Success)
                {
                    safeSettingMatches.Add(new KeyValuePair<Match, String>(safeMatch, set.Value));
                    continue;
                }
                else
                {
                    standardSettings.Add(set);
                    continue;
                }
            }

            // Called even with an empty list, so the base channel handling always runs.
            var changeResults = ChangeChannelSettings(channelSettingMatches);

            if (safeSettingMatches.Any())
            {
                changeResults.AddRange(ChangeSafeValues(safeSettingMatches));
            }

            if (powerSettingMatches.Any())
            {
                changeResults.AddRange(ChangePowerOnValues(powerSettingMatches));
            }

            changeResults.AddRange(base.ChangeSettings(standardSettings));

            // SetDouts also writes its bitmap into 'All Channel Data', so a safe-value change on
            // its own drives the outputs to the safe pattern. Rewriting the power-on bitmap
            // afterwards makes the power-on pattern the last one sent. When power-on values were
            // part of this call, ChangePowerOnValues has already done that.
            if (!powerSettingMatches.Any() && safeSettingMatches.Any())
            {
                SetDouts(DoutType.PowerOnValue, powerOn);
            }

            return changeResults;
        }

        /// <summary>
        /// Edits the current safe-value bitmap by name. The bitmap is expanded into 'Safe'
        /// name/value strings, matching entries are replaced, the bitmap is rebuilt and written,
        /// and safeValue is reloaded from the device. Returns every safe entry with its parsed
        /// value as the Boolean, not a per-entry success flag; a value other than True or False
        /// makes Boolean.Parse throw.
        /// </summary>
        private List<KeyValuePair<String, Boolean>> ChangeSafeValues(List<KeyValuePair<Match, String>> safeMatches)
        {
            var safeStrings = Bitmap.GetSettingsFromBitmap("Safe", safeValue);

            foreach (var match in safeMatches)
            {
                // The first entry whose key contains the request's digits is replaced; for
                // example, 'Digital_Out Safe 3' updates the first key containing 3. The
                // replacement moves to the end of the list, and a request with no such key is
                // ignored.
                var safeString = safeStrings.FirstOrDefault(set => set.Key.Contains(match.Key.Groups[3].Value));
                if (!safeString.Equals(default(KeyValuePair<String, String>)))
                {
                    var key = safeString.Key;
                    safeStrings.Remove(safeString);
                    safeStrings.Add(new KeyValuePair<String, String>(key, match.Value));
                }
            }
            var newSettings = Bitmap.GetBitmapFromSettings(safeStrings) as Bitmap;

            SetDouts(DoutType.SafeValue, newSettings);

            // Reloading takes what the device now holds as safeValue instead of keeping the bitmap
            // just built.
            LoadSafeValues();

            return safeStrings.Select(st => new KeyValuePair<String, Boolean>(st.Key, Boolean.Parse(st.Value))).ToList();
        }

        /// <summary>
        /// Same edit cycle as ChangeSafeValues, applied to the 'Power On' strings of powerOn. It
        /// ends by writing the power-on pattern through SetDouts and reloading powerOn.
        /// </summary>
        private List<KeyValuePair<String, Boolean>> ChangePowerOnValues(List<KeyValuePair<Match, String>> powerOnMatches)
        {
            var powerOnStrings = Bitmap.GetSettingsFromBitmap("Power On", powerOn);

            foreach (var match in powerOnMatches)
            {
                var powerOnString = powerOnStrings.FirstOrDefault(set => set.Key.Contains(match.Key.Groups[3].Value));
                if (!powerOnString.Equals(default(KeyValuePair<String, String>)))
                {
                    var key = powerOnString.Key;
                    powerOnStrings.Remove(powerOnString);
                    powerOnStrings.Add(new KeyValuePair<String, String>(key, match.Value));
                }
            }

            var newSettings = Bitmap.GetBitmapFromSettings(powerOnStrings) as Bitmap;

            SetDouts(DoutType.PowerOnValue, newSettings);

            LoadPowerOnValues();

            return powerOnStrings.Select(st => new KeyValuePair<String, Boolean>(st.Key, Boolean.Parse(st.Value))).ToList();
        }

        /// <summary>
        /// Names such as 'Alarm Tower Red State' or 'Alarm Tower In Red' are kept only as string
        /// extended settings in the structure. Nothing is written to the device and the method
        /// returns false for them. Other names go to the base class, whose result is returned.
        /// </summary>
        protected override bool ChangeSetting(KeyValuePair<String, String> setting)
        {
            bool retVal = false;
            var towerRegex = new Regex("^Alarm Tower ([A-Za-z ]+)$", RegexOptions.IgnoreCase);


            if (towerRegex.Match(setting.Key).Success)
            {
                // The regex ignores case but this lookup does not, so a name that differs only in
                // case is added as a separate setting.
                var existing = structure.Settings.ExtendedSettings.FirstOrDefault(s => s.Name.Equals(setting.Key));

                if (existing == null)
                {
                    existing = new DeviceSetting()
                    {
                        Name = setting.Key,
                        Grouping = "Alarm Tower Settings",
                        DataType = typeof(string).ToString()
                    };

                    // New tower settings join the 'Alarm Tower Settings' group, which
                    // GetDynamicCacheSettingList saves to the cache.
                    structure.Settings.ExtendedSettings.Add(existing);
                }
                existing.Data = setting.Value;
            }
            else
            {
                retVal = base.ChangeSetting(setting);
            }

            return retVal;
        }

        /// <summary>
        /// Always runs the base handling first and ignores its result. Only FEED WATCHDOG, compared
        /// without regard to case, is special: it returns Driver.ProcessCommand's result, after
        /// first re-arming a watchdog that LoadStatus marked as timed out. Any other command
        /// returns true.
        /// </summary>
        public override Boolean ProcessCommand(String command, IEnumerable<KeyValuePair<String, String>> settings)
        {
            base.ProcessCommand(command, settings);

            if (command.ToUpperInvariant().Equals("FEED WATCHDOG"))
            {
                if (watchdogOcurred)
                {
                    // Current device values are read so the watchdog status and configuration
                    // objects can be written back, and so the safe and power-on bitmaps can be
                    // compared after the reset.
                    var instrumentSettings = TalkToInstrument<IDictionary<String, ISetting>>(() =>
                    {
                        return Driver.Read(new string[]
                        {
                            "Module Configuration",
                            "All Channel Data",
                            "Watchdog Configuration",
                            "Watchdog Status",
                            "Power On Value",
                            "Safe Value"
                    });
                    });

                    var conditionsSetting = instrumentSettings["All Channel Data"];
                    var moduleConfigSetting = instrumentSettings["Module Configuration"];
                    var moduleConf = moduleConfigSetting?.Data as IModuleConfiguration;

                    var newWatchdogConfigSettings = instrumentSettings["Watchdog Configuration"];
                    var newWatchdogConfig = moduleConfigSetting == null ? null : newWatchdogConfigSettings.Data as IWatchdogConfiguration;
                    var newWatchdogStatusSettings = instrumentSettings["Watchdog Status"];
                    var newWatchdogStatus = newWatchdogStatusSettings == null ? null : new WatchdogStatus(newWatchdogStatusSettings);

                    var powerOnSetting = instrumentSettings["Power On Value"];
                    var onValSetting = powerOnSetting == null ? null : (Bitmap)powerOnSetting.Data;

                    var safeValueSetting = instrumentSettings["Safe Value"];
                    var safeValueSettingData = safeValueSetting == null ? null : (Bitmap)safeValueSetting.Data;

                    // Order matters: the status reset is written first, then watchdogConfig is
                    // forced to Enabled and written together with the status setting, so the
                    // watchdog runs again before the outputs are rewritten.
                    var resetSuccess = TalkToInstrument<Boolean>(() => { return Driver.Write(Driver.GetSetting("Reset Watchdog Status")); });

                    watchdogConfig.Enabled = true;

                    newWatchdogConfigSettings.Data = watchdogConfig;


                    TalkToInstrument<IDictionary<ISetting, Boolean>>(() =>
                    {
                        return Driver.Write(
                            new List<ISetting>
                            {
                            newWatchdogStatusSettings,
                            newWatchdogConfigSettings
                            });
                    });
                    // Once watchdog has been reset, check safe and set it again
                    if (safeValue != null && safeValue != safeValueSettingData)
                    {
                        SetDouts(DoutType.SafeValue, safeValue);
                    }

                    // Once watchdog has been reset, check power on and set it again
                    if (powerOn != null && (powerOn != onValSetting || powerOn != conditionsSetting.Data))
                    {
                        // Power-on values are also rewritten when they differ from the 'All
                        // Channel Data' read before the reset. When both bitmaps are rewritten,
                        // power-on is sent last.
                        SetDouts(DoutType.PowerOnValue, powerOn);
                    }

                    // Settings are reloaded and the cache persisted before the flag is cleared, so
                    // an exception here leaves watchdogOcurred set for the next FEED WATCHDOG.
                    LoadSettings();
                    SaveCacheSettings();

                    watchdogOcurred = false;
                }

                return Driver.ProcessCommand(command, settings);
            }

            return true;
        }

        /// <summary>
        /// Drives every channel listed for a tower state to enable and, only if that succeeds,
        /// records enable in the 'Alarm Tower In {state}' flag, creating the flag on first use.
        /// Returns false when no 'Alarm Tower {state} State' setting exists. With no matching
        /// channels, ToggleChannelState has nothing to change and returns true whenever 'All
        /// Channel Data' can be read, so the flag is still recorded.
        /// </summary>
        protected virtual Boolean EnableTowerState(String state, Boolean enable)
        {
            var stateSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals(String.Format("Alarm Tower {0} State", state), StringComparison.InvariantCultureIgnoreCase));
            var stateOnStr = @"Alarm Tower In {0}";
            var stateOnSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals(String.Format(stateOnStr, state), StringComparison.InvariantCultureIgnoreCase));

            if (stateSetting == null)
            {
                return false;
            }
            else if (stateOnSetting == null)
            {
                stateOnSetting = new DeviceSetting()
                {
                    Name = String.Format(stateOnStr, state),
                    DataType = typeof(Boolean).ToString(),
                    Grouping = "Alarm Tower Settings"
                };

                structure.Settings.ExtendedSettings.Add(stateOnSetting);
            }

            // Writes the count and names of all extended settings to the console on every call.
            Console.WriteLine($"Extended Settings count:\t{structure.Settings.ExtendedSettings.Count}");
            foreach (var es in structure.Settings.ExtendedSettings)
            {
                Console.WriteLine($"\t{es.Name}");
            }

            var channels = from c in GetTowerStateChannels(state)
                           select new KeyValuePair<IChannelSettings, Boolean>(c, enable);

            var retVal = ToggleChannelState(channels);

            if (retVal)
            {
                // The flag changes only on success, so a failed write keeps the previously
                // recorded state.
                stateOnSetting.Data = enable;
            }

            return retVal;
        }

        /// <summary>
        /// Selects the channels whose non-empty Label appears anywhere in the state setting's text.
        /// For example, text 'Red,Horn' picks labels Red and Horn, and also a label Re. An unknown
        /// state gives an empty sequence. The result is a deferred query, so the setting's Data is
        /// read when the result is enumerated.
        /// </summary>
        protected virtual IEnumerable<IChannelSettings> GetTowerStateChannels(String state)
        {
            var stateSetting = structure.Settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals(String.Format("Alarm Tower {0} State", state), StringComparison.InvariantCultureIgnoreCase));

            if (stateSetting == null)
            {
                return Enumerable.Empty<IChannelSettings>();
            }

            return from c in structure.Channels
                   where !String.IsNullOrEmpty(c.Label) && ((String)stateSetting.Data).Contains(c.Label)
                   select c;
        }

        /// <summary>
        /// Restores tower settings from the cache. Only cache entries named 'Alarm Tower ...' that
        /// have no extended setting of the same name yet are added, as string settings, so values
        /// already in the structure win. Afterwards, the tower states are re-applied to the device.
        /// </summary>
        protected virtual void LoadAlarmTowerFromCache(IEnumerable<InstrumentSettingKeyValue> cacheSettings)
        {
            var towerRegex = new Regex("^Alarm Tower ([a-zA-Z ]+)$", RegexOptions.IgnoreCase);

            // The left join plus sl == null keeps only cache names absent from ExtendedSettings.
            // ToArray runs the join before the loop adds to ExtendedSettings, so that collection
            // is not modified while the join is still enumerating it.
            var towerStatusSettings = (from ins in cacheSettings
                                       join isl in structure.Settings.ExtendedSettings
                                       on ins.Name.Value equals isl.Name into c
                                       from sl in c.DefaultIfEmpty()
                                       where sl == null
                                       select new
                                       {
                                           CacheSetting = ins,
                                           Match = towerRegex.Match(ins.Name.Value)
                                       }).ToArray().Where(s => s.Match.Success);

            foreach (var s in towerStatusSettings)
            {
                structure.Settings.ExtendedSettings.Add(new DeviceSetting
                {
                    Name = s.CacheSetting.Name.Value,
                    Data = s.CacheSetting.Value.Value,
                    Grouping = "Alarm Tower Settings",
                    DataType = typeof(string).ToString()
                });
            }

            UpdateAlarmTowerStates();
        }

        /// <summary>
        /// Full reload from the device. Reads every key of SettingList, fills the point's fields
        /// and their mirrored extended settings, then loads module configuration, watchdog
        /// configuration and channel settings in that order. An empty read returns early and leaves
        /// everything unchanged.
        /// </summary>
        protected override void LoadSettings()
        {
            var newSettings = TalkToInstrument<IDictionary<String, ISetting>>(() =>
            { return Driver.Read(SettingList.Select(sl => sl.Key)); });

            if (newSettings.Count < 1)
            {
                return;
            }

            ISetting tempWatchDogConfig = null;

            // A watchdog configuration stored in the setting cache takes precedence over the one
            // just read from the device, so a saved watchdog configuration survives the reload.
            using (var settingStore = settingFactory.CreateSettingCache())
            {
                var cachedInstrument = settingStore.SelectInstruments(Id).FirstOrDefault();
                if (cachedInstrument != null)
                {
                    CachedInstrument = cachedInstrument;
                    var settingList = cachedInstrument.InstrumentSetting.Settings.ToArray();
                    var watchdogSetting = settingList.FirstOrDefault(s => s.Name.Value == "Watchdog Configuration");
                    if (watchdogSetting != null)
                    {
                        tempWatchDogConfig = new DconSetting()
                        {
                            Name = "Watchdog Configuration",
                            Data = ConvertSettingToObject(typeof(IWatchdogConfiguration), watchdogSetting.Value.Value) as IWatchdogConfiguration
                        };
                    }
                }
            }

            // Missing keys set FirmwareVersion and moduleName to null.
            settings.FirmwareVersion = newSettings.ContainsKey("Firmware Version") ? newSettings["Firmware Version"].Data.ToString() : null;

            moduleName = newSettings.ContainsKey("Module Name") ? newSettings["Module Name"].Data.ToString() : null;

            // Power-on and safe values are mirrored into extended settings as name/value string
            // lists built by Bitmap.GetSettingsFromBitmap. A missing device value stores null in
            // both the field and the setting.
            powerOn = newSettings.ContainsKey("Power On Value") ? (Bitmap)newSettings["Power On Value"].Data : null;
            var onVal = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Power On Value"));
            if (onVal == null)
            {
                onVal = new DeviceSetting
                {
                    Name = "Power On Value",
                    Grouping = "Power On Settings",
                    DataType = typeof(List<KeyValuePair<String, String>>).ToString()
                };

                settings.ExtendedSettings.Add(onVal);
            }
            onVal.Data = powerOn == null ? null : Bitmap.GetSettingsFromBitmap("Power On", powerOn);

            safeValue = newSettings.ContainsKey("Safe Value") ? (Bitmap)newSettings["Safe Value"].Data : null;
            var safeVal = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Safe Value"));
            if (safeVal == null)
            {
                safeVal = new DeviceSetting
                {
                    Name = "Safe Value",
                    Grouping = "Safe Value Settings",
                    DataType = typeof(List<KeyValuePair<String, String>>).ToString()
                };

                settings.ExtendedSettings.Add(safeVal);
            }
            safeVal.Data = safeValue == null ? null : Bitmap.GetSettingsFromBitmap("Safe", safeValue);


            var moduleNameTemp = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Module Name"));
            if (moduleNameTemp == null)
            {
                moduleNameTemp = new DeviceSetting
                {
                    Name = "Module Name",
                    DataType = typeof(String).ToString()
                };

                settings.ExtendedSettings.Add(moduleNameTemp);
            }
            // Stores String.Empty rather than null when the device gave no module name.
            moduleNameTemp.Data = moduleName == null ? String.Empty : moduleName;


            // Always true for this class, so every instance publishes 'Alarm Tower Capable' = true
            // in the tower group that GetDynamicCacheSettingList saves.
            if (this is IAlarmTower)
            {
                var alarmTowerCapable = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Alarm Tower Capable"));
                if (alarmTowerCapable == null)
                {
                    alarmTowerCapable = new DeviceSetting
                    {
                        Name = "Alarm Tower Capable",
                        Grouping = "Alarm Tower Settings",
                        DataType = typeof(Boolean).ToString(),
                    };

                    settings.ExtendedSettings.Add(alarmTowerCapable);
                }

                alarmTowerCapable.Data = true;
            }

            // ModelName is filled only when empty, so a model name that is already set is kept.
            if (String.IsNullOrEmpty(this.settings.ModelName))
            {
                this.settings.ModelName = moduleName;
            }

            LoadModuleConfigSettings(newSettings.ContainsKey("Module Configuration") ? newSettings["Module Configuration"] : null);
            if (tempWatchDogConfig != null)
            {
                LoadWatchDogConfigSettings(tempWatchDogConfig);
            }
            else { LoadWatchDogConfigSettings(newSettings.ContainsKey("Watchdog Configuration") ? newSettings["Watchdog Configuration"] : null); }

            LoadChannelSettings();
        }

        /// <summary>
        /// Re-reads only 'Power On Value' after a write and refreshes powerOn and its mirrored
        /// extended setting the same way LoadSettings does. A missing value sets both to null.
        /// </summary>
        private void LoadPowerOnValues()
        {
            var newSettings = TalkToInstrument<IDictionary<String, ISetting>>(() =>
            { return Driver.Read(new[] { "Power On Value" }); });

            powerOn = newSettings.ContainsKey("Power On Value") ? (Bitmap)newSettings["Power On Value"].Data : null;
            var onVal = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Power On Value"));
            if (onVal == null)
            {
                onVal = new DeviceSetting
                {
                    Name = "Power On Value",
                    Grouping = "Power On Settings",
                    DataType = typeof(List<KeyValuePair<String, String>>).ToString()
                };

                settings.ExtendedSettings.Add(onVal);
            }
            onVal.Data = powerOn == null ? null : Bitmap.GetSettingsFromBitmap("Power On", powerOn);
        }

        /// <summary>
        /// Counterpart of LoadPowerOnValues for 'Safe Value' and safeValue.
        /// </summary>
        private void LoadSafeValues()
        {
            var newSettings = TalkToInstrument<IDictionary<String, ISetting>>(() =>
            { return Driver.Read(new[] { "Safe Value" }); });
            safeValue = newSettings.ContainsKey("Safe Value") ? (Bitmap)newSettings["Safe Value"].Data : null;
            var safeVal = settings.ExtendedSettings.FirstOrDefault(es => es.Name.Equals("Safe Value"));
            if (safeVal == null)
            {
                safeVal = new DeviceSetting
                {
                    Name = "Safe Value",
                    Grouping = "Safe Value Settings",
                    DataType = typeof(List<KeyValuePair<String, String>>).ToString()
                };

                settings.ExtendedSettings.Add(safeVal);
            }
            safeVal.Data = safeValue == null ? null : Bitmap.GetSettingsFromBitmap("Safe", safeValue);
        }

        /// <summary>
        /// Periodic status check. It re-applies tower states when tower output bits drift and keeps
        /// 'Configuration Error' and 'Channel Setup Error' in the status list. It starts or stops
        /// sampling depending on whether channels exist. On any configuration or status change, it
        /// evaluates the watchdog, may auto-reset it, reloads settings and publishes the status.
        /// </summary>
        protected override void LoadStatus()
        {
            var instrumentSettings = TalkToInstrument<IDictionary<String, ISetting>>(() =>
            {
                return Driver.Read(new string[]
                {
                    "Module Configuration",
                    "All Channel Data",
                    "Watchdog Configuration",
                    "Watchdog Status",
                    "Power On Value",
                    "Safe Value"
                });
            });

            // The whole setting is kept, because the auto-reset path below compares powerOn with
            // its Data.
            ISetting newConditionsSetting = instrumentSettings["All Channel Data"];
            var productCode = this.ToString();
            var newConditions = newConditionsSetting?.Data as IBitmap;
            if (newConditions != null && productCode.ToLowerInvariant().Contains("7067p"))
            {
                newConditions.SetOneIndex(true);
            }

            // Only tower bits are compared. For example, mask 0b0110, stored state 0b0010 and
            // device data 0b0111 give 0b0110 against 0b0010, so the towers are re-applied. With
            // device data 0b0010, both sides are 0b0010 and nothing happens.
            if (newConditions != null && (channelBitmapMask & newConditions.Data) != (channelBitmapState.Data & channelBitmapMask))
            {
                UpdateAlarmTowerStates();
            }

            var moduleConfigSetting = instrumentSettings["Module Configuration"];
            var moduleConfigTemp = moduleConfigSetting?.Data as IModuleConfiguration;
            var newWatchdogConfigSettings = instrumentSettings["Watchdog Configuration"];
            var watchdogConfigTemp = newWatchdogConfigSettings == null ? null : newWatchdogConfigSettings.Data as IWatchdogConfiguration;
            var newWatchdogStatusSettings = instrumentSettings["Watchdog Status"];
            var watchdogStatus = newWatchdogStatusSettings == null ? null : new WatchdogStatus(newWatchdogStatusSettings);

            var powerOnSetting = instrumentSettings["Power On Value"];
            var onValSetting = powerOnSetting == null ? null : (Bitmap)powerOnSetting.Data;

            var safeValueSetting = instrumentSettings["Safe Value"];
            var safeValueSettingData = safeValueSetting == null ? null : (Bitmap)safeValueSetting.Data;

            // A changed module TypeCode is reported as 'Configuration Error'; when either
            // configuration is missing, the flag is false.
            Boolean forceUpdate = moduleConfig != null && moduleConfigTemp != null ? !moduleConfig.Configuration.TypeCode.Equals(moduleConfigTemp.Configuration.TypeCode) : false;

            Boolean channelSetupError = false;
            Boolean statusChanged = false;
            var statusResults = new List<KeyValuePair<String, Boolean>>
                {
                    new KeyValuePair<String, Boolean>("Configuration Error", forceUpdate)
                };
            // Start and Stop run under timerLock. Sampling starts only when the point is running
            // but not started, has sample and hold times, and has at least one channel. With no
            // channels, sampling is stopped and 'Channel Setup Error' is raised.
            lock (timerLock)
            {
                Boolean channelsExist = structure.Channels.Count > 0 ? true : false;
                if (!isStarted && status.Running && settings.SampleTime != null && settings.HoldTime != null && channelsExist)
                {
                    Start();
                }

                if (!channelsExist)
                {
                    channelSetupError = true;
                    if (status.Running)
                    {
                        Stop();
                    }
                }

                statusResults.Add(new KeyValuePair<string, bool>("Channel Setup Error", channelSetupError));
            }

            // The status list changes only on transitions: a true item is added if absent, and a
            // false item is removed if present. Either change sets statusChanged, which on its own
            // is enough to enter the watchdog block below.
            foreach (var item in statusResults)
            {
                var existingItem = status.StatusList.FirstOrDefault(i => i.Key == item.Key);
                var keyExists = !existingItem.Equals(default(KeyValuePair<string, bool>));

                if (item.Value && !keyExists)
                {
                    status.StatusList.Add(item);
                    statusChanged = true;
                    continue;
                }
                else if (!item.Value && keyExists)
                {
                    status.StatusList.Remove(existingItem);
                    statusChanged = true;
                }
            }



            try
            {
                // Entered when the module configuration text differs or either side is missing,
                // when the status list changed, or when the watchdog configuration text differs. A
                // device that returns no module configuration therefore enters this block on every
                // call.
                if ((moduleConfigTemp == null || moduleConfig == null || !moduleConfig.ToString().Equals(moduleConfigTemp.ToString()))
                        || statusChanged || ((watchdogConfigTemp != null || watchdogConfig != null) && watchdogConfig.ToString() != watchdogConfigTemp.ToString()))
                {
                    // The point's watchdogConfig is the old side and the device's configuration
                    // the new side. The reset runs only when WatchdogAutoReset is on; otherwise
                    // the flag waits for a FEED WATCHDOG command.
                    watchdogOcurred = WatchdogHasOccurred(watchdogConfig, watchdogConfigTemp, watchdogStatus);
                    if (watchdogOcurred && WatchdogAutoReset)
                    {
                        // Same reset sequence as FEED WATCHDOG in ProcessCommand: reset the
                        // status, re-enable and write the watchdog configuration, then restore the
                        // safe and power-on values.
                        var resetSuccess = TalkToInstrument<Boolean>(() => { return Driver.Write(Driver.GetSetting("Reset Watchdog Status")); });

                        watchdogConfig.Enabled = true;
                        newWatchdogConfigSettings.Data = watchdogConfig;
                        TalkToInstrument<IDictionary<ISetting, Boolean>>(() =>
                        {
                            return Driver.Write(
                                new List<ISetting>
                                {
                                    newWatchdogStatusSettings,
                                    newWatchdogConfigSettings
                                });
                        });
                        // Once watchdog has been reset, check safe and set it again
                        if (safeValue != null && safeValue != safeValueSettingData)
                        {
                            SetDouts(DoutType.SafeValue, safeValue);
                        }

                        // Once watchdog has been reset, check power on and set it again
                        if (powerOn != null && (powerOn != onValSetting || powerOn != newConditionsSetting.Data))
                        {
                            SetDouts(DoutType.PowerOnValue, powerOn);
                        }
                    }

                    LoadSettings();
                    SaveCacheSettings();

                    // The 'Watchdog Timeout' entry is replaced rather than added, so this block
                    // leaves one current entry. Unlike the other status items, it is kept even
                    // when false.
                    var prevHeldWatchdog = status.StatusList.FirstOrDefault((pair) => pair.Key == "Watchdog Timeout");

                    if (!prevHeldWatchdog.Equals(default(KeyValuePair<String, Boolean>)))
                    {
                        status.StatusList.Remove(prevHeldWatchdog);
                    }

                    status.StatusList.Add(new KeyValuePair<String, Boolean>("Watchdog Timeout", watchdogOcurred));
                    SendMessage(MessageType.DeviceStatusChange, true, Structure, String.Format(@"Status Change: The device at location ""{0}"" had a status change.", structure.Settings.Location.ToString()));
                }

            }
            catch (Exception ex)
            {
                // Any exception from the watchdog handling, reload or messaging is reported
                // through SendMessage instead of being thrown.
                SendMessage("Error: Could not process status change for the device at location \"{0}\".\r\n {1}", DateTimeOffset.Now.ToString(), structure.Settings.Location.ToString(), ex.ToString());
            }
        }
        /// <summary>
        /// Writes a bitmap both to the live outputs ('All Channel Data') and to the stored Safe
        /// Value or Power On Value setting in one Driver.Write. The copy is a separate Bitmap that
        /// shares data's Options dictionary. An unknown DoutType returns false without writing.
        /// </summary>
        private Boolean SetDouts(DoutType type, Bitmap data)
        {
            ISetting savingSettings;
            var doutSetting = Driver.GetSetting("All Channel Data");
            var allDigitalOut = new Bitmap
            {
                Data = data.Data,
                Options = data.Options
            };
            doutSetting.Data = allDigitalOut;

            switch (type)
            {
                case DoutType.SafeValue:
                    savingSettings = Driver.GetSetting("Safe Value");
                    break;
                case DoutType.PowerOnValue:
                    savingSettings = Driver.GetSetting("Power On Value");
                    break;
                default:
                    return false;
            }

            TalkToInstrument<IDictionary<ISetting, Boolean>>(() =>
            {
                return Driver.Write(
                    new List<ISetting>{
                        doutSetting,
                        savingSettings
                });
            });


            savingSettings.Data = data;

            return true;
        }
        /// <summary>
        /// Reports a timeout only for the change from an enabled configuration to a disabled one
        /// while Timedout is set. Old Enabled true, new Enabled false and Timedout true gives true;
        /// old true and new true gives false. Any null Enabled or Timedout value also gives false.
        /// </summary>
        private bool WatchdogHasOccurred(IWatchdogConfiguration oldSetting, IWatchdogConfiguration newSetting, IWatchdogStatus status)
        {
            if (oldSetting.Enabled != null)
            {
                if (newSetting.Enabled != null)
                {
                    if (status.Timedout != null)
                    {
                        if (oldSetting.Enabled.Value)
                        {
                            if (!newSetting.Enabled.Value)
                            {
                                return status.Timedout.Value;
                            }
                        }
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds channelBitmapMask and channelBitmapState from every 'Alarm Tower In {state}'
        /// flag and re-applies each state through EnableTowerState. Only single-word states match,
        /// because the group allows letters but no spaces.
        /// </summary>
        protected virtual void UpdateAlarmTowerStates()
        {

            var towerStateRegex = new Regex("^Alarm Tower In ([a-zA-Z]+)$", RegexOptions.IgnoreCase);
            var towerStateSettings = structure.Settings.ExtendedSettings.Select(es => new { Match = towerStateRegex.Match(es.Name), Setting = es }).Where(es => es.Match.Success);

            // Reads the live outputs directly through the driver, not through TalkToInstrument.
            var newConditionsSetting = Driver.Read("All Channel Data");

            var productCode = this.ToString();
            var newConditions = newConditionsSetting.Data as Bitmap;
            if (newConditions != null && productCode.ToLowerInvariant().Contains("7067p"))
            {
                newConditions.SetOneIndex(true);
            }

            // Options are copied only while the state bitmap has none, which gives it the line
            // names it needs.
            if (newConditions != null && !channelBitmapState.Options.Any())
            {
                foreach (var option in newConditions.Options)
                {
                    channelBitmapState.Options.Add(new KeyValuePair<String, Int32>(option.Key, option.Value));
                }
            }
            // Mask and state start from zero. Each tower channel with a Line Number then sets its
            // 'Digital_Out Line NNN' option on the state bitmap, whatever the tower's flag, and
            // the accumulated bits become the mask.
            channelBitmapMask = 0;
            var oldState = channelBitmapState.Data;
            channelBitmapState.Data = channelBitmapMask;

            var lineNumberStr = @"Digital_Out Line {0}";

            foreach (var towerSetting in towerStateSettings)
            {
                var tower = towerSetting.Match.Groups[1].Value;
                // Flags must hold text Boolean.Parse accepts, such as True or False.
                var value = Boolean.Parse(towerSetting.Setting.Data.ToString());
                foreach (var channel in GetTowerStateChannels(tower))
                {
                    var lineNumber = channel.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("Line Number"));

                    if (lineNumber != null)
                    {
                        var lineOption = channelBitmapState.Options.FirstOrDefault(o => o.Key.Equals(String.Format(lineNumberStr, ((Int32)lineNumber.Data).ToString("000"))));
                        channelBitmapState.SetOption(lineOption.Key, true);
                    }
                }

                // Each state is pushed to the device after its channels are marked; the final
                // state below uses the output bits read before these writes.
                EnableTowerState(tower, value);
            }

            // For example, accumulated bits 0b0110 with device data 0b0011 give mask 0b0110 and
            // state 0b0010, which LoadStatus later compares against.
            channelBitmapMask = channelBitmapState.Data;
            channelBitmapState.Data = channelBitmapMask & newConditions.Data;

        }

        /// <summary>
        /// Adds cached tower settings after the base cache load; through LoadAlarmTowerFromCache,
        /// they are also re-applied to the device.
        /// </summary>
        protected override void LoadSettingsFromCache()
        {
            base.LoadSettingsFromCache();

            using (var settingStore = settingFactory.CreateSettingCache())
            {
                var cachedInstrument = settingStore.SelectInstruments(Id).FirstOrDefault();
                if (cachedInstrument != null)
                {
                    var settingList = cachedInstrument.InstrumentSetting.Settings.ToArray();
                    LoadAlarmTowerFromCache(settingList);
                }
            }
        }

        /// <summary>
        /// Sets each listed channel's output line to the requested value in one write of 'All
        /// Channel Data'. Returns false if the data cannot be read, or if a channel lacks a Line
        /// Number, in which case nothing is written. Returns true without writing when every line
        /// already matches; otherwise returns Driver.Write's result.
        /// </summary>
        protected Boolean ToggleChannelState(IEnumerable<KeyValuePair<IChannelSettings, Boolean>> channelList)
        {
            var conditionsSetting = Driver.Read("All Channel Data");
            var retVal = false;
            if (conditionsSetting == null)
            {
                return retVal;
            }

            var newConditions = conditionsSetting.Data as IBitmap;
            var productCode = ToString();
            if (newConditions != null && productCode.ToLowerInvariant().Contains("7067p"))
            {
                newConditions.SetOneIndex(true);
            }

            if (newConditions == null)
            {
                return retVal;
            }

            var channelFormat = @"Digital_Out Line {0}";

            var setValue = false;
            foreach (var channel in channelList)
            {
                var lineNumberSetting = channel.Key.ExtendedChannelSettings.FirstOrDefault(es => es.Name.Equals("Line Number"));
                if (lineNumberSetting == null)
                {
                    return retVal;
                }
                var lineNumberOption = newConditions.Options.FirstOrDefault(o => o.Key.Equals(String.Format(channelFormat, ((Int32)lineNumberSetting.Data).ToString("000"))));
                if (!lineNumberOption.Equals(default(KeyValuePair<String, Int32>))
                    && newConditions.OptionEnabled(lineNumberOption.Key) != channel.Value)
                {
                    newConditions.SetOption(lineNumberOption.Key, channel.Value);
                    setValue = true;
                }
            }

            retVal = setValue ? Driver.Write(conditionsSetting) : true;


            return retVal;
        }

        /// <summary>
        /// Adds every 'Alarm Tower Settings' extended setting to the base cache list as a name/data
        /// pair; this is how tower states and flags are saved for LoadAlarmTowerFromCache. A null
        /// list is replaced with an empty one before the base call.
        /// </summary>
        protected override IList<KeyValuePair<String, Object>> GetDynamicCacheSettingList(IList<KeyValuePair<string, Object>> settingList = null)
        {

            if (settingList == null)
            {
                settingList = new List<KeyValuePair<String, Object>>();
            }

            settingList = base.GetDynamicCacheSettingList(settingList);

            foreach (var alarmTowerItem in from es in structure.Settings.ExtendedSettings
                                           where es.Grouping == "Alarm Tower Settings"
                                           select new KeyValuePair<String, Object>(es.Name, es.Data))
            {
                settingList.Add(alarmTowerItem);
            }

            return settingList;
        }

        /// <summary>
        /// Handles only the channel setting named ON, in any case, storing it as a Boolean extended
        /// setting; other names go to the base class. The channel is created first, named like
        /// 'Digital_Out Channel 003', so the base call also finds it. A value Boolean.TryParse
        /// rejects returns false but leaves the created channel in place.
        /// </summary>
        protected override Boolean UpdateChannelSetting(String name, String value, Int32 channelId, String channelType)
        {
            var existingChannel = structure.Channels.FirstOrDefault(c => c.Id.Equals(channelId) && c.ChannelType.Equals(channelType));

            if (existingChannel == null)
            {
                existingChannel = new ChannelSettings
                {
                    Name = String.Format("{0} Channel {1}", channelType, channelId.ToString("000")),
                    Id = channelId,
                    ChannelType = channelType,
                };
                structure.Channels.Add(existingChannel);
            }

            String dataType = null;
            Object typedData = null;

            if (name.ToUpper().Equals("ON"))
            {
                Boolean on;
                if (!Boolean.TryParse(value, out on))
                {
                    return false;
                }

                dataType = typeof(Boolean).ToString();
                typedData = on;
            }
            else
            {
                return base.UpdateChannelSetting(name, value, channelId, channelType);
            }

            // The extended setting keeps the name exactly as given, and the lookup is
            // case-sensitive, so On and on are stored separately.
            var extend = existingChannel.ExtendedChannelSettings.FirstOrDefault(ce => ce.Name.Equals(name));
            if (extend == null)
            {
                extend = new DeviceSetting
                {
                    Name = name,
                    Grouping = String.Format("{0} Channel {1}", channelType, channelId.ToString("000"))
                };
                existingChannel.ExtendedChannelSettings.Add(extend);
            }

            extend.DataType = dataType;
            extend.Data = typedData;

            return true;
        }

        /// <summary>
        /// Each entry pairs a device setting name with its value type and an accessor. A non-null
        /// argument is stored into the matching field and the current value is returned, so passing
        /// null only reads. 'Watchdog Auto Reset' parses the argument's text with Boolean.Parse,
        /// and 'Module Configuration' uses UpdateModuleConfig.
        /// </summary>
        protected override IList<KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>> GetSettingList()
        {
            return new List<KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>>{
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Module Configuration", new KeyValuePair<Type, Func<Object, Object>>(typeof(ModuleConfiguration), new Func<Object, Object>(UpdateModuleConfig)))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Watchdog Configuration", new KeyValuePair<Type, Func<Object, Object>>(typeof(WatchdogConfiguration), new Func<Object, Object>(s =>
                   {
                        if(s != null)
                        {
                            watchdogConfig = s as WatchdogConfiguration;
                        }
                        return watchdogConfig;
                   })))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Module Name", new KeyValuePair<Type, Func<Object, Object>>(typeof(String), new Func<Object, Object>(s =>
                   {
                       if(s != null)
                       {
                           moduleName = s as String;
                       }
                       return moduleName;
                   })))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Firmware Version", new KeyValuePair<Type, Func<Object, Object>>(typeof(String), new Func<Object, Object>(s =>
                   {
                       if(s != null)
                       {
                           settings.FirmwareVersion = s as String;
                       }
                       return settings.FirmwareVersion;
                   })))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Watchdog Auto Reset", new KeyValuePair<Type, Func<Object, Object>>(typeof(Boolean), new Func<Object, Object>(s =>
                   {
                       if(s != null)
                       {
                           WatchdogAutoReset = Boolean.Parse(s.ToString());
                       }
                       return WatchdogAutoReset;
                   })))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Power On Value", new KeyValuePair<Type, Func<Object, Object>>(typeof(Bitmap), new Func<Object, Object>(s =>
                   {
                       if(s != null)
                       {
                           powerOn = s as Bitmap;
                       }
                       return powerOn;
                   })))},
                   { new KeyValuePair<String, KeyValuePair<Type, Func<Object, Object>>>("Safe Value", new KeyValuePair<Type, Func<Object, Object>>(typeof(Bitmap), new Func<Object, Object>(s =>
                   {
                       if(s != null)
                       {
                           safeValue = s as Bitmap;
                       }
                       return safeValue;
                   })))},
               };
        }
        /// <summary>
        /// Selects which stored setting SetDouts writes together with 'All Channel Data'.
        /// </summary>
        public enum DoutType { SafeValue, PowerOnValue }
        #endregion
    }
}
