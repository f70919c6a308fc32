/*
 * Loads an Apex R or Apex R Xp instrument's settings into the shared Settings view model, and
 * writes back only what the user changed. LoadData fills channels, flow and, for the plain Apex R
 * only, display settings from the instrument's property indexer, then deep-clones Settings into
 * NonModifiedViewModel. SaveSettingsToInstrument compares Settings against that snapshot, sends
 * each changed property in one SetProperties call and then clones a fresh snapshot. LoadData must
 * therefore run before any save, because every diff method reads NonModifiedViewModel. The fields
 * maxNumberOfChannels, ApexModel and TRHCompatable are set while channels load and are reused
 * during the save.
 */
using System.Collections.Generic;
using QuaveTix.Helpers;
using DDTPControls;
using DDTPInterface.Model.DDTPDevice;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels.ConfigFiles
{
    public class ApexRDDTPConfigViewModel : DDTPConfigViewModel
    {
        /// <summary>
        /// Count of particle channels read from the instrument; it bounds the channel, display-list
        /// and save loops, so it must be set before any of them run.
        /// </summary>
        private int maxNumberOfChannels;
        private enum ApexRModel { ApexR, ApexRXp }
        private ApexRModel ApexModel;
        /// <summary>
        /// True when the instrument exposes temperature and humidity enable flags; decides whether
        /// Temp and RH pseudo-channels are loaded and saved.
        /// </summary>
        private bool TRHCompatable;
        /// <summary>
        /// Snapshot of Settings taken after load and after each save; every Get...Settings diff
        /// compares against it.
        /// </summary>
        public DDTPViewModel NonModifiedViewModel;

        private byte[] generatedPdf;

        public ApexRDDTPConfigViewModel(DDTPInstrument instrument) : base(instrument)
        {

        }

        public byte[] GeneratedPdf
        {
            get { return generatedPdf; }
            // object.Equals on two arrays compares references, so a new array with identical bytes
            // still counts as a change and raises the notification.
            set
            {
                if (Equals(generatedPdf, value)) { return; }
                var oldValue = GeneratedPdf;
                generatedPdf = value;
                var currentValue = GeneratedPdf;
                OnPropertyChanged(nameof(GeneratedPdf), oldValue, currentValue);
            }
        }

        protected override async Task<bool> LoadData(bool manifold = false)
        {
            // A failed base load stops here with false, before any device-specific settings are
            // read.
            if (!base.LoadData(manifold).Result)
            {
                return false;
            }

            var dataLoaded = false;
            try
            {
                // Must run first: it sets ApexModel and maxNumberOfChannels, which the model check
                // and GetDisplaySettings depend on.
                GetChannelsSettings();
                GetFlowSettings();
                // Only the plain Apex R supports the display window; the Xp gets no display
                // settings loaded and is flagged unsupported, so the save skips display diffs too.
                if (ApexModel == ApexRModel.ApexR)
                {
                    Settings.DeviceModelType = DDTPViewModel.DeviceModel.ApexR;
                    Settings.DisplayWindowSupported = true;
                    GetDisplaySettings();
                }
                else
                {
                    Settings.DeviceModelType = DDTPViewModel.DeviceModel.ApexRXp;
                    Settings.DisplayWindowSupported = false;
                }
                
                // The hash and the snapshot are taken only after all settings are filled in, so
                // later comparisons start from the loaded state rather than a partial one.
                dataLoaded = LoadDataSnapshot(Settings);
                LastUpdatedHash = GetDataHash();
                NonModifiedViewModel = Settings.DeepClone();
            }
            catch (Exception e)
            {
                // Any exception while reading leaves dataLoaded false, so the caller sees a failed
                // load instead of the exception.
                Log.Warning(e, "There was a problem loading the DDTP instrument config view model data.");
            }
            return await System.Threading.Tasks.Task.FromResult(dataLoaded);
        }

        private void GetChannelsSettings()
        {
            // IsApexWithPump chooses the Xp model from the model name; every other name is treated
            // as the plain Apex R.
            ApexModel = IsApexWithPump(Instrument.ModelName) ? ApexRModel.ApexRXp : ApexRModel.ApexR;
            maxNumberOfChannels = Convert.ToInt32(Instrument.Instrument[$"{DeviceInterface.Properties.CFG_Max_Number_Of_Channels}"]);

            var versionMajor = Convert.ToInt32(Instrument.Instrument[$"{DeviceInterface.Properties.InstrumentVersion}"]);
            var versionMinor = Convert.ToInt32(Instrument.Instrument[$"{DeviceInterface.Properties.InstrumentVersionMinor}"]);
            // Firmware above 107.1 qualifies: 107.2 and 108.0 pass, 107.1 and 106.9 do not. An Xp
            // qualifies at any version.
            TRHCompatable = (ApexModel == ApexRModel.ApexRXp) || (versionMajor > 107 || (versionMajor == 107 && versionMinor > 1));

            // A new collection replaces any earlier channel list, so reloading does not leave
            // duplicate channels.
            Settings.Channels = new System.Collections.ObjectModel.ObservableCollection<DDTPChannelViewModel>();
            for (var index = 0; index < maxNumberOfChannels; index++)
            {
                var channelActive = Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.Active}"];
                var channelLabel = Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.Label}"];
                var alarmEnabled = Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.AlarmEnable}"];
                var alarmHigh = Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.AlarmHi}"];

                // Channel IDs are one-based (index 0 becomes channel 1); UpdateChannelSettings
                // depends on this when it maps an ID back to an instrument index.
                Settings.Channels.Add(new DDTPChannelViewModel(index + 1, channelActive.NumericStringToBool(), channelLabel, alarmEnabled.NumericStringToBool(), alarmHigh));
            }

            if (TRHCompatable)
            {
                var temperatureEnabled = Instrument.Instrument[$"{DeviceInterface.ApexRXPProperties.TemperatureEnableSetting}"];
                // Temp and RH are appended after the particle channels, and only if the instrument
                // returns a value for the flag; otherwise the row is left out.
                if (temperatureEnabled != null)
                {
                    Settings.Channels.Add(new DDTPChannelViewModel("Temp", temperatureEnabled.NumericStringToBool(), true));
                }
                var relativeHumidityEnabled = Instrument.Instrument[$"{DeviceInterface.ApexRXPProperties.RelativeHumidityEnableSetting}"];
                if (relativeHumidityEnabled != null)
                {
                    Settings.Channels.Add(new DDTPChannelViewModel("RH", relativeHumidityEnabled.NumericStringToBool(), true));
                }
            }
        }

        private void GetDisplaySettings()
        {
            // The cycle flag is kept locally as well, because GetDisplaySettings below uses it to
            // decode the screen bytes.
            var cyclesEnabled = Instrument.Instrument[$"{DeviceInterface.Properties.DisplayCFG_Enabled}"].NumericStringToBool();
            Settings.DisplayCyclesEnabled = cyclesEnabled;

            // One selectable entry per particle channel, numbered from 1, built fresh so the
            // Available flags set below start from a clean list.
            Settings.DisplayChannelList = new List<ChannelDisplayProperty>();
            for (var index = 0; index < maxNumberOfChannels; index++)
            {
                Settings.DisplayChannelList.Add(new ChannelDisplayProperty(index + 1, true));
            }

            //Get Display Channel Settings
            var channels = Convert.ToString(Convert.ToInt16(Instrument.Instrument[$"{DeviceInterface.Properties.DisplayCFG_Analyze_Selection}"]), 2).PadLeft(8, '0').ToCharArray();
            // count counts up as i counts down, so the rightmost character (the lowest bit) maps
            // to channel 1. For example, 5 gives "00000101": i=7 gives channel 1 and i=5 gives
            // channel 3.
            var count = 0;
            // Only the first eight characters are read; they are the low eight bits only when the
            // value fits in one byte.
            for (var i = 7; i > -1; i--)
            {
                if (channels[i] == '1')
                {
                    // The first set bit, starting from the lowest, fills the first slot. Every
                    // later set bit writes the second slot, so with more than two bits the highest
                    // one wins, and if the first slot is already set before this call, every bit
                    // goes to the second slot.
                    if (Settings.Display1stChannelSelected == null)
                    {
                        // Looks up the first list entry whose Name contains the channel number as
                        // text; if none matches, the bit is ignored.
                        var channel = Settings.DisplayChannelList.FirstOrDefault(ch => ch.Name.Contains((count + 1).ToString()));
                        if (channel != null)
                        {
                            Settings.Display1stChannelSelected = channel;
                            // Marking the entry unavailable keeps it from being offered again for
                            // the other slot.
                            channel.Available = false;
                        }
                    }
                    else
                    {
                        var channel = Settings.DisplayChannelList.FirstOrDefault(ch => ch.Name.Contains((count + 1).ToString()));
                        if (channel != null)
                        {
                            Settings.Display2ndChannelSelected = channel;
                            channel.Available = false;
                        }
                    }
                }
                count++;
            }

            //Get Display Settings
            var byte54Value = Instrument.Instrument[$"{DeviceInterface.Properties.DisplayCFG_Byte_54}"];
            var byte55Value = Instrument.Instrument[$"{DeviceInterface.Properties.DisplayCFG_Byte_55}"];
            // The two raw values are joined before decoding, so the helper sees both bytes
            // together with the cycle flag; its first two results fill the first and second
            // screens.
            var displaySelections = ClassHelper.GetDisplaySettings(byte54Value + byte55Value, cyclesEnabled);
            Settings.Display1stScreen = displaySelections[0].Value;
            Settings.Display2ndScreen = displaySelections[1].Value;
        }

        private void GetFlowSettings()
        {
            // If parsing fails, FlowRate keeps its previous value; on success it is stored with
            // two decimals, so 1.5 becomes "1.50".
            if (double.TryParse(Instrument.Instrument[$"{DeviceInterface.Properties.FlowRate}"].GetSystemDecimalNumber(), out var flowRate))
            {
                Settings.FlowRate = flowRate.ToString("F2");
            }
            // The unit string is stored as read, with no parsing or validation.
            Settings.FlowUnit = Instrument.Instrument[$"{DeviceInterface.Properties.FlowRateUnits}"];
        }

        public override void SaveSettingsToInstrument()
        {
            // Later merges overwrite earlier ones for the same key, so if two sources produce the
            // same property, the one merged last is sent.
            var combinedProperties = new Dictionary<string, string>();
            GetUpdatedDateSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedSampleSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedEthernetSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetUpdatedProtocolSettings(NonModifiedViewModel).ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            // Channel changes are assigned straight to the instrument's indexer instead of going
            // through combinedProperties, and this happens before SetProperties runs.
            UpdateChannelSettings();
            // Must match the load: display diffs are only built when the display window was
            // supported, that is, for the plain Apex R.
            if (Settings.DisplayWindowSupported)
            {
                GetUpdatedDisplaySettings().ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            }
            GetUpdatedSmartBracketSettings().ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            GetSavingCommands().ToList().ForEach(x => combinedProperties[x.Key] = x.Value);
            SetProperties(combinedProperties);

            // Reloads device options after the write, so Settings reflects what the instrument now
            // holds before the new snapshot is taken.
            ReloadDeviceOptionSettings();

            // A new snapshot resets the baseline, so the next save only sends changes made after
            // this one.
            NonModifiedViewModel = Settings.DeepClone();
        }

        public void UpdateChannelSettings()
        {
            // Walks instrument indexes 0 to max-1 and matches each to the one-based ChannelId set
            // during load; a channel missing from either list is skipped.
            for (var index = 0; index < maxNumberOfChannels; index++)
            {
                var channel = Settings.Channels.FirstOrDefault(x => x.ChannelId == index + 1);
                var nonModifiedChannel = NonModifiedViewModel.Channels.FirstOrDefault(x => x.ChannelId == index + 1);
                if (channel != null && nonModifiedChannel != null)
                {
                    // Each property is written only if it differs from the snapshot, so unchanged
                    // values are never sent.
                    if (channel.Enabled != nonModifiedChannel.Enabled)
                    {
                        Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.Active}"] = channel.Enabled.BoolToBoolNumberString();
                    }
                    if (channel.AlarmEnable != nonModifiedChannel.AlarmEnable)
                    {
                        Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.AlarmEnable}"] = channel.AlarmEnable.BoolToBoolNumberString();
                    }
                    if (channel.AlarmHigh != nonModifiedChannel.AlarmHigh)
                    {
                        Instrument.Instrument[index, $"{DeviceInterface.ParticleChannelProperties.AlarmHi}"] = channel.AlarmHigh;
                    }
                }
            }

            // Temp and RH rows are found by label, ignoring case, so every channel in both lists
            // needs a non-null Label when this branch runs.
            if (TRHCompatable)
            {
                var tempChannel = Settings.Channels.FirstOrDefault(x => x.Label.ToLowerInvariant() == "temp");
                var nonModifiedTempChannel = NonModifiedViewModel.Channels.FirstOrDefault(x => x.Label.ToLowerInvariant() == "temp");
                // Nothing is written unless the row exists in both the current settings and the
                // snapshot and its enabled state has changed.
                if (tempChannel != null && nonModifiedTempChannel != null && tempChannel.Enabled != nonModifiedTempChannel.Enabled)
                {
                    Instrument.Instrument[$"{DeviceInterface.ApexRXPProperties.TemperatureEnableSetting}"] = tempChannel.Enabled.BoolToBoolNumberString();
                }

                var rhChannel = Settings.Channels.FirstOrDefault(x => x.Label.ToLowerInvariant() == "rh");
                var nonModifiedRhChannel = NonModifiedViewModel.Channels.FirstOrDefault(x => x.Label.ToLowerInvariant() == "rh");
                if (rhChannel != null && nonModifiedRhChannel != null && rhChannel.Enabled != nonModifiedRhChannel.Enabled)
                {
                    Instrument.Instrument[$"{DeviceInterface.ApexRXPProperties.RelativeHumidityEnableSetting}"] = rhChannel.Enabled.BoolToBoolNumberString();
                }
            }
        }

        public Dictionary<string, string> GetUpdatedDisplaySettings()
        {
            var updatedSettings = new Dictionary<string, string>();

            // The selection byte is rebuilt whenever either slot differs from the snapshot, and
            // always contains both slots.
            if ((Settings.Display1stChannelSelected != NonModifiedViewModel.Display1stChannelSelected) || (Settings.Display2ndChannelSelected != NonModifiedViewModel.Display2ndChannelSelected))
            {
                char[] selectedChannels = { '0', '0', '0', '0', '0', '0', '0', '0' };
                // Inverse of the load mapping: channel N sets character 8 - N, so channel 1 is the
                // rightmost bit. The first slot must be non-null here, an empty second slot sets
                // no bit, and channel numbers must lie between 1 and 8, otherwise the index is out of range.
                selectedChannels[8 - Settings.Display1stChannelSelected.ChannelNumber] = '1';
                if (Settings.Display2ndChannelSelected != null)
                {
                    selectedChannels[8 - Settings.Display2ndChannelSelected.ChannelNumber] = '1';
                }
                // Parsed back from binary to a decimal string. For example, channels 1 and 3 give
                // "00000101", which is sent as "5", matching the load decoding.
                var binaryString = Convert.ToInt32(new string(selectedChannels), 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                updatedSettings.Add($"{DeviceInterface.Properties.DisplayCFG_Analyze_Selection}", binaryString);
            }

            // The cycle flag is sent as a numeric boolean string only when it changed.
            if (Settings.DisplayCyclesEnabled != NonModifiedViewModel.DisplayCyclesEnabled)
            {
                updatedSettings.Add($"{DeviceInterface.Properties.DisplayCFG_Enabled}", Settings.DisplayCyclesEnabled.BoolToBoolNumberString());
            }

            // Both screen bytes are always written together; a change to either screen rewrites
            // both.
            if (Settings.Display1stScreen != NonModifiedViewModel.Display1stScreen || (Settings.Display2ndScreen != NonModifiedViewModel.Display2ndScreen))
            {
                var byte54Value = 0;
                var byte55Value = 0;
                // With cycling on and two different screens, both bytes are 3; otherwise the first
                // screen decides: Data gives 1, Information gives 2, and any other value leaves
                // both at 0.
                if (Settings.DisplayCyclesEnabled)
                {
                    if (Settings.Display2ndScreen != DisplaySelection.None)
                    {
                        // Cycling between two identical screens is encoded the same as a single
                        // screen, so Data/Data gives 1 and 1.
                        if (Settings.Display1stScreen != Settings.Display2ndScreen)
                        {
                            byte54Value = 3;
                            byte55Value = 3;
                        }
                        else
                        {
                            switch (Settings.Display1stScreen)
                            {
                                case DisplaySelection.Data:
                                    byte54Value = 1;
                                    byte55Value = 1;
                                    break;
                                case DisplaySelection.Information:
                                    byte54Value = 2;
                                    byte55Value = 2;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        switch (Settings.Display1stScreen)
                        {
                            case DisplaySelection.Data:
                                byte54Value = 1;
                                byte55Value = 1;
                                break;
                            case DisplaySelection.Information:
                                byte54Value = 2;
                                byte55Value = 2;
                                break;
                        }
                    }
                }
                else
                {
                    switch (Settings.Display1stScreen)
                    {
                        case DisplaySelection.Data:
                            byte54Value = 1;
                            byte55Value = 1;
                            break;
                        case DisplaySelection.Information:
                            byte54Value = 2;
                            byte55Value = 2;
                            break;
                    }
                }

                updatedSettings.Add($"{DeviceInterface.Properties.DisplayCFG_Byte_54}", byte54Value.ToString());
                updatedSettings.Add($"{DeviceInterface.Properties.DisplayCFG_Byte_55}", byte55Value.ToString());
            }

            return updatedSettings;
        }

        public Dictionary<string, string> GetUpdatedSmartBracketSettings()
        {
            var updatedSettings = new Dictionary<string, string>();

            // The mode goes to a different property depending on SmartBracketSupported, and in
            // both cases only when it changed; the value is the enum's integer.
            if (Settings.SmartBracketSupported)
            {
                if (Settings.SelectedBracketMode != NonModifiedViewModel.SelectedBracketMode)
                {
                    updatedSettings.Add($"{DeviceInterface.Properties.SmartBracketCFG_Function}", ((int)Settings.SelectedBracketMode).ToString());
                }
            }
            else
            {
                if (Settings.SelectedBracketMode != NonModifiedViewModel.SelectedBracketMode)
                {
                    updatedSettings.Add($"{DeviceInterface.Properties.BracketEnable}", ((int)Settings.SelectedBracketMode).ToString());
                }
            }

            // The branch follows the current mode, so switching to Disabled sends only the mode
            // change and no location or network values.
            switch (Settings.SelectedBracketMode)
            {
                case BracketMode.Legacy:
                    if (Settings.SmartBracketLocation != NonModifiedViewModel.SmartBracketLocation)
                    {
                        // Legacy mode uses only the bracket location, sent when it changed.
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketLocation}", Settings.SmartBracketLocation);
                    }
                    break;
                case BracketMode.CommSupport:
                    if (Settings.SmartBracketLocation != NonModifiedViewModel.SmartBracketLocation)
                    {
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketLocation}", Settings.SmartBracketLocation);
                    }

                    if (Settings.SmartBracketSetModbusAddress != NonModifiedViewModel.SmartBracketSetModbusAddress)
                    {
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketFriendlyModbusAddress}", Settings.SmartBracketSetModbusAddress.ToString());
                    }

                    // The four octets of an address are sent together whenever the address differs
                    // in any part, so a partial change still rewrites all four.
                    if (!Settings.SmartBrackSetNetworkSettings.IPAddress.Equals(NonModifiedViewModel.SmartBrackSetNetworkSettings.IPAddress))
                    {
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketAddress0}", Settings.SmartBrackSetNetworkSettings.IPAddress.Address00);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketAddress1}", Settings.SmartBrackSetNetworkSettings.IPAddress.Address01);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketAddress2}", Settings.SmartBrackSetNetworkSettings.IPAddress.Address02);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketAddress3}", Settings.SmartBrackSetNetworkSettings.IPAddress.Address03);
                    }

                    if (!Settings.SmartBrackSetNetworkSettings.Subnet.Equals(NonModifiedViewModel.SmartBrackSetNetworkSettings.Subnet))
                    {
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketSubnet0}", Settings.SmartBrackSetNetworkSettings.Subnet.Address00);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketSubnet1}", Settings.SmartBrackSetNetworkSettings.Subnet.Address01);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketSubnet2}", Settings.SmartBrackSetNetworkSettings.Subnet.Address02);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketSubnet3}", Settings.SmartBrackSetNetworkSettings.Subnet.Address03);
                    }

                    if (!Settings.SmartBrackSetNetworkSettings.Gateway.Equals(NonModifiedViewModel.SmartBrackSetNetworkSettings.Gateway))
                    {
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketGateway0}", Settings.SmartBrackSetNetworkSettings.Gateway.Address00);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketGateway1}", Settings.SmartBrackSetNetworkSettings.Gateway.Address01);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketGateway2}", Settings.SmartBrackSetNetworkSettings.Gateway.Address02);
                        updatedSettings.Add($"{DeviceInterface.Properties.BracketGateway3}", Settings.SmartBrackSetNetworkSettings.Gateway.Address03);
                    }
                    // Program-next is added on every save in CommSupport mode, whether or not it
                    // changed.
                    updatedSettings.Add($"{DeviceInterface.Properties.BracketProgramNext}", Settings.SmartBracketProgramNext.BoolToBoolNumberString());
                    break;
                case BracketMode.Disabled:
                    break;
            }

            return updatedSettings;
        }
    }
}
