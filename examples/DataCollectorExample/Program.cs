// Example host of the data-collector library: it does the host's part only (a configuration, a logger and the
// in-memory setting and data caches handed to InstrumentController), adds a Modbus TCP connection to the address
// on the command line with an instrument at each slave address, and prints the samples the instruments' points
// collect while they scan, for the given number of seconds.
// Usage: DataCollectorExample.exe <IP address> [port (502)] [seconds (30)] [slave address (1)...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEDOR.Core;
using LORLEDOR.Instruments;

namespace DataCollectorExample
{
    public static class Program
    {
        private class Configuration : Dictionary<string, string>, IConfigurationProvider
        {
        }

        private class ConsoleLogger : ILogger
        {
            public void Log(string message, LogType level)
            {
                if (level >= LogType.Warning)
                    Console.Error.WriteLine($"{level}: {message}");
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: DataCollectorExample.exe <IP address> [port (502)] [seconds (30)] [slave address (1)...]");
                return 1;
            }

            var port = args.Length > 1 ? args[1] : "502";
            var seconds = args.Length > 2 ? int.Parse(args[2]) : 30;
            var slaveAddresses = args.Length > 3 ? args.Skip(3) : new[] { "1" };
            var data = new MemoryDataCacheFactory();
            using (var controller = new InstrumentController(new Configuration(), new ConsoleLogger(), new MemorySettingCacheFactory(), data))
            {
                controller.SampleReceived += record =>
                {
                    data.Add(record);
                    var point = controller.Instruments?.FirstOrDefault(i => i.Structure.Settings == record.InstrumentSettings);
                    Console.WriteLine($"{record.TimeStamp:yyyy-MM-dd HH:mm:ss}  location {record.Location}  {point?.GetType().Name} {record.InstrumentSettings?.SerialNumber}  " +
                                      string.Join("  ", record.Channels.Select(c => $"{c.Label}: {c.Value}")));
                };

                var connection = controller.AddConnection("Modbus TCP " + args[0], ConnectionTypes.ModbusTCP, new Dictionary<string, string> { ["IPAddress"] = args[0], ["Port"] = port });
                foreach (var slaveAddress in slaveAddresses)
                {
                    var point = controller.AddInstrument(slaveAddress, connection, new Dictionary<string, string> { ["Slave Address"] = slaveAddress });
                    var settings = point?.Structure.Settings;
                    Console.WriteLine($"Slave address {slaveAddress}: {point?.GetType().Name ?? "no point"} with driver {point?.Driver?.GetType().FullName ?? "none"}: " +
                                      $"{settings?.ProductName} {settings?.ModelName}, serial number {settings?.SerialNumber}, location {settings?.Location}");
                }

                Thread.Sleep(TimeSpan.FromSeconds(seconds));
            }

            return 0;
        }
    }
}
