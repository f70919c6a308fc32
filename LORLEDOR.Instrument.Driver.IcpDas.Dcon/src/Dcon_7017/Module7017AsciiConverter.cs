using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017
{
    /// <summary>
    /// Converts 7017 replies: readings ("+05.123", hex "0A1B") are parsed in the module's data
    /// format; a reply of all readings becomes (channel index, reading) pairs.
    /// </summary>
    public class Module7017AsciiConverter : DconAsciiConverter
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
                if (dSetting.DataType == typeof(double))
                {
                    return this.utility.ParseAnalogData(configuration, data);
                }
                else if (dSetting.DataType == typeof(IList<KeyValuePair<int, double>>))
                {
                    string[] readings = this.utility.SplitAnalogData(configuration, data).ToArray();
                    List<KeyValuePair<int, double>> values = new List<KeyValuePair<int, double>>();

                    for (int channel = 0; channel < readings.Length; channel++)
                    {
                        double? value = this.utility.ParseAnalogData(configuration, readings[channel]);

                        if (value.HasValue)
                        {
                            values.Add(new KeyValuePair<int, double>(channel, value.Value));
                        }
                    }

                    return values;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return base.ConvertAscii(configuration, setting, data);
        }

        protected override IModuleConfiguration ParseModuleConfiguration(string data)
        {
            Module7017Configuration configuration = new Module7017Configuration();
            return configuration.Load(this.utility, data, null) ? configuration : null;
        }
    }
}
