using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017
{
    /// <summary>
    /// Driver for the ICP DAS 7017 analog input modules (8 channels read with "#AA").
    /// </summary>
    public class Dcon7017Driver : DconDriver
    {
        private string[] initSettings = new string[]
        {
            "Module Configuration",
            "Firmware Version",
            "Module Name",
            "Channels Enabled",
            "Communication Protocol",
            "Watchdog Status",
            "Watchdog Configuration",
        };

        private string[] compatibleModules = new string[]
        {
            "7017",
        };

        public Dcon7017Driver()
        {
            this.DataConverter = new Module7017AsciiConverter();
        }

        protected override string[] initializationSettings
        {
            get
            {
                return this.initSettings;
            }
        }

        protected override string[] CompatibleModules
        {
            get
            {
                return this.compatibleModules;
            }
        }

        /// <summary>
        /// One Analog channel per option of "Channels Enabled" ("Analog Line NNN"), carrying its
        /// enabled state and the module's input range.
        /// </summary>
        protected override void BuildChannels()
        {
            IBitmap channelBitmap = this.GetSetting("Channels Enabled").Data as IBitmap;
            IModuleConfiguration moduleConfiguration = this.GetSetting("Module Configuration").Data as IModuleConfiguration;
            Regex indexMatcher = new Regex(@"^.+ ([0-9]+)$");

            foreach (var option in channelBitmap.Options)
            {
                int channelId = int.Parse(indexMatcher.Match(option.Key).Groups[1].Value);
                Channel analogChannel = this.Channels.FirstOrDefault(c => c.Identifier == channelId && c.ChannelType == "Analog") as Channel;

                if (analogChannel == null)
                {
                    analogChannel = new Channel();
                    this.Channels.Add(analogChannel);
                }

                analogChannel.ChannelName = option.Key;
                analogChannel.ChannelType = "Analog";
                analogChannel.Identifier = channelId;
                analogChannel.Settings = new Dictionary<string, ISetting>()
                {
                    { "Enabled", new DconSetting() { Name = "Enabled", Data = channelBitmap.OptionEnabled(option.Key), DataType = typeof(bool) } },
                    { "Data Configuration", new DconSetting() { Name = "Data Configuration", Data = moduleConfiguration == null ? null : moduleConfiguration.Configuration, DataType = typeof(IDataConfiguration) } },
                };
            }
        }

        /// <summary>
        /// Reads all inputs at once and returns a sample for each enabled channel; null when none.
        /// </summary>
        public override IList<ISample> GetSamples(Type retryExcludedException = null)
        {
            lock (this.instrumentLock)
            {
                ISetting setting = this.Read("All Channel Data", retryExcludedException);
                IList<KeyValuePair<int, double>> values = setting == null ? null : setting.Data as IList<KeyValuePair<int, double>>;

                if (values == null)
                {
                    return null;
                }

                DateTime timestamp = DateTime.Now;
                List<ISample> samples = new List<ISample>();

                foreach (IChannel channel in this.Channels.Where(c => (bool)c.Settings["Enabled"].Data))
                {
                    if (values.Any(v => v.Key == channel.Identifier))
                    {
                        var value = values.First(v => v.Key == channel.Identifier);
                        samples.Add(new Sample()
                        {
                            Channel = channel,
                            ChannelNumber = channel.Identifier,
                            ChannelType = channel.ChannelType,
                            Data = value.Value,
                            Timestamp = new DateTimeOffset(timestamp),
                        });
                    }
                }

                this.lastSample = new KeyValuePair<DateTime, IList<ISample>>(timestamp, samples);
                return samples.Count > 0 ? new List<ISample>(samples) : null;
            }
        }
    }
}
