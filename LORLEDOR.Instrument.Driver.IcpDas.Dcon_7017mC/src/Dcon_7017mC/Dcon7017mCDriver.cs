/*
 * Drives a 16-channel DCON analog module that records readings into an on-device buffer, with
 * Module7017mCAsciiConverter handling every conversion. Initialize holds the instrument lock and
 * first runs SetDefaultSettings. That loads per-channel data configurations into the converter and
 * puts the buffer into run and overwrite mode. Initialize then reads its setting list and rebuilds
 * analog channels from the Channels Enabled bitmap. GetSamples later reads Buffer Data and Sample
 * Time and makes one sample per enabled channel. For that to work, per-channel configurations must
 * already be loaded. Start and Stop write Buffer Command.
 */
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC.Concretes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC
{
    public  class Dcon7017mCDriver : Dcon7017Driver
    {
        const string DefaultChannelDataCode = "1A";
        /// <summary>
        /// Only names listed in SettingMap.AvailableSettings are actually read. Initialize needs
        /// Channels Enabled and Module Configuration among the results, or First throws.
        /// </summary>
        private string[] initSettings = new string[]
        {
            "Module Configuration",
            "Firmware Version",
            "Module Name",
            "Channels Enabled",
            "Communication Protocol",
            "Watchdog Status",
            "Watchdog Configuration",
            "First Buffer Index",
            "Last Buffer Index",
            "Reading Index",
            "Buffer Data",
            "Buffer Command",
            "Buffer Overwriting Mode",
            "Buffer Sample Period",
            "Buffer Status",
            "Sample Time" ,
            "Clock",
        };

        protected override string[] initializationSettings
        {
            get
            {
                return initSettings;
            }
        }

        protected string[] ChannelDataConfiguration
        {
            get
            {
                return channelDataCofigurations;
            }
        }

        private string[] compatibleModules = new string[]
        {
            "7017mC16",
        };

        /// <summary>
        /// Each name carries its channel index at character 8, where LoadChanelDataChannel reads
        /// it.
        /// </summary>
        private string[] channelDataCofigurations = new string[]
        {
            "Channel 000 Data Configuration",
            "Channel 001 Data Configuration",
            "Channel 002 Data Configuration",
            "Channel 003 Data Configuration",
            "Channel 004 Data Configuration",
            "Channel 005 Data Configuration",
            "Channel 006 Data Configuration",
            "Channel 007 Data Configuration",
            "Channel 008 Data Configuration",
            "Channel 009 Data Configuration",
            "Channel 010 Data Configuration",
            "Channel 011 Data Configuration",
            "Channel 012 Data Configuration",
            "Channel 013 Data Configuration",
            "Channel 014 Data Configuration",
            "Channel 015 Data Configuration"

        };
        /// <summary>
        /// The casts to Module7017mCAsciiConverter elsewhere in this class depend on this
        /// assignment.
        /// </summary>
        public Dcon7017mCDriver()
        {
            DataConverter = new Module7017mCAsciiConverter();
        }

        protected override string[] CompatibleModules
        {
            get
            {
                return compatibleModules;
            }
        }

        public override bool Initialize(bool portableMode = false, Type retryExcludedException = null)
        {
            lock (instrumentLock)
            {
                SetDefaultSettings();
                var settings = Read(initializationSettings, retryExcludedException);

                var channelSetting = settings.First(s => s.Key.Equals("Channels Enabled")).Value;

                IBitmap channelBitmap = channelSetting.Data as IBitmap;

                var moduleSetting = settings.First(s => s.Key.Equals("Module Configuration")).Value;
                IModuleConfiguration moduelConfiguration = moduleSetting.Data as IModuleConfiguration;

                // Takes each option name's trailing number, so a name ending in " 12" yields 12. A
                // name without one makes int.Parse throw.
                Regex indexMatcher = new Regex(@"^.+ ([0-9]+)$");

                foreach (var option in channelBitmap.Options)
                {
                    Match match = indexMatcher.Match(option.Key);
                    int channelId = int.Parse(match.Groups[1].Value);

                    // Reuses a matching analog channel, so repeated Initialize calls update
                    // channels rather than add duplicates.
                    Channel analogChannel = Channels.FirstOrDefault(c => c.Identifier == channelId && c.ChannelType == "Analog") as Channel;

                    if (analogChannel == null)
                    {
                        analogChannel = new Channel();
                        Channels.Add(analogChannel);
                    }

                    analogChannel.ChannelName = option.Key;
                    analogChannel.ChannelType = "Analog";
                    analogChannel.Identifier = channelId;
                    // Every channel gets the same module-wide configuration. The per-channel ones
                    // live only in the converter.
                    analogChannel.Settings = new Dictionary<string, ISetting>()
                    {
                        {
                            "Enabled", new DconSetting()
                            { Name = "Enabled", Data = channelBitmap.OptionEnabled(option.Key), DataType = typeof(bool) }
                        },
                         {
                            "Data Configuration", new DconSetting()
                            { Name = "Data Configuration", Data = moduelConfiguration.Configuration, DataType = typeof(IDataConfiguration) }
                        },

                    };
                }
                return true;
            }
        }

        /// <summary>
        /// Reads requested names in the order of SettingMap.AvailableSettings. A name requested
        /// twice makes Add throw.
        /// </summary>
        public override IDictionary<string, ISetting> Read(IEnumerable<string> settings, Type retryExcludedException = null)
        {
             var readingSettings = SettingMap.AvailableSettings.Join(
                    settings,
                    rs => rs.Key,
                    s => s,
                    (rs, s) => rs.Value).ToArray();

            var SettingDictionnary = new Dictionary<string, ISetting>();

            foreach (var readingSetting in readingSettings)
            {
                var setting = Read(readingSetting, retryExcludedException);
                SettingDictionnary.Add(setting.Name, setting);
            }

            // This name is served here: the converter is reloaded from the sixteen channel
            // settings, and its index-to-configuration map is returned as one setting.
            if (settings.Contains("Channel Data Configuration"))
            {
                var moduleSetting = GetSetting("Module Configuration");
                var channelSettings = channelDataCofigurations.Select(st => new KeyValuePair<string, ISetting>(st, GetSetting(st)))
                                                              .ToDictionary(s => s.Key, s => s.Value);

                ((Module7017mCAsciiConverter)DataConverter).LoadChanelDataChannel(moduleSetting, channelSettings);
                var setting = new DconSetting();
                setting.Name = "Channel Data Configuration";
                setting.DataType = typeof(Dictionary<int, DataConfiguration>);
                setting.Data = ((Module7017mCAsciiConverter)DataConverter).GetChannelsDataConfiguration();

                SettingDictionnary.Add(setting.Name, setting);
            }

            return SettingDictionnary;
        }


        /// <summary>
        /// Must run before any Buffer Data read, because the converter decodes only channels it
        /// holds configurations for.
        /// </summary>
        private  void SetDefaultSettings()
        {
            var moduleSetting = GetSetting("Module Configuration");
            if (moduleSetting.Data == null)
            {
                moduleSetting = Read("Module Configuration");
            }
            var dictsettings = Read(ChannelDataConfiguration);
            ((Module7017mCAsciiConverter)DataConverter).LoadChanelDataChannel(moduleSetting, dictsettings);
            // If Buffer Command reads other than 1 (run), it is set to 1. The ushort unboxing
            // matches the converter. The int assigned is accepted because ConvertToAscii uses
            // Convert.ToUInt16. A failed read is skipped.
            var bufferCommandSetting = Read("Buffer Command");
            if (bufferCommandSetting.Data != null)
            {
                if ((ushort)bufferCommandSetting.Data != 1U)
                {
                    bufferCommandSetting.Data = 1;
                    Write(bufferCommandSetting);
                }
            }
            // Likewise forces Buffer Overwriting Mode to 1, BufferOverwriteMode.overwrite.
            var bufferOverwriteModeSetting = Read("Buffer Overwriting Mode");
            if (bufferOverwriteModeSetting.Data != null)
            {
                if ((ushort)bufferOverwriteModeSetting.Data != 1U)
                {
                    bufferOverwriteModeSetting.Data = 1;
                    Write(bufferOverwriteModeSetting);
                }
            }
            // The status is boxed as uint. Any value but 1 (running) calls Start, which writes
            // Buffer Command 1 again.
            var bufferStatusSetting = Read("Buffer Status");
            if (bufferStatusSetting.Data != null)
            {
                if ((uint)bufferStatusSetting.Data != 1)
                {
                    Start();
                }
            }
        }

        /// <summary>
        /// Writes 1 whatever the current value, and returns false without writing when Buffer
        /// Command cannot be read.
        /// </summary>
        public override bool Start(bool portableMode = false, Type retryExcludedException = null)
        {
            {
                var setting = Read("Buffer Command");

                if (setting.Data != null)
                {
                    setting.Data = 1;
                    Write(setting);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Mirrors Start but writes 0 (stop).
        /// </summary>
        public override bool Stop(bool portableMode = false, Type retryExcludedException = null)
        {
            {
                var setting = Read("Buffer Command");

                if (setting.Data != null)
                {
                    setting.Data = 0;
                    Write(setting);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns null when no buffer record is read or no channel is enabled. In the second case
        /// lastSample is still updated first.
        /// </summary>
        public override IList<ISample> GetSamples(Type retryExcludedException)
        {
            List<ISample> samples = new List<ISample>();

            var setting = Read("Buffer Data");
            var sampleTimeMs = Read("Sample Time");
            if (setting.Data == null)
            {
                return null;
            }

            Dictionary<string, object> data = setting.Data as Dictionary<string, object>;
            // The record is the converter's Buffer Data dictionary, and its TimeStamp holds a
            // DateTime.
            DateTime timestamp = (DateTime)data.FirstOrDefault(dc => dc.Key.Equals("TimeStamp")).Value;

            var samplesData = data.FirstOrDefault(dc => dc.Key.Equals("ChannelList")).Value as IList<KeyValuePair<int, double>>;

            // Each channel must carry an "Enabled" bool setting, as Initialize creates.
            var samplesConfigured = Channels.Where(c => (bool)(c.Settings.First(s => s.Key.Equals("Enabled")).Value.Data)).ToArray();

            // An enabled channel missing from the decoded list, such as one with no loaded
            // configuration, makes First throw.
            for (int i = 0; i < samplesConfigured.Length; i++)
            {
                var channel = samplesConfigured[i];
                samples.Add(new Sample()
                {
                    Channel = channel,
                    ChannelNumber = channel.Identifier,
                    ChannelType = channel.ChannelType,
                    Data =  samplesData.First(cd => cd.Key.Equals(channel.Identifier)).Value,
                    SampleTime = (uint)(ushort)sampleTimeMs.Data,
                    Timestamp = new DateTimeOffset(timestamp)
                });
            }
            lastSample = new KeyValuePair<DateTime, IList<ISample>>(timestamp, samples);
           
            if (samples.Count <= 0)
            {
                return null;
            }
            // Returns a copy, so callers cannot alter the list stored in lastSample.
            return new List<ISample>(lastSample.Value);
        }

    }

    /// <summary>
    /// SetDefaultSettings enforces overwrite (1).
    /// </summary>
    public enum BufferOverwriteMode
    {
        stop = 0x00,
        overwrite = 0x01

    }

    /// <summary>
    /// Start writes run (1), and Stop writes stop (0).
    /// </summary>
    public enum BufferCommand
    {
        stop = 0x00,
        run = 0x01,
        runInPeriod = 0x02,
    }
 
    /// <summary>
    /// SetDefaultSettings compares the read status with running (1).
    /// </summary>
    public enum BufferStatus
    {
        stopped = 0x00,
        running = 0x01,
        error = 0x02
    }

    public enum DataType
    {
        average = 0x00,
        minimum = 0x01,
        maximum = 0x02
    }

}
