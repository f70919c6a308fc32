using System;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045
{
    /// <summary>
    /// Converts 7045 replies: the 16 output lines ("All Channel Data", "Power On Value",
    /// "Safe Value") are the first four hex digits.
    /// </summary>
    public class Module7045AsciiConverter : DconAsciiConverter
    {
        public override object ConvertAscii(IDataConfiguration configuration, ISetting setting, string data)
        {
            IDconSetting dSetting = setting as IDconSetting;

            if (dSetting == null || data == null)
            {
                return null;
            }

            try
            {
                if (dSetting.DataType == typeof(IBitmap) && IsOutputSetting(dSetting.Name))
                {
                    return Convert.ToInt32(data.Length > 4 ? data.Substring(0, 4) : data, 16);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return base.ConvertAscii(configuration, setting, data);
        }

        public override string ConvertToAscii(IDataConfiguration configuration, ISetting setting, object value)
        {
            IDconSetting dSetting = setting as IDconSetting;

            if (dSetting != null && dSetting.DataType == typeof(IBitmap) && IsOutputSetting(dSetting.Name) && value is IBitmap)
            {
                return ((IBitmap)value).Data.ToString("X4");
            }

            return base.ConvertToAscii(configuration, setting, value);
        }

        private static bool IsOutputSetting(string name)
        {
            return name.Equals("All Channel Data") || name.Equals("Power On Value") || name.Equals("Safe Value");
        }
    }
}
