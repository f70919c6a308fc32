/*
 * Decodes one status word, given as decimal text, into seven health flags. The constructor
 * converts the text to a 32-digit binary string, most significant bit first, and passes single
 * digits at fixed positions to ClassHelper.NumericStringToGoodBad; the results are stored as
 * strings.
 */
using System;
using System.Globalization;
using QuaveTix.Helpers;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class DeviceHealthStatus
    {
        #region Properties

        public string PhotoDiode { get; set; }
        public string Flow { get; set; }
        public string LaserCurrent { get; set; }
        public string LaserPower { get; set; }
        public string Background { get; set; }
        public string PowerSupply { get; set; }
        public string PAPowerSupply { get; set; }

        #endregion

        #region Constructor

        public DeviceHealthStatus(string value)
        {
            LoadSettings(value);
        }

        private void LoadSettings(string value)
        {
            // Character index i holds bit 31 - i, so index 8 is bit 23 and index 15 is bit 16; for
            // example "65536" sets only index 15, feeding LaserPower a "1". Text that is not a
            // non-negative number within UInt32 throws from Convert.ToUInt32.
            var mask32Bits = Convert.ToString(Convert.ToUInt32(value), 2).PadLeft(32, '0').ToCharArray();
            if (mask32Bits.Length >= 32)
            {
                PhotoDiode = ClassHelper.NumericStringToGoodBad(mask32Bits[8].ToString(CultureInfo.InvariantCulture));
                Flow = ClassHelper.NumericStringToGoodBad(mask32Bits[19].ToString(CultureInfo.InvariantCulture));
                LaserCurrent = ClassHelper.NumericStringToGoodBad(mask32Bits[14].ToString(CultureInfo.InvariantCulture));
                LaserPower = ClassHelper.NumericStringToGoodBad(mask32Bits[15].ToString(CultureInfo.InvariantCulture));
                Background = ClassHelper.NumericStringToGoodBad(mask32Bits[9].ToString(CultureInfo.InvariantCulture));
                PowerSupply = ClassHelper.NumericStringToGoodBad(mask32Bits[13].ToString(CultureInfo.InvariantCulture));
                PAPowerSupply = ClassHelper.NumericStringToGoodBad(mask32Bits[10].ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
