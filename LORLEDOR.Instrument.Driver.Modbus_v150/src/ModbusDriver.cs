using LORLEDOR.Communication.Modbus;
using LORLEDOR.Communication.Modbus.Extensions;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver.Modbus_v149;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace LORLEDOR.Instrument.Driver.Modbus_v150
{
    /// <summary>
    /// This driver handles the XML parsing and abstracts communication between the SD_168_Modbus_GUI and instrument.
    /// </summary>
    /// <remarks>
    /// This driver uses modbus protocol to communicate with instruments and abstracts GUI-instrument communication. 
    /// It acts as the interface between the SD_168_Modbus_GUI and physical devices. 
    /// This driver handles converting reads and writes of modbus registers into meaningful data that is relayed back to the GUI. 
    /// This controls the readings/status updates as well as using write operations to act on commands such as start/stop sample, clear, report event etc.<br /><br />
    ///
    /// The driver parses a register map XML file to determine how to interact with the instrument.
    /// </remarks>
    public class ModbusDriver : LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver, IApexDriver, IDriver, IDisposable
    {
        /// <summary>
        /// Setting names that the base driver reads when it initializes. Each name has to match a
        /// setting name in the bundled register map exactly, because lookups are by name.
        /// </summary>
        private string[] initSettings = new string[]
        {
            "Clock", "Command Register", "Data Set", "Device Options", "Device Status", "Extended Device Status",
            "Extended Serial Number", "Last Sample Timestamp", "Last Setting Change Timestamp",
            "Run-time Particle Alarm High", "Run-time Particle Alarm Low", "Run-time Analog Alarm High",
            "Run-time Analog Alarm Low", "Firmware Version", "Flow Rate", "Flow Unit", "Hold Time", "Initial Delay",
            "Laser Reference Voltage", "Location ID", "Location Number", "Modbus Register Map Version", "Model Name",
            "Number Of Available Location Names", "Product Name", "Record Count", "Record Index", "Record Number",
            "Relay Mode And Alarm Mode", "Relay Parameter", "Sample Cycle", "Sample Time", "Serial Number", "View Volume"
        };

        /// <summary>
        /// Only the v1.50 map is accepted. The compatibility check takes the min and max of these
        /// values, so with a single entry an instrument must report exactly 150.
        /// </summary>
        private IEnumerable<KeyValuePair<string, uint>> compatibleRegistryMaps = new KeyValuePair<string, uint>[]
        {
            new KeyValuePair<string, uint>("LORLEDOR Modbus Register Map v1.50", 150u)
        };

        /// <summary>
        /// These are product and model pairs that the base driver treats as portable instruments.
        /// </summary>
        private KeyValuePair<string, string>[] portableDevices = new KeyValuePair<string, string>[]
        {
            new KeyValuePair<string, string>("APC", "APEXP3"),
            new KeyValuePair<string, string>("APC", "APEXP5")
        };

        protected override string[] initializationSettings => initSettings;

        protected override IEnumerable<KeyValuePair<String, String>> PortableProductModels => portableDevices;

        protected override IEnumerable<KeyValuePair<string, uint>> CompatibleRegistryMaps => compatibleRegistryMaps;

        /// <summary>
        /// Loads the register map that is embedded in this assembly rather than reading it from the
        /// instrument.
        /// </summary>
        public override Communication.Modbus.IModbusRegisterMap GetLocalRegisterMap()
        {
            // Uses the runtime type, so a derived driver in another assembly looks for the
            // resource in its own assembly.
            Assembly assembly = Assembly.GetAssembly(this.GetType());
            string assemblyName = assembly.GetName().Name;

            // Find the documented register map for the driver
            var registerMapStream = assembly.GetManifestResourceStream(assemblyName + "." + RegisterMapXmlFile);
            // The resource name is the assembly name, a dot, then the file name. If the resource
            // is not found, the stream is null and loading fails here.
            XDocument registerMapSpec = XDocument.Load(registerMapStream);
            IByteConverter converter = new ByteConverter();
            return new ModbusRegisterMap(registerMapSpec, converter);
        }

        /// <summary>
        /// Get SD_168_Modbus_GUI samples currently recorded on the instrument. 
        /// </summary>
        /// <returns>
        /// Returns List(I_Sample) of recorded samples currently held by the instrument, or null if there are none. 
        /// Includes current sample number (i.e. 113), sample time (i.e. 1 minute), 
        /// timestamp of the reading (i.e. 4/9/2015 1:26 PM), instrument location (i.e. 1), 
        /// data status (Good), alarms (0 - None), and data messages (List((Good, "Full Data Good"))) 
        /// included in the sample if they are applicable. 
        /// </returns>
        public virtual IList<ISample> GetCurrentSamples(Type retryExcludedException = null)
        {
            // Get all the settings.
            IModbusSetting timestampSetting = RegisterMap.GetSetting("Current Data Timestamp");
            // This is the value held before the read below, so it is not the value used for the
            // sample timestamps.
            var timestamp = timestampSetting.Data;
            IModbusSetting sampleTimeSetting = RegisterMap.GetSetting("Current Data Sample Time");
            IModbusSetting locationSetting = RegisterMap.GetSetting("Current Data Location");
            IModbusSetting statusSetting = RegisterMap.GetSetting("Current Data Status");
            IModbusSetting validParticleChannelsSetting = RegisterMap.GetSetting("Current Valid Particle Channels");
            IModbusSetting validAnalogChannelsSettings = RegisterMap.GetSetting("Current Valid Analog Channels");

            var validChannelSettings = GetChannelSettings("Current Data");
            // Everything is read in one call. The channel settings are appended after the header
            // settings, and the filters below depend on their names.
            var defaults = new List<IModbusSetting> { timestampSetting, sampleTimeSetting, locationSetting, statusSetting, validAnalogChannelsSettings, validParticleChannelsSetting };
            defaults.AddRange(validChannelSettings);

            // The valid-channel bitmaps come from the setting objects themselves. This relies on
            // ModbusRead updating those same objects in place, since the bitmaps are cast here,
            // before the read.
            var validParticleChannels = (IBitmap)validParticleChannelsSetting.Data;
            var validAnalogChannels = (IBitmap)validAnalogChannelsSettings.Data;

            var values = ModbusRead(defaults, retryExcludedException);
            // Filtered from defaults rather than values, so each channel's Data is taken from the
            // setting object after the read.
            var validAnalogChannelSettings = defaults.Where(s => s.Name.StartsWith("Analog Channel")).ToArray();
            var validParticleChannelSettings = defaults.Where(s => s.Name.StartsWith("Particle Channel")).ToArray();
            IChannel[] analogChannels = Channels.Where(c => c.ChannelName.StartsWith("Analog Channel")).ToArray();
            IChannel[] particleChannels = Channels.Where(c => c.ChannelName.StartsWith("Particle Channel")).ToArray();

            var ts = sampleTimeSetting.Data;
            // Whole seconds, rounded. For example, a 1 minute sample time gives 60. Any value that
            // is not a TimeSpan leaves the sample time null.
            uint? sampleTime = ts is TimeSpan tSpan ? Convert.ToUInt32(tSpan.TotalSeconds) : new uint?();
            var processedParticleChannels = validParticleChannels.Options.Select(vc => vc.Key);
            var processedAnalogChannels = validAnalogChannels.Options.Select(vc => vc.Key);
            var samples = new List<ISample>();

            // Get the location.
            var locationProp = values.FirstOrDefault(r => r.Key == "Current Data Location");
            // If the read result has no location entry, the default pair has a null Value. The
            // next cast then throws.
            locationSetting = locationProp.Value;
            // A location that is not an int becomes null, and the samples then record location 0.
            var location = locationSetting.Data as int?;

            // The loop runs over every option key but adds a sample only for options whose bit is
            // set in the valid-channel bitmap.
            foreach (var option in processedParticleChannels)
            {
                if (validParticleChannels.OptionEnabled(option))
                {
                    // This is a substring match, so an option key that appears inside several
                    // channel names picks the first one in the array.
                    var valueSetting = validParticleChannelSettings.FirstOrDefault(c => c.Name.Contains(option));
                    if (valueSetting != null)
                    {
                        var channel = particleChannels.FirstOrDefault(c => c.ChannelName.Contains(option));
                        // A valid channel with no configured IChannel is skipped without any
                        // message.
                        if (channel != null)
                            samples.Add(new Sample
                            {
                                Channel = channel,
                                ChannelNumber = channel.Identifier,
                                ChannelType = channel.ChannelType,
                                Location = location == null ? 0 : (int)location,
                                Data = valueSetting.Data,
                                DataStatus = (IBitmap)statusSetting.Data,
                                InAlarm = ChannelIsInAlarm(channel, valueSetting.Data),
                                SampleTime = sampleTime,
                                Timestamp = (DateTimeOffset)timestampSetting.Data,
                            });
                    }
                }
            }
            // Analog channels get the same treatment as particle channels. Their samples are
            // appended after all particle samples.
            foreach (var option in processedAnalogChannels)
            {
                if (validAnalogChannels.OptionEnabled(option))
                {
                    var valueSetting = validAnalogChannelSettings.FirstOrDefault(c => c.Name.Contains(option));
                    if (valueSetting != null)
                    {
                        var channel = analogChannels.FirstOrDefault(c => c.ChannelName.Contains(option));
                        if (channel != null)
                            samples.Add(new Sample
                            {
                                Channel = channel,
                                ChannelNumber = channel.Identifier,
                                ChannelType = channel.ChannelType,
                                Location = location == null ? 0 : (int)location,
                                Data = valueSetting.Data,
                                DataStatus = (IBitmap)statusSetting.Data,
                                InAlarm = ChannelIsInAlarm(channel, valueSetting.Data),
                                SampleTime = sampleTime,
                                Timestamp = (DateTimeOffset)timestampSetting.Data,
                            });
                    }
                }
            }

            // Returns null instead of an empty list when no channel produced a sample.
            return samples.Count > 0 ? samples : null;
        }

        /// <summary>
        /// Writes the supported command codes directly to the command register;
        /// all other commands are handled by the base driver.
        /// </summary>
        public override bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings, Type retryExcludedException = null)
        {
            bool success = false;

            CommandRegister s;

            // Without a command register in the map, every command fails, including those that
            // would otherwise go to the base driver.
            var command301Store = RegisterMap.GetSetting("Command Register");
            if (command301Store == null) return success;

            // A name that does not parse as a CommandRegister value is passed to the base driver.
            if (Enum.TryParse(command, out s))
            {
                switch (s)
                {
                    // These commands are written as their enum value to the command register in a
                    // single write.
                    case CommandRegister.StartSample:
                    case CommandRegister.StopSample:
                    case CommandRegister.ShuntCheck:
                    case CommandRegister.ZeroCheck:
                    case CommandRegister.SetClock:
                        command301Store.Data = (uint)s;
                        success = Write(command301Store, retryExcludedException);
                        break;

                    // A sample report event goes to the base driver, which may need the extra
                    // settings.
                    case CommandRegister.SampleReportEvent:
                    default:
                        success = base.ProcessCommand(command, settings, retryExcludedException);
                        break;
                }
            }
            else
            {
                success = base.ProcessCommand(command, settings, retryExcludedException);
            }
            return success;
        }
    }
}
