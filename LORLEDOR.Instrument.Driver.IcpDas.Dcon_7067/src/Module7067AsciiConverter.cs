/*
 * Translates between DCON ASCII text and setting values for the 7067, handling only the "All
 * Channel Data" bitmap itself and passing every other setting to the 7045 converter. Both
 * directions return null when the setting is not an IDconSetting. They also return null when any
 * exception is thrown, including one raised inside the base converter.
 */
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045;
using System;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7067
{
    public class Module7067AsciiConverter : Module7045AsciiConverter
    {
        public override Object ConvertAscii(IDataConfiguration configuration,
                ISetting setting, String data)
        {
            var dconSetting = setting as IDconSetting;
            if (dconSetting == null)
            {
                return null;
            }
            try
            {
                Object converted = null;
                if (dconSetting.DataType.Equals(typeof(IBitmap)))
                {
                    Int32 intValue = 0;
                    if (dconSetting.Name.Equals("All Channel Data"))
                    {
                        // Only the first two characters are read, as hexadecimal. For example,
                        // "3F" gives 63, with one bit per channel. Data shorter than two
                        // characters makes Substring throw, and the catch then returns null.
                        intValue = Convert.ToInt16(data.Substring(0, 2), 16);
                    }
                    else
                    {
                        return base.ConvertAscii(configuration, setting, data);
                    }
                    converted = intValue;
                }
                else
                {
                    converted = base.ConvertAscii(configuration, setting, data);
                }
                return converted;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override String ConvertToAscii(IDataConfiguration configuration,
                ISetting setting, Object value)
        {
            var dconSetting = setting as IDconSetting;
            if (dconSetting == null)
            {
                return null;
            }
            try
            {
                String ascii = null;
                if (dconSetting.DataType.Equals(typeof(IBitmap)))
                {
                    // When value is not an IBitmap, bitmap is null and the next line throws, so
                    // the method returns null.
                    var bitmap = value as IBitmap;
                    Int32 intValue = bitmap.Data;
                    if (dconSetting.Name.Equals("All Channel Data"))
                    {
                        // X2 pads to at least two hex digits, so 5 becomes "05" and 63 becomes
                        // "3F". Values above 0xFF yield more than two digits.
                        ascii = ((Int16)intValue).ToString("X2");
                    }
                    else
                    {
                        ascii = base.ConvertToAscii(configuration, setting, value);
                    }
                }
                else
                {
                    ascii = base.ConvertToAscii(configuration, setting, value);
                }
                return ascii;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
