// Stand-in for an ICP DAS DCON module (7017, 7017mC16, 7045, 7052, 7067): not the device, only its
// state and the DCON ASCII replies the drivers of this tree ask for. DconModuleServer serves it on
// 127.0.0.1 over TCP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DconModule
{
    /// <summary>
    /// One module: its configuration, inputs, outputs, host watchdog and data logger, and the reply
    /// to each command addressed to it.
    /// </summary>
    public class DconModuleState
    {
        private readonly object stateLock = new object();

        public DconModuleState(int address, string name, int channels)
        {
            Address = address;
            Name = name;
            Firmware = "A1.00";
            TypeCode = "1A";
            BaudCode = "06";
            Protocol = "10";
            DataFormat = 0;
            Channels = channels;
            ChannelsEnabled = (1 << channels) - 1;
            ChannelTypeCodes = Enumerable.Repeat("1A", channels).ToArray();
            AnalogValues = new double[channels];
            Records = new List<KeyValuePair<DateTime, double[]>>();
            SampleTime = 30;
        }

        public int Address { get; set; }
        public string Name { get; set; }
        public string Firmware { get; set; }
        public string TypeCode { get; set; }
        public string BaudCode { get; set; }
        /// <summary>The protocols the module speaks and the one in use ($AAP).</summary>
        public string Protocol { get; set; }
        /// <summary>Data format byte FF: bits 0-1 format, bit 6 checksum.</summary>
        public int DataFormat { get; set; }
        public int Channels { get; set; }
        public int ChannelsEnabled { get; set; }
        public string[] ChannelTypeCodes { get; set; }
        /// <summary>The channel type codes the module takes ($AA7CiRrr); null for any.</summary>
        public string[] SupportedTypeCodes { get; set; }
        public double[] AnalogValues { get; set; }
        /// <summary>Digital module: output lines, input lines, and how many lines it has.</summary>
        public int Outputs { get; set; }
        public int Inputs { get; set; }
        public int PowerOnValue { get; set; }
        public int SafeValue { get; set; }
        public bool WatchdogEnabled { get; set; }
        public int WatchdogTenths { get; set; }
        public bool WatchdogTimedOut { get; set; }
        /// <summary>Data logger: records in index order from FirstIndex.</summary>
        public List<KeyValuePair<DateTime, double[]>> Records { get; private set; }
        public uint FirstIndex { get; set; }
        public uint ReadingIndex { get; set; }
        public int BufferCommand { get; set; }
        public int OverwriteMode { get; set; }
        public int SampleTime { get; set; }
        public TimeSpan ClockOffset { get; set; }
        /// <summary>Every command received, in order.</summary>
        public List<string> Received { get; } = new List<string>();

        public bool ChecksumEnabled => (DataFormat & 0x40) != 0;

        private string AA => Address.ToString("X2");

        public uint LastIndex => FirstIndex + (uint)Records.Count;

        /// <summary>
        /// The reply to one command (without checksum and carriage return); null for none.
        /// </summary>
        public string Answer(string command)
        {
            lock (stateLock)
            {
                Received.Add(command);
                if (command == "~**")
                    return null;

                string ok = "!" + AA;
                string body = command.Substring(3);
                switch (command[0])
                {
                    case '#':
                        return body.Length == 0 ? ">" + string.Concat(Enumerable.Range(0, Channels).Select(i => FormatValue(AnalogValues[i], ChannelTypeCodes[i], 7))) : null;
                    case '@':
                        if (body.Length == 0)
                            return ">" + (Channels > 8 ? Outputs.ToString("X4") : Outputs.ToString("X2") + "00");
                        Outputs = Convert.ToInt32(body, 16);
                        return ">";
                    case '%':
                        TypeCode = body.Substring(2, 2);
                        BaudCode = body.Substring(4, 2);
                        DataFormat = Convert.ToInt32(body.Substring(6, 2), 16);
                        Address = Convert.ToInt32(body.Substring(0, 2), 16);
                        return "!" + AA;
                    case '~':
                        return Watchdog(ok, body);
                    case '$':
                        return Dollar(ok, body);
                }

                return "?" + AA;
            }
        }

        private string Watchdog(string ok, string body)
        {
            switch (body.Substring(0, 1))
            {
                case "0": return ok + (WatchdogTimedOut ? 4 : 0).ToString("X2");
                case "1": WatchdogTimedOut = false; return ok;
                case "2": return ok + (WatchdogEnabled ? "1" : "0") + WatchdogTenths.ToString("X2");
                case "3":
                    WatchdogEnabled = body[1] == '1';
                    WatchdogTenths = Convert.ToInt32(body.Substring(2, 2), 16);
                    return ok;
                case "4": return ok + Lines(body[1] == 'P' ? PowerOnValue : SafeValue);
                case "5":
                    if (body[1] == 'P') PowerOnValue = Outputs; else SafeValue = Outputs;
                    return ok;
            }

            return "?" + AA;
        }

        private string Dollar(string ok, string body)
        {
            switch (body.Substring(0, 1))
            {
                case "M": return ok + Name;
                case "F": return ok + Firmware;
                case "2": return ok + TypeCode + BaudCode + DataFormat.ToString("X2");
                case "P": return ok + Protocol;
                case "5": ChannelsEnabled = Convert.ToInt32(body.Substring(1), 16); return ok;
                case "6":
                    if (TypeCode == "40")
                        return "!" + (Outputs & 0xFF).ToString("X2") + (Inputs & 0xFF).ToString("X2") + "00";
                    return ok + ChannelsEnabled.ToString(Channels > 8 ? "X4" : "X2");
                case "7":
                    if (SupportedTypeCodes != null && !SupportedTypeCodes.Contains(body.Substring(4, 2)))
                        return "?" + AA;
                    ChannelTypeCodes[Convert.ToInt32(body.Substring(2, 1), 16)] = body.Substring(4, 2);
                    return ok;
                case "8":
                    int channel = Convert.ToInt32(body.Substring(2, 1), 16);
                    return ok + "C" + body.Substring(2, 1) + "R" + ChannelTypeCodes[channel];
                case "L":
                    return Logger(ok, body.Substring(1));
            }

            return "?" + AA;
        }

        private string Logger(string ok, string body)
        {
            string value = body.Substring(1);
            switch (body[0])
            {
                case 'F': return ok + FirstIndex.ToString("X8");
                case 'L': return ok + LastIndex.ToString("X8");
                case 'R':
                    if (value.Length > 0) { ReadingIndex = Convert.ToUInt32(value, 16); return ok; }
                    return ok + ReadingIndex.ToString("X8");
                case 'D':
                    long position = (long)ReadingIndex - FirstIndex;
                    if (position < 0 || position >= Records.Count)
                        return "?" + AA;
                    var record = Records[(int)position];
                    var text = new StringBuilder();
                    for (int i = 0; i < Channels; i++)
                        text.Append(FormatValue(record.Value[i], ChannelTypeCodes[i], 12));
                    text.Append(((int)(record.Key - new DateTime(1970, 1, 1)).TotalSeconds).ToString("X8"));
                    return ok + text;
                case 'C':
                    if (value.Length > 0) { BufferCommand = int.Parse(value, CultureInfo.InvariantCulture); return ok; }
                    return ok + BufferCommand;
                case 'O':
                    if (value.Length > 0) { OverwriteMode = int.Parse(value, CultureInfo.InvariantCulture); return ok; }
                    return ok + OverwriteMode;
                case 'P': return ok + SampleTime.ToString("X4");
                case 'S': return ok + (BufferCommand == 0 ? 0 : 1).ToString("X");
                case 'T':
                    if (value.Length > 0) { SampleTime = int.Parse(value, CultureInfo.InvariantCulture); return ok; }
                    return ok + SampleTime.ToString("000");
                case 'K':
                    if (value.Length > 0)
                    {
                        ClockOffset = DateTime.ParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture) - DateTime.Now;
                        return ok;
                    }
                    return ok + (DateTime.Now + ClockOffset).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }

            return "?" + AA;
        }

        /// <summary>Adds a logged record at the end of the buffer.</summary>
        public void AddRecord(DateTime timestamp, params double[] values)
        {
            lock (stateLock)
            {
                Records.Add(new KeyValuePair<DateTime, double[]>(timestamp, values));
            }
        }

        private string Lines(int value)
        {
            return Channels > 8 ? value.ToString("X4") : value.ToString("X2");
        }

        /// <summary>
        /// A reading in the module's data format: engineering units or percent of full scale as
        /// "+dd.ddd" (width 7) or "+ddddd.ddddd" (width 12), or two's complement hex.
        /// </summary>
        private string FormatValue(double value, string typeCode, int width)
        {
            int format = DataFormat & 0x03;
            double fullScale = typeCode == "1A" || typeCode == "0D" || typeCode == "06" || typeCode == "07" ? 20.0 : 10.0;
            if (format == 2)
                return ((short)Math.Round(value / fullScale * 32767)).ToString("X4").PadRight(width == 12 ? 12 : 4, '0');

            if (format == 1)
                value = value / fullScale * 100;

            string pattern = width == 12 ? "+00000.00000;-00000.00000" : "+00.000;-00.000";
            return value.ToString(pattern, CultureInfo.InvariantCulture);
        }
    }
}
