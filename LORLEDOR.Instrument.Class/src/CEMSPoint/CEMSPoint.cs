/*
 * Adapts a Modbus point class to instruments that report product "APC" and model "REMOTE CEMS",
 * and adds a flow-rate setting plus per-channel Label and Units settings. GetCacheSettingList
 * takes the base cache entries and appends two entries per channel in structure.Channels. Each
 * entry's delegate writes its channel property when given a value and always returns the current
 * one. CacheSettingList is rebuilt after Load, Initialize and LoadChannelSettings, because its
 * delegates are tied to the channels present when it is built. Cached channel settings are then
 * replayed through ChangeChannelSetting. ChangeSetting tries, in order: the flow rate, the base
 * settings, and the channel settings.
 */
using LORLEDOR.Cache;
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LORLEDOR.Instrument.Class.CEMSPoint
{
    public class CEMSPoint : ModbusPoint
    {
        /// <summary>
        /// Product names are compared with the keys and model names with the values, after trimming
        /// and upper-casing, so the stored strings must already be upper case.
        /// </summary>
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>() { 
            new KeyValuePair<string, string>("APC", "REMOTE CEMS")
        };

        /// <summary>
        /// Each entry maps a setting name to a value type and an accessor delegate; passing null to
        /// the delegate reads without writing.
        /// </summary>
        protected IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> CacheSettingList;

        protected override CompatibilityMatch CompatibilityLevel
        {
            get
            {
                return CompatibilityMatch.ModelOnly;
            }//End get
        }//End property CompatibilityLevel

        public override IList<KeyValuePair<string, string>> SupportedProductModels
        {
            get
            {
                return supportedProductModels;
            }//End get
        }//End property SupportedProductModels

        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            var match = CompatibilityMatch.None;
            try
            {
                var productSetting = driver.Read("Product Name");
                var modelSetting = driver.Read("Model Name");
                if (productSetting == null || modelSetting == null)
                {
                    return match;
                }//End if

                var productName = productSetting.Data as string;
                var modelName = modelSetting.Data as string;
                if (productName == null || modelName == null)
                {
                    return match;
                }//End if

                // Product and model are matched independently, each against any pair in the list,
                // and by exact equality rather than containment.
                var productMatch = SupportedProductModels.Any(pm => productName.Trim().ToUpper().Equals(pm.Key));
                var ModelMatch = SupportedProductModels.Any(pm => modelName.Trim().ToUpper().Equals(pm.Value));
                if (productMatch && ModelMatch)
                {
                    match = CompatibilityMatch.ModelOnly;
                }//End if
            }
            catch (Exception)
            {
                // no-op
            }//End try

            return match;
        }//End method GetDeviceCompatibility

        public override bool Initialize()
        {
            // The base result is returned unchanged; the channel list is rebuilt and the cached
            // values are applied whatever that result was.
            var config = base.Initialize();
            CacheSettingList = GetCacheSettingList();
            LoadCachedChannelSettings();
            return config;
        }//End method Initialize

        public override void Load(Guid instrumentId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            base.Load(instrumentId, driver, settingFactory, dataFactory, logger, configProvider);
            CacheSettingList = GetCacheSettingList();            
        }//End method Load

        public override void Load(Guid instrumentId, Guid connectioId, IDriver driver, ISettingCacheFactory settingFactory, IDataCacheFactory dataFactory, ILogger logger, IConfigurationProvider configProvider)
        {
            base.Load(instrumentId, driver, settingFactory, dataFactory, logger, configProvider);
            CacheSettingList = GetCacheSettingList();
        }//End method Load

        protected virtual bool ChangeChannelSetting( KeyValuePair<string, string> setting )
        {
            bool success = false;

            // The pattern is not anchored, so for a key such as "Particle Channel 003 Units" group
            // 1 is "Particle", group 2 is "003" and group 3 is "Units". The whole match is then
            // used as the lookup text.
            var channelRegex = new Regex(@"(Particle|Analog) Channel ([0-9]*) ([a-zA-Z]+)", RegexOptions.IgnoreCase);
            var channelMatch = channelRegex.Match(setting.Key);
            if (!channelMatch.Success)
            {
                return success;
            }//End if

            switch (channelMatch.Groups[3].Value.ToUpper())
            {
                case "UNITS":
                case "LABEL":
                    break;
                default:
                    return success;
            }//End switch

            int cn = 0;
            // The number group may match no digits, and an empty group fails to parse, so the
            // setting is rejected.
            if (!int.TryParse(channelMatch.Groups[2].Value, out cn))
            {
                return success;
            }//End if

            // The lookup compares text, not numbers, so "Analog Channel 3 Label" does not find the
            // entry built as "Analog Channel 003 Label". A missing entry comes back as a default
            // pair with a null Key.
            var cacheSetting = CacheSettingList.FirstOrDefault(cs => cs.Key.Equals(channelMatch.Groups[0].Value, StringComparison.InvariantCultureIgnoreCase));
            if (string.IsNullOrEmpty(cacheSetting.Key))
            {
                return success;
            }//End if

            // The accessor stores the value and returns it, so an empty value is written to the
            // channel but still reported as failure.
            success = !string.IsNullOrEmpty(cacheSetting.Value.Value.Invoke(setting.Value) as string);

            return success;
        }//End method ChangeChannelSetting

        protected override bool ChangeSetting(KeyValuePair<string, string> setting)
        {
            bool success = false;

            // In portable mode, every key except the exact, case-sensitive "Portable Mode" is
            // refused before any other handling.
            if (portableMode && !setting.Key.Equals("Portable Mode"))
            {
                return success;
            }//End if

            if (setting.Key.Equals("Flow Rate", StringComparison.InvariantCultureIgnoreCase))
            {
                var parts = setting.Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double value;
                // Example: "2.83 LPM" splits into "2.83" and "LPM"; the number parses and the unit
                // is under 5 characters, so the whole string is stored. "2.83" alone, or a unit of
                // 5 or more characters, is refused.
                if (parts.Length > 1 && double.TryParse(parts[0], out value) && parts[1].Length < 5)
                {
                    success = true;
                    settings.FlowRate = setting.Value;
                }//End if

                return success;
            }//End if

            // Channel settings are tried only when the base class does not accept the key.
            success = base.ChangeSetting(setting);
            if (success)
            {
                return success;
            }//End if

            return ChangeChannelSetting(setting);
        }//End method ChangeSetting

        protected override IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetCacheSettingList()
        {
            var cacheSettings = base.GetCacheSettingList();
            cacheSettings = GetDynamicCacheSettingList(cacheSettings);
            return cacheSettings;
        }//End method GetCacheSettingList

        protected virtual IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> GetDynamicCacheSettingList(IList<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>> settingList = null)
        {
            if (settingList == null)
            {
                settingList = new List<KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>>();
            }

            foreach (var channel in structure.Channels)
            {
                // Ids are padded to three digits, so a "Particle" channel with Id 3 produces the
                // names "Particle Channel 003 Label" and "Particle Channel 003 Units".
                var channelLabel = string.Format("{0} Channel {1}", channel.ChannelType, channel.Id.ToString("000"));
                var format = "{0} {1}";
                var channelType = channel.ChannelType;
                var channelNumber = channel.Id;

                settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>(
                    string.Format(format, channelLabel, "Label"),
                    new KeyValuePair<Type, Func<object, object>>(typeof(string), (s) => {
                        // The channel is looked up again on every call by its captured type and
                        // number, so the delegate returns null once no matching channel is left in
                        // structure.Channels.
                        var channelSetting = structure.Channels.FirstOrDefault(c => c.ChannelType.Equals(channelType, StringComparison.InvariantCultureIgnoreCase) && c.Id.Equals(channelNumber));
                        if (channelSetting == null)
                        {
                            return null;
                        }//End if

                        if (s != null)
                        {
                            channelSetting.Label = s as string;
                        }//End if

                        return channelSetting.Label;
                    })
                ));
                settingList.Add(new KeyValuePair<string, KeyValuePair<Type, Func<object, object>>>(
                    string.Format(format, channelLabel, "Units"),
                    new KeyValuePair<Type, Func<object, object>>(typeof(string), (s) =>
                    {
                        var channelSetting = structure.Channels.FirstOrDefault(c => c.ChannelType.Equals(channelType, StringComparison.InvariantCultureIgnoreCase) && c.Id.Equals(channelNumber));
                        if (channelSetting == null)
                        {
                            return null;
                        }//End if

                        if (s != null)
                        {
                            channelSetting.Units = s as string;
                        }//End if

                        return channelSetting.Units;
                    })
                ));
            }//End for

            return settingList;
        }//End method GetDynamicCacheSettingList

        protected override void LoadChannelSettings()
        {
            base.LoadChannelSettings();
            // The list is rebuilt after the base reload so that each channel's entries exist, and
            // only then are cached values replayed onto those channels.
            CacheSettingList = GetCacheSettingList();
            LoadCachedChannelSettings();
        }//End method LoadChannelSettings


        protected virtual void LoadCachedChannelSettings()
        {
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                var cachedInstrument = cache.SelectInstruments(Id).FirstOrDefault();
                if (cachedInstrument != null)
                {
                    CachedInstrument = cachedInstrument;
                    // The settings are copied to an array and filtered case-insensitively by
                    // "CHANNEL" in the name. Only names that ChangeChannelSetting recognises as
                    // Label or Units take effect.
                    var channelSettings = cachedInstrument.InstrumentSetting.Settings.ToArray().Where(s => s.Name.Value.ToUpper().Contains("CHANNEL"));
                    foreach (var setting in channelSettings)
                    {
                        ChangeChannelSetting(new KeyValuePair<string, string>(setting.Name.Value, setting.Value.Value));
                    }//End for
                }//End if
            }//End using
        }//End method LoadCachedChannelSettings

        protected override void LoadSettings()
        {
            base.LoadSettings();
            using (ISettingCache cache = settingFactory.CreateSettingCache())
            {
                var cachedInstrument = cache.SelectInstruments(Id).FirstOrDefault();
                if (cachedInstrument != null)
                {
                    CachedInstrument = cachedInstrument;
                    // The cached "Flow" name is matched exactly, and its value overrides the base
                    // flow rate without the number-and-unit check used by ChangeSetting.
                    var flowSetting = cachedInstrument.InstrumentSetting.Settings.ToArray().FirstOrDefault(s => s.Name.Value == "Flow");
                    if (flowSetting != null && !string.IsNullOrEmpty(flowSetting.Value.Value))
                    {
                        settings.FlowRate = flowSetting.Value.Value;
                    }//End if
                }//End if
            }//End using
        }//End method LoadSettings
    }//End class CEMSPoint
}//End namespace
