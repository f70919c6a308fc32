/*
 * Reads DIP switch state from decimal text: the low five bits of the 16-bit binary form give the
 * Modbus address, bit 5 chooses ASCII or RTU, and Present comes from a separate flag string.
 */
using System;
using System.Globalization;
using QuaveTix.Helpers;
using Castle.Core.Internal;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class DipSwitchSettings
    {
        public bool Present { get; set; }
        public string ModbusAddress { get; set; }
        public string ModbusSerial { get; set; }

        public DipSwitchSettings(string present, string value)
        {
            LoadSettings(present, value);
        }
        /// <inheritdoc />
        public DipSwitchSettings(){ }

        private void LoadSettings(string present, string value)
        {
            Present = ClassHelper.NumericStringToBool(present);

            // For "37" the digits are 0000000000100101: indices 11 to 15 give 00101, so the
            // address is "5", and index 10 is 1, so the mode is "RTU".
            var mask8Bits = Convert.ToString(Convert.ToInt16(value), 2).PadLeft(16, '0').ToCharArray();
            var strValue = mask8Bits[11].ToString() + mask8Bits[12].ToString(CultureInfo.InvariantCulture) + mask8Bits[13].ToString() + mask8Bits[14].ToString() + mask8Bits[15];
            ModbusAddress = Convert.ToInt32(strValue, 2).ToString(CultureInfo.InvariantCulture);
            ModbusSerial = mask8Bits[10].ToString() == "0" ? "ASCII" : "RTU";
        }

    }
}
