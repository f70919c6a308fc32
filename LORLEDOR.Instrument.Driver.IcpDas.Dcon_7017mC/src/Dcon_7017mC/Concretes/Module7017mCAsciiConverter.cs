/*
 * Converts between the ASCII text of a 16-channel DCON analog module and typed setting values. It
 * picks a parse or format rule from each setting's declared data type and, within a type, from its
 * name. Per-channel data configurations are kept in a dictionary keyed by channel index.
 * LoadChanelDataChannel fills that dictionary, and decoding of buffer and multi-channel readings
 * reads it, so channels missing from it are left out of results. Both conversion directions turn
 * any exception into null.
 */
using System;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017;
using LORLEDOR.Core;
using System.Linq;
using LORLEDOR.Communication.IcpDas.Dcon;
using System.Collections.Generic;
using LORLEDOR.DataStructures;
using System.Globalization;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017mC.Concretes
{
    public class Module7017mCAsciiConverter : Module7017AsciiConverter
    {
        /// <summary>
        /// Per-channel configurations keyed by index 0 to 15, replaced wholesale by each
        /// LoadChanelDataChannel call.
        /// </summary>
        Dictionary<int, IModuleConfiguration> channelDataConfigurations = new Dictionary<int, IModuleConfiguration>();
        /// <summary>
        /// Also used as the radix in the Convert calls below, so those parses read hexadecimal
        /// text.
        /// </summary>
        const int NumOfChannels = 16;
        const int BufferRawDataChannelDataLength = 12;
        /// <summary>
        /// A buffer reply is 16 channel fields of 12 characters plus an 8-character epoch field: 16
        /// × 12 + 8 = 200.
        /// </summary>
        const int BufferRawDataLength = BufferRawDataChannelDataLength * NumOfChannels + BufferRawDataEpochDataLength;
        /// <summary>
        /// The epoch field follows the channel fields, at index 192.
        /// </summary>
        const int BufferRawDataEpochStartingIndex = BufferRawDataChannelsDataLength;
        const int BufferRawDataEpochDataLength = 8;
        const int BufferRawDataChannelsDataLength = BufferRawDataChannelDataLength * NumOfChannels;
        /// <summary>
        /// Evaluates to 0, so channel fields start at the beginning of the reply.
        /// </summary>
        const int BufferRawDataChannelsDataStartingIndex = 0*BufferRawDataLength;
        const string DefaultTypeCode = "1A";

        /// <summary>
        /// Loads with "1A" as the default type code and gives null when loading fails.
        /// </summary>
        protected override IModuleConfiguration ParseModuleConfiguration(string data)
        {
            Module7017Configuration moduleConfiguration = new Module7017Configuration();

            if (!moduleConfiguration.Load(utility, data, DefaultTypeCode))
            {
                return null;
            }

            return moduleConfiguration;

        }

        /// <summary>
        /// Clears the stored map, then builds one configuration per channel setting, but only when
        /// the module setting holds a ModuleConfiguration. The key must carry a three-digit index
        /// at character 8: "Channel 007 Data Configuration" yields 7. Two keys with the same index
        /// make Add throw. The module setting's string must be at least six characters long for
        /// Substring(2, 4). Each configuration is stored whatever Load returns.
        /// </summary>
        public void LoadChanelDataChannel(ISetting moduleSetting, IDictionary<string, ISetting> channelsDataConfigs)
        {
            channelDataConfigurations.Clear();

            foreach (var kvp in channelsDataConfigs)
            {
                     if (moduleSetting.Data is ModuleConfiguration)
                     {
                     Module7017Configuration configuration = new Module7017Configuration();
                    string netBiosName = kvp.Value.Data?.ToString() + moduleSetting.ToString().Substring(2, 4);
                    configuration.Load(utility, netBiosName, "");

                    int channelIndex = int.Parse(kvp.Key.Substring(8, 3));

                    channelDataConfigurations.Add(channelIndex, configuration);
                }
            }
        }

       /// <summary>
       /// A negative index gives null. An unknown index yields a default pair whose Value is null,
       /// so the result is also null.
       /// </summary>
       public  IDataConfiguration GetChannelDataConfiguration( int channelIndex)
        {
            if (channelIndex < 0  )
            {
                return null;

            }
            var result = channelDataConfigurations.FirstOrDefault(st => st.Key.Equals(channelIndex)).Value as ModuleConfiguration;
            if (result != null)
            {
                return result.Configuration;
            }
            return null;
        }
        
        /// <summary>
        /// Builds a new dictionary on each call, mapping each stored index to its Configuration.
        /// </summary>
        public Dictionary<int, IDataConfiguration> GetChannelsDataConfiguration()
        {
            Dictionary<int, IDataConfiguration> dataConfigurations = new Dictionary<int, IDataConfiguration>();
            foreach (var kvp in channelDataConfigurations)
            {
                dataConfigurations.Add(kvp.Key, kvp.Value.Configuration);
            }

            return dataConfigurations;
        }
 
        /// <summary>
        /// Gives null for a setting that is not an IDconSetting, for an unlisted type, and for any
        /// exception thrown while parsing.
        /// </summary>
        public override object ConvertAscii(IDataConfiguration configuration, ISetting setting, string data)
        {
            var dSetting = setting as IDconSetting;
            if (dSetting == null)
            {
                return null;

            }

            try
            {
                object value = null;
                if (dSetting.DataType.Equals(typeof(IBitmap)) || dSetting.DataType.Equals(typeof(INibble)) || dSetting.DataType.Equals(typeof(int)))
                {
                    int parsedValue = 0;
                    // Communication Protocol is binary text. The other names here are hexadecimal,
                    // so "1F" gives 31.
                    if (dSetting.Name.Equals("Communication Protocol"))
                    {
                        parsedValue = Convert.ToSByte(data, 2);
                    }
                    else
                    {
                        parsedValue = Convert.ToInt16(data, NumOfChannels);
                    }
                    value = parsedValue;
                }
                else if (dSetting.DataType.Equals(typeof(uint)))
                {
                    // These three are decimal and boxed as ushort, the type the driver unboxes
                    // them as. Buffer Status and index names are boxed as uint.
                    if(dSetting.Name.Equals("Sample Time") || dSetting.Name.Equals("Buffer Command") || dSetting.Name.Equals("Buffer Overwriting Mode"))
                    {
                        value = Convert.ToUInt16(data);
                    }
                    else if(dSetting.Name.Equals("Buffer Status"))
                    {
                        value = Convert.ToUInt32(data, NumOfChannels);
                    }
                    else if (dSetting.Name.ToLowerInvariant().Contains("index"))
                    {
                        value = Convert.ToUInt32(data, NumOfChannels);
                    }
                    else
                    {
                        value = Convert.ToUInt16(data, NumOfChannels);
                    }
                }
                else if (dSetting.DataType.Equals(typeof(double)))
                {
                    value = utility.ParseAnalogData(configuration, data);
                }
                else if (dSetting.DataType.Equals(typeof(bool)))
                {
                    // Only the exact text "1" maps to true, so "01" maps to false.
                    value = data.Equals("1") ? true : false;
                }
                else if (dSetting.DataType.Equals(typeof(string)))
                {
                    if (dSetting.Name.ToLowerInvariant().Contains("data configuration"))
                    {
                        // Only a five-character reply is accepted; it keeps the last two
                        // characters.
                        value = data.Length != 5 ? null : data.Substring(3, 2);
                    }
                    else
                    {
                        value = data;
                    }
                }
                else if (dSetting.DataType.Equals(typeof(DateTimeOffset)))
                {
                    const string dateFormat = @"yyyyMMddHHmmss";
                    // Expects exactly 14 digits, parsed with the current culture. The Unspecified
                    // DateTime is treated as local time by the conversion.
                    value = (DateTimeOffset)DateTime.ParseExact(data, dateFormat, null);
                }
                else if (dSetting.DataType.Equals(typeof(IList<KeyValuePair<int, double>>)))
                {
                    if (dSetting.Name.Equals("Buffer Data"))
                    {
                        if (data.Length != BufferRawDataLength)
                        {
                            return null;
                        }
                        // The trailing 8 characters are hexadecimal seconds since the Unix epoch.
                        // For example, "0000003C" is 60, which is one minute past it.
                        int secondsFromEpoch = Int32.Parse(data.Substring(BufferRawDataEpochStartingIndex, BufferRawDataEpochDataLength), NumberStyles.HexNumber);
                        var unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);
                        var timestamp = unixEpoch.AddSeconds(secondsFromEpoch);
                        data = data.Substring(BufferRawDataChannelsDataStartingIndex, BufferRawDataChannelsDataLength);
                        List<KeyValuePair<int, double>> channelDataList = new List<KeyValuePair<int, double>>();
                        // Channel i occupies characters i × 12 onward, so channel 2 starts at 24.
                        // Channels without a stored configuration are skipped. Only the first
                        // split piece is parsed, and a parse with no value throws, which nulls the
                        // whole reply.
                        for(int i=0; i<NumOfChannels; i++)
                        {
                            string channelData = data.Substring(i * BufferRawDataChannelDataLength, BufferRawDataChannelDataLength);
                            var channelConfiguration = GetChannelDataConfiguration(i);
                            if(channelConfiguration != null)
                            {
                                var parsedData = utility.SplitAnalogData(channelConfiguration, channelData).ToArray();
                                var result = utility.ParseAnalogData(channelConfiguration, parsedData[0]);
                                channelDataList.Add(new KeyValuePair<int, double>(i, result.Value));
                            }
                        }
                        // The result is a dictionary rather than a bare list. GetSamples in the
                        // driver reads it back by the keys "TimeStamp" and "ChannelList".
                        value = new Dictionary<string, object>
                        {
                            { "TimeStamp", timestamp },
                            { "ChannelList", channelDataList }
                        };


                    }
                    else
                    {
                        List<KeyValuePair<int, double>> channelDataList = new List<KeyValuePair<int, double>>();
                        // The nth split piece is treated as channel n and parsed with that
                        // channel's stored configuration. Pieces with no configuration or no
                        // parsed value are dropped.
                        var parsedData = utility.SplitAnalogData(configuration, data).ToArray();
                        for (int channelIndex = 0; channelIndex < parsedData.Count(); channelIndex++)
                        {
                            var moduleConfiguration = channelDataConfigurations.FirstOrDefault(st => st.Key.Equals(channelIndex)).Value as ModuleConfiguration;
                            if (moduleConfiguration != null)
                            {
                                double? result = utility.ParseAnalogData(moduleConfiguration.Configuration, parsedData[channelIndex]);
                                if (result.HasValue)
                                {
                                    channelDataList.Add(new KeyValuePair<int, double>(channelIndex, result.Value));
                                }
                            }
                        }
                        value = channelDataList;
                    }
                }
                else if (dSetting.DataType.Equals(typeof(IModuleConfiguration)))
                {
                    value = this.ParseModuleConfiguration(data);
                }
                else if(dSetting.DataType.Equals(typeof(IWatchdogConfiguration)))
                {
                    value = this.ParseWatchdogConfiguration(data);
                }
                return value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Any exception, such as an unboxing cast on a value of another type, gives null.
        /// </summary>
        public override string ConvertToAscii(IDataConfiguration configuration, ISetting setting, object value)
        {
            var dSetting = setting as IDconSetting;
            if (dSetting == null)
            {
                return null;

            }

            try
            {
                string data = null;
                if (dSetting.DataType == typeof(uint) && dSetting.Name.ToLowerInvariant().Contains("index"))
                {
                    // Eight uppercase hex digits: 255 becomes "000000FF".
                    data = ((uint)value).ToString("X8");
                }
                else if (dSetting.DataType == typeof(DateTimeOffset))
                {
                    data = ((DateTimeOffset)value).ToString("yyyyMMddHHmmss");
                }
                else if(dSetting.DataType == typeof(uint))
                {
                    if(dSetting.Name.Equals("Buffer Command") || dSetting.Name.Equals("Buffer Overwriting Mode"))
                    {
                        data = Convert.ToUInt16(value).ToString();
                    }
                    else if(dSetting.Name.Equals("Sample Time"))
                    {
                        // Three or more decimal digits: a 90-second TimeSpan gives "090", and 5
                        // gives "005".
                        data = value is TimeSpan ? ((TimeSpan)value).TotalSeconds.ToString("000") : Convert.ToUInt16(value).ToString("000");
                    }
                }
                else
                {
                    return base.ConvertToAscii(configuration, setting, value);
                }
                return data;
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
