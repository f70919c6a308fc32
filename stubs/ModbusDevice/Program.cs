// Stand-in device (not the instrument): runs a ModbusTcpDevice on 127.0.0.1 until Enter is pressed (for ever
// without a console), laid out by a driver's RegisterMap.xml and holding what a state file gives it.
// Usage: ModbusDevice.exe <RegisterMap.xml> <state file> [port (502)] [unit id (1)...]
// State file: a line "Name = value" sets a setting, a line "Record: Name = value; Name = value" adds a buffered
// record; '#' starts a comment. Times are ISO 8601, time spans seconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ModbusDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var map = XDocument.Load(args[0]);
            var types = map.Descendants().Where(e => e.Name.LocalName == "RegisterGroup" && e.Attribute("name") != null)
                .ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("datatype"));
            var port = args.Length > 2 ? int.Parse(args[2]) : 502;
            var unitIds = args.Length > 3 ? args.Skip(3).Select(byte.Parse).ToArray() : new byte[] { 1 };
            using (var device = new ModbusTcpDevice(map, port, unitIds))
            {
                KeyValuePair<string, object> Setting(string text)
                {
                    var name = text.Substring(0, text.IndexOf('=')).Trim();
                    var value = text.Substring(text.IndexOf('=') + 1).Trim();
                    switch (types.TryGetValue(name, out var type) ? type : "string")
                    {
                        case "string": return new KeyValuePair<string, object>(name, value);
                        case "datetime": return new KeyValuePair<string, object>(name, DateTimeOffset.Parse(value, CultureInfo.InvariantCulture));
                        case "timespan": return new KeyValuePair<string, object>(name, TimeSpan.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture)));
                        case "bool": return new KeyValuePair<string, object>(name, bool.Parse(value));
                        default: return new KeyValuePair<string, object>(name, double.Parse(value, CultureInfo.InvariantCulture));
                    }
                }

                foreach (var line in File.ReadAllLines(args[1]).Select(l => l.Split('#')[0].Trim()).Where(l => l.Length > 0))
                {
                    if (line.StartsWith("Record:"))
                    {
                        device.AddRecord(line.Substring(7).Split(';').Select(Setting).ToDictionary(s => s.Key, s => s.Value));
                    }
                    else
                    {
                        var setting = Setting(line);
                        device.Set(setting.Key, setting.Value);
                    }
                }

                Console.WriteLine($"Modbus stand-in on 127.0.0.1:{device.Port}, unit ids {string.Join(", ", unitIds)}; Enter stops it.");
                if (Console.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
