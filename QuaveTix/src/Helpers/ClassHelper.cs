/*
 * Converts between the numeric and textual codes an instrument reports or accepts and the enums,
 * booleans, dates and labels the rest of the application works with. Every member is a stateless
 * static method, and many are string or enum extensions, so they can be called in any order.
 * Several decoders have a paired encoder that reverses them for the codes they list, such as the
 * protocol, stop-bit, parity and manual-interface mappings. Unknown input falls to a default value
 * instead of throwing. A few methods read the current culture or WPF application resources, so
 * their output depends on the machine's settings and on a running Application.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Windows;

namespace QuaveTix.Helpers
{
    using QuaveTix.ViewModels;

    /// <summary>
    /// Static helper class for value conversions.
    /// </summary>
    public static class ClassHelper
    {
        /// <summary>
        /// Takes the instrument's Firmware and Builder Number and combines them into the normal expected Revision.
        /// </summary>
        public static string FirmwareBuilderConstructor(string firmware, string builderNumber)
        {
            // A parse failure in either part is caught and yields an empty string, so callers get
            // no exception for non-numeric input.
            try
            {
                double firmwareValue = Convert.ToDouble(firmware) / 100;
                string firmwareFormatted = string.Format("{0:0.00}", firmwareValue);

                // The builder number is scaled to thousandths so the format gives three padded
                // digits: "45" becomes 0.045 and formats as "0.045".
                double builderNumberValue = Convert.ToDouble(builderNumber) / 1e3;
                string builderNumberFormatted = string.Format("{0:0.000}", builderNumberValue);
                // A value below 1 formats as "0", a separator and three digits, which is five
                // characters. Substring(2, 3) then keeps only the digits after the separator, so
                // "0.045" becomes "045".
                if (5 <= builderNumberFormatted.Length)
                {
                    builderNumberFormatted = builderNumberFormatted.Substring(2, 3);
                }

                // Traced example: firmware "123" and builder "45" give "1.23.045".
                string constructed = firmwareFormatted + "." + builderNumberFormatted;
                return constructed;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the sampling status from the device status value.
        /// </summary>
        public static SamplingStatus GetSamplingStatus(string deviceStatus)
        {
            if (string.IsNullOrEmpty(deviceStatus))
            {
                return SamplingStatus.Unknown;
            }

            // Non-numeric text skips this block and ends as Unknown at the final return.
            if (int.TryParse(deviceStatus, out int status))
            {
                // The status is written as a 32-character binary string with the most significant
                // bit first, so index 31 is bit 0 and index 30 is bit 1. A negative value prints
                // its two's complement bits.
                char[] chars = Convert.ToString(status, 2).PadLeft(32, '0').ToCharArray();

                bool idle = NumericStringToBool(chars[31].ToString(CultureInfo.InvariantCulture));
                bool sampling = NumericStringToBool(chars[30].ToString(CultureInfo.InvariantCulture));

                // Bit 0 must be set for a known state: "3" (bits 0 and 1 set) gives Sampling, "1"
                // gives Idle, and "2" or "0" fall through to Unknown.
                if (idle && sampling)
                {
                    return SamplingStatus.Sampling;
                }

                if (idle && !sampling)
                {
                    return SamplingStatus.Idle;
                }
            }

            return SamplingStatus.Unknown;
        }

        /// <summary>
        /// Converts a Boolean String into a Bool.
        /// </summary>
        public static bool BoolStringToBool(string boolValue)
        {
            // Only exact "true" or "True" match. Other casings such as "TRUE", null or any other
            // text give false, the same as "false".
            switch (boolValue)
            {
                case "true":
                case "True":
                    return true;

                case "false":
                case "False":
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts Bool to "Yes" or "No" depending on the language.
        /// </summary>
        public static string ConvertToYesNo(bool value)
        {
            // TryFindResource looks up the label in the application's resources, so the result
            // follows whichever language dictionary is loaded. A missing key yields null after the
            // cast.
            return value ? (string)Application.Current.TryFindResource("Label_Yes") : (string)Application.Current.TryFindResource("Label_No");
        }

        /// <summary>
        /// Converts a Numeric String into a Bool.
        /// </summary>
        public static bool NumericStringToBool(this string numericValue)
        {
            // Only the exact string "1" is true; "0", null and anything else give false.
            switch (numericValue)
            {
                case "1":
                    return true;

                case "0":
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts a Numeric String into a Bool specifically for Manual Interface.
        /// </summary>
        public static bool NumericStringToManualInterfaceEnabled(this string numericValue)
        {
            // The manual interface counts as enabled only for the code "3". The paired encoder
            // writes "3" or "0", so values round-trip through these two methods.
            return numericValue == "3";
        }

        /// <summary>
        /// Converts a Bool to a Numeric String for Manual Interface.
        /// </summary>
        public static string ManualInterfaceEnabledToNumericString(this bool value)
        {
            return value ? "3" : "0";
        }

        /// <summary>
        /// Converts Numeric String into GoodBad.
        /// </summary>
        public static string NumericStringToGoodBad(string numericValue)
        {
            // Unrecognized codes return an empty string rather than either label.
            switch (numericValue)
            {
                case "0":
                    return "Good";

                case "1":
                    return "Bad";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts a Bool to a Numeric String.
        /// </summary>
        public static string BoolToBoolNumberString(this bool boolean)
        {
            return boolean ? "1" : "0";
        }

        /// <summary>
        /// Converts a Bool to a Numeric String.
        /// </summary>
        public static char BoolToBoolNumberChar(bool boolean)
        {
            return boolean ? '1' : '0';
        }

        /// <summary>
        /// Converts a Unix String to a Date/Time.
        /// </summary>
        public static DateTime GetDateTimeFromUnixSeconds(string value)
        {
            // The timestamp must fit in a 32-bit int. Non-numeric or out-of-range text returns
            // DateTime.MinValue as a sentinel.
            if (!int.TryParse(value, out int unixTimeStamp))
            {
                return DateTime.MinValue;
            }

            // Seconds are added to the Unix epoch, so "86400" gives 2 January 1970 at midnight.
            // The epoch is built without a DateTimeKind, so the result is Unspecified.
            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            System.DateTime date = epoch.AddSeconds(unixTimeStamp);
            return date;
        }

        /// <summary>
        /// Converts a Numeric String to an appropriate ProtocolType.
        /// </summary>
        public static ProtocolType GetProtocolType(this string value)
        {
            // Code "4" has no entry and, like any other unlisted text, maps to Undefined.
            // GetRawProtocolType maps each listed member back to the same digit.
            switch (value)
            {
                case "0":
                    return ProtocolType.MODBUS_ASCII_PROTOCOL;

                case "1":
                    return ProtocolType.MODBUS_RTU_PROTOCOL;

                case "2":
                    return ProtocolType.MR_FLOW_PROTOCOL;

                case "3":
                    return ProtocolType.MR_PROTOCOL;

                case "5":
                    return ProtocolType.MODBUS_TCP;

                case "6":
                    return ProtocolType.PR_PROTOCOL;

                default:
                    return ProtocolType.Undefined;
            }
        }

        /// <summary>
        /// Converts a Numeric String to an appropriate StopBits.
        /// </summary>
        public static StopBits GetStopBits(this string val)
        {
            // "0" and any other text map to StopBits.None, which GetRawStopBits writes back as
            // "0".
            switch (val)
            {
                case "1":
                    return StopBits.One;

                case "2":
                    return StopBits.Two;

                default:
                    return StopBits.None;
            }
        }

        /// <summary>
        /// Converts a Numeric String to an appropriate Parity.
        /// </summary>
        public static Parity GetParity(this string val)
        {
            // Unknown codes fall back to Parity.None, the same value that code "0" gives.
            switch (val)
            {
                case "0":
                    return Parity.None;

                case "1":
                    return Parity.Odd;

                case "2":
                    return Parity.Even;

                default:
                    return Parity.None;
            }
        }

        /// <summary>
        /// Converts a ProtocolType to its Raw String representation.
        /// </summary>
        public static string GetRawProtocolType(this ProtocolType type)
        {
            switch (type)
            {
                case ProtocolType.MODBUS_ASCII_PROTOCOL:
                    return "0";

                case ProtocolType.MODBUS_RTU_PROTOCOL:
                    return "1";

                case ProtocolType.MR_FLOW_PROTOCOL:
                    return "2";

                case ProtocolType.MR_PROTOCOL:
                    return "3";

                case ProtocolType.MODBUS_TCP:
                    return "5";

                case ProtocolType.PR_PROTOCOL:
                    return "6";

                case ProtocolType.Undefined:
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts a StopBits to its Raw String representation.
        /// </summary>
        public static string GetRawStopBits(this StopBits value)
        {
            switch (value)
            {
                case StopBits.One:
                    return "1";

                case StopBits.Two:
                    return "2";

                // OnePointFive and None both encode as "0", which matches the fallback in
                // GetStopBits.
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Converts a Parity to its Raw String representation.
        /// </summary>
        public static string GetRawParity(this Parity value)
        {
            switch (value)
            {
                case Parity.None:
                    return "0";

                case Parity.Odd:
                    return "1";

                case Parity.Even:
                    return "2";

                // Mark and Space parity have no code here and encode as "0", the same code as
                // None.
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Converts a Decimal to Hex then to a String.
        /// </summary>
        public static string ConvertStringDecimalToHex(string value)
        {
            string hex = string.Empty;
            // Unparsable input leaves the string empty, and the padding below then returns "00".
            if (int.TryParse(value, out int val))
            {
                // "X" formats uppercase hex with no prefix: "10" gives "A" and "255" gives "FF". A
                // negative value prints all 32 bits, such as "FFFFFFFF" for "-1".
                hex = val.ToString("X");
            }

            // Padding to two characters gives single-digit results a byte-sized width, so "10"
            // ends as "0A". Longer results are left unchanged.
            return hex.PadLeft(2, '0');
        }

        /// <summary>
        /// Converts a Decimal with the wrong notation to the correct System Notation.
        /// </summary>
        public static string GetSystemDecimalNumber(this string value)
        {
            // The input is expected to use a point. It is kept as is for point cultures and
            // rewritten with commas for comma cultures; any other separator returns an empty
            // string.
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!string.IsNullOrEmpty(decimalSeparator))
            {
                switch (decimalSeparator)
                {
                    case ".":
                        return value;

                    case ",":
                        return value.Replace(".", ",");

                    default:
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets Seconds from a Date/Time for Unix purposes.
        /// </summary>
        public static double GetSecondsFrom(this System.DateTime datetime)
        {
            // Subtract compares ticks and ignores the Kind of either value, so a local or
            // unspecified input is treated as if it were UTC. For example, 2 January 1970 at
            // midnight returns 86400.
            return datetime.Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Gets the Decimal Notation based on the Systems Decimal Symbol.
        /// </summary>
        public static DecimalNotation GetSystemDecimalSymbol()
        {
            // Uses the same separator check as GetSystemDecimalNumber, so the two methods agree on
            // which cultures are supported.
            string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!string.IsNullOrEmpty(decimalSeparator))
            {
                switch (decimalSeparator)
                {
                    case ".":
                        return DecimalNotation.Point;

                    case ",":
                        return DecimalNotation.Comma;

                    default:
                        return DecimalNotation.Undefined;
                }
            }

            return DecimalNotation.Undefined;
        }

        /// <summary>
        /// Gets the Display List based on the Instruments Compound Settings.
        /// </summary>
        public static List<KeyValuePair<int, DisplaySelection>> GetDisplaySettings(string compoundSettings, bool cyclesEnabled)
        {
            // Keys 1 and 2 identify the two entries. A recognized code always produces both keys,
            // with None filling any unused one.
            List<KeyValuePair<int, DisplaySelection>> displays = new List<KeyValuePair<int, DisplaySelection>>();
            if (cyclesEnabled)
            {
                // With cycles enabled, an unlisted code adds nothing and the method returns an
                // empty list.
                switch (compoundSettings)
                {
                    case "00":
                    case "01":
                    case "03":
                    case "10":
                    case "11":
                    case "13":
                    case "20":
                    case "21":
                    case "30":
                    case "31":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Data));
                        displays.Add(new KeyValuePair<int, DisplaySelection>(2, DisplaySelection.None));
                        break;

                    case "02":
                    case "12":
                    case "22":
                    case "23":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Information));
                        displays.Add(new KeyValuePair<int, DisplaySelection>(2, DisplaySelection.None));
                        break;

                    // Only "32" and "33" fill both entries, and they do so in opposite orders.
                    case "32":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Information));
                        displays.Add(new KeyValuePair<int, DisplaySelection>(2, DisplaySelection.Data));
                        break;

                    case "33":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Data));
                        displays.Add(new KeyValuePair<int, DisplaySelection>(2, DisplaySelection.Information));
                        break;
                }
            }
            else
            {
                // Without cycles only the second character decides: a trailing "2" gives
                // Information, and the other listed endings give Data.
                switch (compoundSettings)
                {
                    case "00":
                    case "01":
                    case "03":
                    case "10":
                    case "11":
                    case "13":
                    case "20":
                    case "21":
                    case "23":
                    case "30":
                    case "31":
                    case "33":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Data));
                        break;

                    case "02":
                    case "12":
                    case "22":
                    case "32":
                        displays.Add(new KeyValuePair<int, DisplaySelection>(1, DisplaySelection.Information));
                        break;
                }

                // This is added after the switch, so key 2 is present even when the code is
                // unlisted and key 1 is missing.
                displays.Add(new KeyValuePair<int, DisplaySelection>(2, DisplaySelection.None));
            }

            return displays;
        }

        /// <summary>
        /// Gets short string for saving paired serials information.
        /// </summary>
        public static string GetShortProtocolType(ProtocolType type)
        {
            // Produces text labels, unlike the digits from GetRawProtocolType. Undefined and any
            // other value give an empty string.
            switch (type)
            {
                case ProtocolType.MODBUS_ASCII_PROTOCOL:
                    return "ASCII";

                case ProtocolType.MODBUS_RTU_PROTOCOL:
                    return "RTU";

                case ProtocolType.MODBUS_TCP:
                    return "TCP";

                case ProtocolType.MR_FLOW_PROTOCOL:
                    return "MR_FLOW";

                case ProtocolType.MR_PROTOCOL:
                    return "MR";

                case ProtocolType.PR_PROTOCOL:
                    return "PR";

                default:
                    return string.Empty;
            }
        }
    }
}
