using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using LORLEDOR.Communication.IcpDas.Dcon.Interfaces;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// Reads a command map:
    /// &lt;CommandMap&gt;&lt;Setting name datatype read write reply [count]&gt;[&lt;Flag name position/&gt;|&lt;Flags prefix count [start]/&gt;]&lt;/Setting&gt;&lt;/CommandMap&gt;.
    /// A setting with count="n" stands for n settings whose name is formatted with the index
    /// (e.g. "Channel {0:000} Data Configuration"); "{CH}" in its commands is the index as a hex digit.
    /// </summary>
    public class DconSettingMap : IDconSettingMap
    {
        private static readonly Dictionary<string, Type> dataTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "string", typeof(string) },
            { "int", typeof(int) },
            { "uint", typeof(uint) },
            { "double", typeof(double) },
            { "bool", typeof(bool) },
            { "datetime", typeof(DateTimeOffset) },
            { "bitmap", typeof(IBitmap) },
            { "nibble", typeof(INibble) },
            { "module", typeof(IModuleConfiguration) },
            { "watchdog", typeof(IWatchdogConfiguration) },
            { "analoglist", typeof(IList<KeyValuePair<int, double>>) },
        };

        public DconSettingMap(XDocument document)
        {
            this.AvailableSettings = new Dictionary<string, IDconSetting>();

            foreach (XElement element in document.Root.Elements("Setting"))
            {
                int count = element.Attribute("count") == null ? 0 : int.Parse(element.Attribute("count").Value, CultureInfo.InvariantCulture);

                if (count == 0)
                {
                    this.Add(element, (string)element.Attribute("name"), null);
                }

                for (int index = 0; index < count; index++)
                {
                    this.Add(element, string.Format(CultureInfo.InvariantCulture, (string)element.Attribute("name"), index), index.ToString("X"));
                }
            }
        }

        public IDictionary<string, IDconSetting> AvailableSettings { get; private set; }

        public IDconSetting GetSetting(string name)
        {
            IDconSetting setting;
            return name != null && this.AvailableSettings.TryGetValue(name, out setting) ? setting : null;
        }

        private void Add(XElement element, string name, string channel)
        {
            Func<string, string> command = attribute =>
            {
                string text = (string)element.Attribute(attribute);
                return text == null || channel == null ? text : text.Replace("{CH}", channel);
            };

            DconSetting setting = new DconSetting()
            {
                Name = name,
                DataType = dataTypes[(string)element.Attribute("datatype")],
                ReadCommand = command("read"),
                WriteCommand = command("write"),
                ReplyPattern = (string)element.Attribute("reply"),
            };

            if (setting.DataType == typeof(IBitmap))
            {
                setting.Data = new Bitmap() { Data = 0, Options = this.GetFlags(element) };
            }
            else if (setting.DataType == typeof(INibble))
            {
                setting.Data = new Nibble() { Data = 0, Options = this.GetFlags(element) };
            }

            this.AvailableSettings.Add(name, setting);
        }

        private IDictionary<string, int> GetFlags(XElement element)
        {
            Dictionary<string, int> flags = new Dictionary<string, int>();

            foreach (XElement flag in element.Elements("Flag"))
            {
                flags.Add((string)flag.Attribute("name"), int.Parse(flag.Attribute("position").Value, CultureInfo.InvariantCulture));
            }

            foreach (XElement range in element.Elements("Flags"))
            {
                int count = int.Parse(range.Attribute("count").Value, CultureInfo.InvariantCulture);
                int start = range.Attribute("start") == null ? 0 : int.Parse(range.Attribute("start").Value, CultureInfo.InvariantCulture);

                for (int position = start; position < start + count; position++)
                {
                    flags.Add((string)range.Attribute("prefix") + position.ToString("000"), position);
                }
            }

            return flags;
        }
    }
}
