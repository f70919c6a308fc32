using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// DCON type codes, analog reading text and checksums.
    /// </summary>
    public class DataUtility
    {
        /// <summary>
        /// Input unit and range of each DCON type code.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, double, double>> typeCodes = new Dictionary<string, Tuple<string, double, double>>
        {
            { "00", Tuple.Create("mV", -15.0, 15.0) },
            { "01", Tuple.Create("mV", -50.0, 50.0) },
            { "02", Tuple.Create("mV", -100.0, 100.0) },
            { "03", Tuple.Create("mV", -500.0, 500.0) },
            { "04", Tuple.Create("V", -1.0, 1.0) },
            { "05", Tuple.Create("V", -2.5, 2.5) },
            { "06", Tuple.Create("mA", -20.0, 20.0) },
            { "07", Tuple.Create("mA", 4.0, 20.0) },
            { "08", Tuple.Create("V", -10.0, 10.0) },
            { "09", Tuple.Create("V", -5.0, 5.0) },
            { "0A", Tuple.Create("V", -1.0, 1.0) },
            { "0B", Tuple.Create("mV", -500.0, 500.0) },
            { "0C", Tuple.Create("mV", -150.0, 150.0) },
            { "0D", Tuple.Create("mA", -20.0, 20.0) },
            { "1A", Tuple.Create("mA", 0.0, 20.0) },
            { "1B", Tuple.Create("V", -150.0, 150.0) },
            { "1C", Tuple.Create("V", -50.0, 50.0) },
            { "40", Tuple.Create("Digital", 0.0, 1.0) },
        };

        /// <summary>
        /// True for a type code of an analog input range.
        /// </summary>
        public bool IsAnalogInput(string typeCode)
        {
            return typeCode != null && typeCodes.ContainsKey(typeCode) && typeCodes[typeCode].Item1 != "Digital";
        }

        public IDataConfiguration GetDataConfiguration(string typeCode, DataFormat format)
        {
            DataConfiguration configuration = new DataConfiguration() { TypeCode = typeCode, DataFormat = format };
            Tuple<string, double, double> range;

            if (typeCode != null && typeCodes.TryGetValue(typeCode, out range))
            {
                configuration.InputType = range.Item1;
                configuration.InputMinimum = range.Item2;
                configuration.InputMaximum = range.Item3;
            }

            return configuration;
        }

        /// <summary>
        /// Splits a reply of several readings ("&gt;+05.123-01.000" or, in hex format, "0A1BFFFF")
        /// into one text per channel.
        /// </summary>
        public IEnumerable<string> SplitAnalogData(IDataConfiguration configuration, string data)
        {
            if (data == null)
            {
                return Enumerable.Empty<string>();
            }

            data = data.Trim().TrimStart('>');

            if (configuration != null && configuration.DataFormat == DataFormat.TwosComplementHex)
            {
                return Enumerable.Range(0, data.Length / 4).Select(i => data.Substring(i * 4, 4)).ToArray();
            }

            return Regex.Matches(data, "[+-][^+-]*").Cast<Match>().Select(m => m.Value.Trim()).ToArray();
        }

        /// <summary>
        /// The number in one reading's text, as the module sent it; null when it is no number.
        /// </summary>
        public double? ParseAnalogData(IDataConfiguration configuration, string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return null;
            }

            data = data.Trim().TrimStart('>');

            if (configuration != null && configuration.DataFormat == DataFormat.TwosComplementHex)
            {
                short raw;
                return short.TryParse(data, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out raw) ? raw : (double?)null;
            }

            double value;
            return double.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        /// <summary>
        /// Turns a reading in the module's data format into input units: percent of full scale and
        /// two's complement (7FFF = full scale) are scaled to the range; engineering units stay.
        /// </summary>
        public double CalculateInputValue(double raw, IDataConfiguration configuration)
        {
            if (configuration == null)
            {
                return raw;
            }

            double fullScale = raw < 0 ? Math.Abs(configuration.InputMinimum) : configuration.InputMaximum;

            switch (configuration.DataFormat)
            {
                case DataFormat.PercentOfFullScale:
                    return raw / 100.0 * fullScale;
                case DataFormat.TwosComplementHex:
                    return raw / (raw < 0 ? 32768.0 : 32767.0) * fullScale;
                default:
                    return raw;
            }
        }

        /// <summary>
        /// The DCON checksum: the sum of the characters modulo 256, as two hex digits.
        /// </summary>
        public static string CalculateChecksum(string text)
        {
            int sum = 0;

            foreach (char c in text)
            {
                sum += c;
            }

            return (sum & 0xFF).ToString("X2");
        }

        /// <summary>
        /// Removes and checks the two checksum digits at the end of a reply; null when they are wrong.
        /// </summary>
        public static string RemoveChecksum(string reply)
        {
            if (reply == null || reply.Length < 3)
            {
                return null;
            }

            string text = reply.Substring(0, reply.Length - 2);
            return CalculateChecksum(text).Equals(reply.Substring(reply.Length - 2), StringComparison.OrdinalIgnoreCase) ? text : null;
        }
    }
}
