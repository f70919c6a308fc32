// Stand-in for a legacy Modbus instrument (not the product's code): a Modbus TCP server on 127.0.0.1 that
// answers function codes 01, 03, 04, 05 and 06 from the registers it holds, laid out by the driver's
// RegisterMap.xml. Register number n is addressed as n % 10000 - 1 (coils 1-9999, input registers 3xxxx,
// holding registers 4xxxx). Writing the "Record Index" register loads that buffered record into the
// "Data ..." registers (-1 loads the newest); writing 13 (SetClock) to "Command Register" sets "Clock" to
// "Data Set". Unit ids it does not serve get exception code 0x0B.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ModbusDevice
{
    public class ModbusTcpDevice : IDisposable
    {
        private const int SetClockCommand = 13;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
        private readonly object registerLock = new object();
        private readonly Dictionary<int, ushort> registers = new Dictionary<int, ushort>();
        private readonly Dictionary<int, bool> coils = new Dictionary<int, bool>();
        private readonly Dictionary<string, KeyValuePair<string, int[]>> map = new Dictionary<string, KeyValuePair<string, int[]>>();
        private readonly List<IDictionary<string, object>> records = new List<IDictionary<string, object>>();
        private readonly HashSet<byte> unitIds;
        private readonly TcpListener listener;
        private TimeSpan clockOffset;

        /// <summary>
        /// Creates the device and starts listening on 127.0.0.1 at the given port (0 picks a free port).
        /// </summary>
        public ModbusTcpDevice(XDocument registerMap, int port, params byte[] unitIds)
        {
            this.unitIds = new HashSet<byte>(unitIds);
            foreach (var group in registerMap.Descendants().Where(e => e.Name.LocalName == "RegisterGroup"))
            {
                var type = (string)group.Attribute("datatype");
                var numbers = group.Elements().Where(e => e.Name.LocalName == "Register").Select((r, i) => new
                {
                    Number = (int)r.Attribute("number"),
                    Position = r.Attribute("position") == null ? i : (int)r.Attribute("position")
                }).OrderBy(r => r.Position).Select(r => r.Number).ToArray();
                if (numbers.Any())
                {
                    map[(string)group.Attribute("name")] = new KeyValuePair<string, int[]>(type, numbers);
                    continue;
                }

                // A range: settings named "<prefix> 001", "<prefix> 002"... of defaultsize registers each.
                int size = (int)group.Attribute("defaultsize"), min = (int)group.Attribute("min"), max = (int)group.Attribute("max");
                for (var first = min; first <= max; first += size)
                {
                    map[$"{(string)group.Attribute("prefix")} {(first - min) / size + 1:000}"] = new KeyValuePair<string, int[]>(type, Enumerable.Range(first, size).ToArray());
                }
            }

            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The port the device listens on.
        /// </summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// The device clock: the computer's clock moved by what the last SetClock command set.
        /// </summary>
        public DateTime Clock => DateTime.Now + clockOffset;

        /// <summary>
        /// Writes a value into the registers of the named setting.
        /// </summary>
        public void Set(string name, object value)
        {
            var setting = map[name];
            var words = Encode(setting.Key, setting.Value.Length, value);
            lock (registerLock)
            {
                for (var i = 0; i < words.Length; i++)
                {
                    registers[setting.Value[i]] = words[i];
                }
            }
        }

        /// <summary>
        /// Reads the value of the named setting from its registers.
        /// </summary>
        public object Get(string name)
        {
            var setting = map[name];
            lock (registerLock)
            {
                RefreshClock();
                return Decode(setting.Key, setting.Value.Select(n => registers.TryGetValue(n, out var w) ? w : (ushort)0).ToArray());
            }
        }

        /// <summary>
        /// Adds a buffered record (values of "Data ..." settings by name) and counts it in "Record Count".
        /// </summary>
        public void AddRecord(IDictionary<string, object> record)
        {
            lock (registerLock)
            {
                records.Add(record);
                Set("Record Count", records.Count);
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var header = new byte[7];
                try
                {
                    while (ReadFully(stream, header))
                    {
                        var pdu = new byte[((header[4] << 8) | header[5]) - 1];
                        if (!ReadFully(stream, pdu))
                        {
                            return;
                        }

                        var reply = unitIds.Contains(header[6]) ? Answer(pdu) : ExceptionReply(pdu[0], 0x0B);
                        var frame = header.Take(4).Concat(Word(reply.Length + 1)).Concat(new[] { header[6] }).Concat(reply).ToArray();
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (Exception)
                {
                    // The client went away.
                }
            }
        }

        private byte[] Answer(byte[] pdu)
        {
            int function = pdu[0], address = (pdu[1] << 8) | pdu[2], value = (pdu[3] << 8) | pdu[4];
            lock (registerLock)
            {
                switch (function)
                {
                    case 0x01:
                        var bits = new byte[(value + 7) / 8];
                        for (var i = 0; i < value; i++)
                        {
                            if (coils.TryGetValue(address + 1 + i, out var on) && on)
                            {
                                bits[i / 8] |= (byte)(1 << (i % 8));
                            }
                        }

                        return new[] { (byte)function, (byte)bits.Length }.Concat(bits).ToArray();
                    case 0x03:
                    case 0x04:
                        // At most 125 registers fit in one reply.
                        if (value < 1 || value > 125)
                        {
                            return ExceptionReply(function, 0x03);
                        }

                        RefreshClock();
                        var first = (function == 0x03 ? 40001 : 30001) + address;
                        var data = Enumerable.Range(first, value).SelectMany(n => Word(registers.TryGetValue(n, out var w) ? w : 0)).ToArray();
                        return new[] { (byte)function, (byte)data.Length }.Concat(data).ToArray();
                    case 0x05:
                        coils[address + 1] = value == 0xFF00;
                        return pdu;
                    case 0x06:
                        registers[40001 + address] = (ushort)value;
                        Written(40001 + address, (short)value);
                        return pdu;
                    default:
                        return ExceptionReply(function, 0x01);
                }
            }
        }

        private void Written(int register, int value)
        {
            if (map["Record Index"].Value.Contains(register))
            {
                var index = value < 0 ? records.Count - 1 : value;
                if (index >= 0 && index < records.Count)
                {
                    foreach (var field in records[index])
                    {
                        Set(field.Key, field.Value);
                    }
                }
            }
            else if (map["Command Register"].Value.Contains(register) && value == SetClockCommand)
            {
                clockOffset = ((DateTimeOffset)Get("Data Set")).LocalDateTime - DateTime.Now;
            }
        }

        private void RefreshClock()
        {
            var clock = map["Clock"];
            var words = Encode(clock.Key, clock.Value.Length, new DateTimeOffset(Clock));
            for (var i = 0; i < words.Length; i++)
            {
                registers[clock.Value[i]] = words[i];
            }
        }

        private static byte[] ExceptionReply(int function, byte code)
        {
            return new[] { (byte)(function | 0x80), code };
        }

        private static byte[] Word(int value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private static bool ReadFully(System.IO.Stream stream, byte[] buffer)
        {
            for (var read = 0; read < buffer.Length;)
            {
                var n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }

                read += n;
            }

            return true;
        }

        // Big-endian words: strings hold two ASCII characters a register, times are seconds since 1970 on the
        // local clock, numbers fill their registers most significant first.
        private static ushort[] Encode(string type, int count, object value)
        {
            byte[] bytes;
            switch (type)
            {
                case "string":
                    bytes = Encoding.ASCII.GetBytes((string)value).Concat(new byte[count * 2]).Take(count * 2).ToArray();
                    break;
                case "float":
                    bytes = BitConverter.GetBytes(Convert.ToSingle(value)).Reverse().ToArray();
                    break;
                case "datetime":
                    bytes = BigEndian((long)(((DateTimeOffset)value).LocalDateTime - Epoch).TotalSeconds, count);
                    break;
                case "timespan":
                    bytes = BigEndian((long)((TimeSpan)value).TotalSeconds, count);
                    break;
                case "bool":
                    bytes = BigEndian((bool)value ? 1 : 0, count);
                    break;
                default:
                    bytes = BigEndian(Convert.ToInt64(value), count);
                    break;
            }

            return Enumerable.Range(0, count).Select(i => (ushort)((bytes[2 * i] << 8) | bytes[2 * i + 1])).ToArray();
        }

        private static object Decode(string type, ushort[] words)
        {
            var bytes = words.SelectMany(w => Word(w)).ToArray();
            long number = bytes.Aggregate(0L, (n, b) => (n << 8) | b);
            // Sign-extend the 16 or 32 bits held.
            long signed = words.Length == 1 ? (short)number : (int)number;
            switch (type)
            {
                case "string":
                    return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
                case "float":
                    return BitConverter.ToSingle(bytes.Reverse().ToArray(), 0);
                case "datetime":
                    return new DateTimeOffset(Epoch.AddSeconds(signed));
                case "timespan":
                    return TimeSpan.FromSeconds(signed);
                case "bool":
                    return number == 1;
                case "signed int":
                    return (int)signed;
                default:
                    return number;
            }
        }

        private static byte[] BigEndian(long value, int count)
        {
            return Enumerable.Range(0, count * 2).Select(i => (byte)(value >> (8 * (count * 2 - 1 - i)))).ToArray();
        }
    }
}
