using System;
using System.Globalization;
using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// Turns the value text of a module reply into a setting's value and back, by the setting's
    /// data type. Module converters add what their module reads differently.
    /// </summary>
    public abstract class DconAsciiConverter
    {
        protected DataUtility utility = new DataUtility();

        public virtual object ConvertAscii(IDataConfiguration configuration, ISetting setting, string data)
        {
            IDconSetting dSetting = setting as IDconSetting;

            if (dSetting == null || data == null)
            {
                return null;
            }

            try
            {
                if (dSetting.DataType == typeof(IBitmap) || dSetting.DataType == typeof(INibble) || dSetting.DataType == typeof(int))
                {
                    // The protocol setting answers in binary digits, every other one in hex.
                    return dSetting.Name.Equals("Communication Protocol") ? Convert.ToInt32(data, 2) : Convert.ToInt32(data, 16);
                }
                else if (dSetting.DataType == typeof(uint))
                {
                    return Convert.ToUInt32(data, 16);
                }
                else if (dSetting.DataType == typeof(bool))
                {
                    return data.Equals("1");
                }
                else if (dSetting.DataType == typeof(string))
                {
                    return data;
                }
                else if (dSetting.DataType == typeof(DateTimeOffset))
                {
                    return (DateTimeOffset)DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }
                else if (dSetting.DataType == typeof(IModuleConfiguration))
                {
                    return this.ParseModuleConfiguration(data);
                }
                else if (dSetting.DataType == typeof(IWatchdogConfiguration))
                {
                    return this.ParseWatchdogConfiguration(data);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        public virtual string ConvertToAscii(IDataConfiguration configuration, ISetting setting, object value)
        {
            IDconSetting dSetting = setting as IDconSetting;

            if (dSetting == null || value == null)
            {
                return null;
            }

            try
            {
                if (dSetting.DataType == typeof(IBitmap))
                {
                    IBitmap bitmap = (IBitmap)value;
                    // Up to 8 lines fit two hex digits, 16 lines need four.
                    return bitmap.Data.ToString(bitmap.Options != null && bitmap.Options.Count > 8 ? "X4" : "X2");
                }
                else if (dSetting.DataType == typeof(INibble))
                {
                    return ((INibble)value).Data.ToString("X2");
                }
                else if (dSetting.DataType == typeof(int) || dSetting.DataType == typeof(uint))
                {
                    return Convert.ToUInt32(value).ToString("X2");
                }
                else if (dSetting.DataType == typeof(bool))
                {
                    return (bool)value ? "1" : "0";
                }
                else if (dSetting.DataType == typeof(DateTimeOffset))
                {
                    return ((DateTimeOffset)value).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }
                else if (dSetting.DataType == typeof(string) || dSetting.DataType == typeof(IModuleConfiguration) || dSetting.DataType == typeof(IWatchdogConfiguration))
                {
                    return value.ToString();
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        protected virtual IModuleConfiguration ParseModuleConfiguration(string data)
        {
            ModuleConfiguration configuration = new ModuleConfiguration();
            return configuration.Load(this.utility, data, null) ? configuration : null;
        }

        protected virtual IWatchdogConfiguration ParseWatchdogConfiguration(string data)
        {
            WatchdogConfiguration configuration = new WatchdogConfiguration();
            return configuration.Load(data) ? configuration : null;
        }
    }
}
