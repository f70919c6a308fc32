/*
 * Decodes an option word, given as decimal text, into three flags by reading single binary digits
 * of its 16-bit form through ClassHelper.NumericStringToBool. The setters store directly and raise
 * no change notification.
 */
using System;
using QuaveTix.Helpers;
using Castle.Core.Internal;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class DeviceOptionSettings
    {
        #region Fields
        private bool fastUpdate;
        private bool softwareControlRgb;
        private bool smartBracket;
        #endregion

        #region Properties

        public bool FastUpdate
        {
            get { return fastUpdate; }
            set { fastUpdate = value; }
        }
        public bool SoftwareControlRgb
        {
            get { return softwareControlRgb; }
            set { softwareControlRgb = value; }
        }
        public bool SmartBracket
        {
            get { return smartBracket; }
            set { smartBracket = value; }
        }

        #endregion

        #region Constructor
        /// <inheritdoc />
        public DeviceOptionSettings(string value)
        {
            LoadSettings(value);
        }

        public void LoadSettings(string value)
        {
            // Null or empty text returns before any field is written, so a reload keeps the
            // previous flags and a new instance keeps false.
            if (value.IsNullOrEmpty()) return;

            // Index 15 is bit 0, index 10 is bit 5 and index 9 is bit 6; "33" (binary 100001)
            // passes "1" to FastUpdate and SoftwareControlRgb and "0" to SmartBracket.
            var mask16Bits = Convert.ToString(Convert.ToInt16(value), 2).PadLeft(16, '0').ToCharArray();
           
                fastUpdate = ClassHelper.NumericStringToBool(mask16Bits[15].ToString());
                softwareControlRgb = ClassHelper.NumericStringToBool(mask16Bits[10].ToString());
                smartBracket = ClassHelper.NumericStringToBool(mask16Bits[9].ToString());
        }
        #endregion
    }
}
