using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045
{
    /// <summary>
    /// Driver for the ICP DAS 7045 digital output module (16 lines set with "@AA").
    /// </summary>
    public class Dcon7045Driver : DconDriver
    {
        private string[] initSettings = new string[]
        {
            "Module Configuration",
            "Firmware Version",
            "Module Name",
            "All Channel Data",
            "Communication Protocol",
            "Watchdog Status",
            "Watchdog Configuration",
            "Power On Value",
            "Safe Value",
        };

        private string[] compatibleModules = new string[]
        {
            "7045",
        };

        public Dcon7045Driver()
        {
            this.DataConverter = new Module7045AsciiConverter();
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
        /// Type of the channels built from the lines of "All Channel Data".
        /// </summary>
        protected virtual string ChannelType
        {
            get
            {
                return "Digital_Out";
            }
        }

        /// <summary>
        /// One channel per line option ("&lt;type&gt; Line NNN") of "All Channel Data", with the line's
        /// state as "&lt;type&gt; Channel NNN On".
        /// </summary>
        protected override void BuildChannels()
        {
            IBitmap lines = this.GetSetting("All Channel Data").Data as IBitmap;
            Regex indexMatcher = new Regex(@"^.+ ([0-9]+)$");

            foreach (var option in lines.Options)
            {
                int channelId = int.Parse(indexMatcher.Match(option.Key).Groups[1].Value);
                string channelName = string.Format("{0} Channel {1}", this.ChannelType, channelId.ToString("000"));
                Channel channel = this.Channels.FirstOrDefault(c => c.Identifier == channelId && c.ChannelType == this.ChannelType) as Channel;

                if (channel == null)
                {
                    channel = new Channel();
                    this.Channels.Add(channel);
                }

                channel.ChannelName = channelName;
                channel.ChannelType = this.ChannelType;
                channel.Identifier = channelId;
                channel.Settings = new Dictionary<string, ISetting>()
                {
                    { "Enabled", new DconSetting() { Name = "Enabled", Data = true, DataType = typeof(bool) } },
                    { channelName + " On", new DconSetting() { Name = channelName + " On", Data = lines.OptionEnabled(option.Key), DataType = typeof(bool) } },
                };
            }
        }

        /// <summary>
        /// Reads the lines and returns each enabled channel's state as 1.0 or 0.0; null when none.
        /// </summary>
        public override IList<ISample> GetSamples(Type retryExcludedException = null)
        {
            lock (this.instrumentLock)
            {
                ISetting setting = this.Read("All Channel Data", retryExcludedException);
                IBitmap lines = setting == null ? null : setting.Data as IBitmap;

                if (lines == null)
                {
                    return null;
                }

                DateTime timestamp = DateTime.Now;
                List<ISample> samples = new List<ISample>();

                foreach (IChannel channel in this.Channels.Where(c => (bool)c.Settings["Enabled"].Data))
                {
                    string option = string.Format("{0} Line {1}", channel.ChannelType, channel.Identifier.ToString("000"));

                    if (lines.Options.ContainsKey(option))
                    {
                        samples.Add(new Sample()
                        {
                            Channel = channel,
                            ChannelNumber = channel.Identifier,
                            ChannelType = channel.ChannelType,
                            Data = lines.OptionEnabled(option) ? 1.0 : 0.0,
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
