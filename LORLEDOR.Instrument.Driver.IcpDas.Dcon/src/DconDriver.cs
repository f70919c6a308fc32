using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using LORLEDOR.Communication;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Communication.IcpDas.Dcon.Interfaces;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver.IcpDas
{
    /// <summary>
    /// Reads and writes the settings of one DCON module through the commands of its command map
    /// (the embedded resource "&lt;driver namespace&gt;.CommandMap.xml").
    /// </summary>
    public abstract class DconDriver : IDconDriver
    {
        protected readonly object instrumentLock = new object();
        protected IDconConnection connection;
        protected KeyValuePair<DateTime, IList<ISample>> lastSample;

        /// <summary>
        /// Whether the module expects and sends checksums (bit 6 of its data format).
        /// </summary>
        protected bool checksumEnabled;

        protected DconDriver()
        {
            this.Channels = new List<IChannel>();
        }

        public DconAsciiConverter DataConverter { get; protected set; }

        public IDconSettingMap SettingMap { get; protected set; }

        /// <summary>
        /// The module's DCON address (00-FF).
        /// </summary>
        public int Address { get; protected set; }

        public virtual IList<IChannel> Channels { get; set; }

        public Guid ConnectionId { get; protected set; }

        public virtual IDictionary<string, ISetting> Settings
        {
            get
            {
                return this.SettingMap.AvailableSettings.ToDictionary(s => s.Key, s => s.Value as ISetting);
            }
        }

        protected abstract string[] initializationSettings { get; }

        /// <summary>
        /// Module names ("$AAM") this driver serves.
        /// </summary>
        protected abstract string[] CompatibleModules { get; }

        /// <summary>
        /// The input range that analog readings are parsed with: the module configuration's.
        /// </summary>
        protected virtual IDataConfiguration DataConfiguration
        {
            get
            {
                IDconSetting setting = this.SettingMap.GetSetting("Module Configuration");
                IModuleConfiguration configuration = setting == null ? null : setting.Data as IModuleConfiguration;
                return configuration == null ? null : configuration.Configuration;
            }
        }

        public virtual void LoadDriver(ICommunicationConnection connection, int address)
        {
            this.SettingMap = this.GetLocalSettingMap();
            this.connection = connection as IDconConnection;
            this.Address = address;

            if (this.connection == null)
            {
                throw new Exception("Error: The connection provided to the LoadDriver method was the incorrect type for this driver type.");
            }

            if (this.connection.ConnectionStructure != null)
            {
                this.ConnectionId = this.connection.ConnectionStructure.Id;
            }
        }

        public virtual IDconSettingMap GetLocalSettingMap()
        {
            Assembly assembly = this.GetType().Assembly;

            using (var stream = assembly.GetManifestResourceStream(this.GetType().Namespace + ".CommandMap.xml"))
            {
                return new DconSettingMap(XDocument.Load(stream));
            }
        }

        public virtual bool Initialize(bool portableMode = false, Type retryExcludedException = null)
        {
            lock (this.instrumentLock)
            {
                this.Read(this.initializationSettings, retryExcludedException);
                this.BuildChannels();
                return true;
            }
        }

        /// <summary>
        /// Exact when the module name is one of CompatibleModules, Partial when it contains one.
        /// </summary>
        public virtual CompatibilityMatch GetDriverCompatibility(Type retryExcludedException = null)
        {
            CompatibilityMatch compatibility = CompatibilityMatch.None;

            if (this.connection == null)
            {
                return compatibility;
            }

            try
            {
                ISetting setting = this.Read("Module Name", retryExcludedException);
                string name = setting == null ? null : setting.Data as string;

                if (string.IsNullOrEmpty(name))
                {
                    return compatibility;
                }

                name = name.Trim().ToUpperInvariant();

                foreach (string module in this.CompatibleModules)
                {
                    if (name.Equals(module.ToUpperInvariant()))
                    {
                        return CompatibilityMatch.Exact;
                    }

                    if (name.Contains(module.ToUpperInvariant()))
                    {
                        compatibility = CompatibilityMatch.Partial;
                    }
                }
            }
            catch (Exception)
            {
            }

            return compatibility;
        }

        public ISetting GetSetting(string name)
        {
            return this.SettingMap.GetSetting(name);
        }

        public virtual ISetting Read(string setting, Type retryExcludedException = null)
        {
            IDconSetting dconSetting = this.SettingMap.GetSetting(setting);
            return dconSetting == null ? null : this.Read(dconSetting, retryExcludedException);
        }

        /// <summary>
        /// Sends the setting's read command and stores the converted reply in it. A refused or
        /// unreadable reply leaves Data null (a bitmap keeps its last value).
        /// </summary>
        public virtual ISetting Read(ISetting setting, Type retryExcludedException = null)
        {
            IDconSetting dconSetting = setting as IDconSetting;

            if (dconSetting == null || string.IsNullOrEmpty(dconSetting.ReadCommand))
            {
                return null;
            }

            lock (this.instrumentLock)
            {
                string reply = this.connection.Send(this.GetCommand(dconSetting.ReadCommand, null), this.checksumEnabled);
                string data = this.GetReplyData(dconSetting, reply);
                object value = data == null ? null : this.DataConverter.ConvertAscii(this.DataConfiguration, dconSetting, data);

                if (value != null)
                {
                    this.SetRawData(dconSetting, value);
                }
                else if (dconSetting.DataType != typeof(IBitmap) && dconSetting.DataType != typeof(INibble))
                {
                    dconSetting.Data = null;
                }

                return dconSetting;
            }
        }

        public virtual IDictionary<string, ISetting> Read(IEnumerable<string> settings, Type retryExcludedException = null)
        {
            Dictionary<string, ISetting> results = new Dictionary<string, ISetting>();

            foreach (IDconSetting setting in this.SettingMap.AvailableSettings.Join(settings, rs => rs.Key, s => s, (rs, s) => rs.Value).ToArray())
            {
                ISetting result = this.Read(setting, retryExcludedException);

                if (result != null)
                {
                    results[result.Name] = result;
                }
            }

            return results;
        }

        /// <summary>
        /// Sends the setting's write command with its Data; true when the module accepts it.
        /// </summary>
        public virtual bool Write(ISetting setting, Type retryExcludedException = null)
        {
            IDconSetting dconSetting = setting as IDconSetting;

            if (dconSetting == null || string.IsNullOrEmpty(dconSetting.WriteCommand))
            {
                return false;
            }

            lock (this.instrumentLock)
            {
                string data = null;

                if (dconSetting.WriteCommand.Contains("{DATA}"))
                {
                    data = this.DataConverter.ConvertToAscii(this.DataConfiguration, dconSetting, dconSetting.Data);

                    if (data == null)
                    {
                        return false;
                    }
                }

                string reply = this.connection.Send(this.GetCommand(dconSetting.WriteCommand, data), this.checksumEnabled);
                bool accepted = reply != null && (reply.StartsWith("!") || reply.StartsWith(">"));

                if (accepted && dconSetting.Data is IModuleConfiguration)
                {
                    // Later commands follow the checksum setting just written.
                    this.checksumEnabled = (dconSetting.Data as IModuleConfiguration).DataSettings.OptionEnabled("Checksum Enabled");
                }

                return accepted;
            }
        }

        public virtual IDictionary<ISetting, bool> Write(IEnumerable<ISetting> settings, Type retryExcludedException = null)
        {
            Dictionary<ISetting, bool> results = new Dictionary<ISetting, bool>();

            foreach (ISetting setting in settings)
            {
                results[setting] = this.Write(setting, retryExcludedException);
            }

            return results;
        }

        /// <summary>
        /// "FEED WATCHDOG" sends the host-OK command "~**", which no module answers.
        /// </summary>
        public virtual bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings, Type retryExcludedException = null)
        {
            if (command != null && command.ToUpperInvariant().Equals("FEED WATCHDOG"))
            {
                this.connection.Send("~**", this.checksumEnabled, false);
                return true;
            }

            return false;
        }

        public abstract IList<ISample> GetSamples(Type retryExcludedException = null);

        /// <summary>
        /// A module without a data logger always measures, so there is nothing to start.
        /// </summary>
        public virtual bool Start(bool portableMode = false, Type retryExcludedException = null)
        {
            return true;
        }

        public virtual bool Stop(bool portableMode = false, Type retryExcludedException = null)
        {
            return true;
        }

        /// <summary>
        /// Writes the module clock and returns it as read back; null for a module without one.
        /// </summary>
        public virtual DateTimeOffset? SetClock(DateTimeOffset time, Type retryExcludedException = null)
        {
            IDconSetting clock = this.SettingMap.GetSetting("Clock");

            if (clock == null)
            {
                return null;
            }

            lock (this.instrumentLock)
            {
                clock.Data = time;

                if (!this.Write(clock, retryExcludedException))
                {
                    return null;
                }

                return this.Read(clock, retryExcludedException).Data as DateTimeOffset?;
            }
        }

        /// <summary>
        /// Sets the module clock to the local time.
        /// </summary>
        public virtual DateTimeOffset? UpdateClock(Type retryExcludedException = null)
        {
            return this.SetClock(DateTimeOffset.Now, retryExcludedException);
        }

        public virtual void ConnectionHighPriorityEnQueue(IQueueItem queueItem)
        {
            this.connection.HighPriorityEnQueue(queueItem);
        }

        public virtual void ConnectionLowPriorityEnQueue(IQueueItem queueItem)
        {
            this.connection.LowPriorityEnQueue(queueItem);
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Builds the driver's channels after the initialization settings are read.
        /// </summary>
        protected virtual void BuildChannels()
        {
        }

        /// <summary>
        /// Stores a converted value: bitmaps and nibbles keep their options and take the number.
        /// </summary>
        protected virtual void SetRawData(ISetting setting, object data)
        {
            if (setting.DataType == typeof(IBitmap))
            {
                (setting.Data as IBitmap).Data = (int)data;
            }
            else if (setting.DataType == typeof(INibble))
            {
                (setting.Data as INibble).Data = (int)data;
            }
            else
            {
                if (data is IModuleConfiguration)
                {
                    this.checksumEnabled = (data as IModuleConfiguration).DataSettings.OptionEnabled("Checksum Enabled");
                }

                setting.Data = data;
            }
        }

        protected virtual string GetCommand(string command, string data)
        {
            return command.Replace("{AA}", this.Address.ToString("X2")).Replace("{DATA}", data ?? string.Empty);
        }

        /// <summary>
        /// The value text of a reply: the groups of the setting's reply pattern, or the reply
        /// without its leading "!AA" or "&gt;". Null for a refused ("?AA") or foreign reply.
        /// </summary>
        protected virtual string GetReplyData(IDconSetting setting, string reply)
        {
            if (string.IsNullOrEmpty(reply))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(setting.ReplyPattern))
            {
                Match match = Regex.Match(reply, setting.ReplyPattern);
                return match.Success ? string.Concat(match.Groups.Cast<Group>().Skip(1).Select(g => g.Value)) : null;
            }

            if (reply.StartsWith(">"))
            {
                return reply.Substring(1);
            }

            if (reply.StartsWith("!") && reply.Length >= 3 && reply.Substring(1, 2).Equals(this.Address.ToString("X2"), StringComparison.OrdinalIgnoreCase))
            {
                return reply.Substring(3);
            }

            return null;
        }
    }
}
