/*
 * Adapts the generic DCON point to 7017 modules and pushes edited settings to the driver.
 * SaveSettings runs under writeLock and first saves the cached settings. It then compares each
 * channel's Enabled flag, the module configuration and the watchdog configuration against what the
 * driver holds. Only settings that differ are collected, and the list is sent in a single Write
 * through TalkToInstrument. Any exception makes it return false instead of propagating.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class.DconPoint;

namespace LORLEDOR.Instrument.Class.IcpDas_7017
{
    public class IcpDas7017Point : DconPoint.DconPoint
    {
        #region Member Variables

        private readonly IList<string> supportedModules = new List<string>
        {
            "7017"
        };

        #endregion

        #region Properties

        public override IList<string> SupportedModules => supportedModules;

        #endregion

        #region Public Functions

        public override bool SaveSettings()
        {
            lock (writeLock)
            {
                try
                {
                    // Without a driver nothing can be read or written, so the save reports failure
                    // before the cache is saved.
                    if (Driver == null)
                    {
                        return false;
                    }

                    SaveCacheSettings();

                    List<ISetting> driverSettings = new List<ISetting>();

                    ISetting ch = Driver.GetSetting("Module Configuration");
                    ISetting ce = Driver.GetSetting("Channels Enabled");
                    ISetting wd = Driver.GetSetting("Watchdog Configuration");
                    IBitmap e = ce.Data as IBitmap;

                    bool updateChannelsSetting = false;
                    const string lineNameFormat = "{0} Line {1}";
                    foreach (ChannelSettings c in structure.Channels)
                    {
                        string lineName;
                        DeviceSetting channelLineNumber = c.ExtendedChannelSettings.FirstOrDefault(es => es.Name == "Line Number");
                        if (null != channelLineNumber)
                        {
                            lineName = string.Format(lineNameFormat, c.ChannelType, ((int)channelLineNumber.Data).ToString("000"));
                            KeyValuePair<string,int> bitmapOption = e.Options.FirstOrDefault(o => o.Key.Equals(lineName));
                            // FirstOrDefault yields a pair with a null key when no option matches,
                            // so such channels are skipped.
                            if (!bitmapOption.Equals(default(KeyValuePair<string, int>)) && bitmapOption.Key != null)
                            {
                                // Only a real difference marks the bitmap for writing, so an
                                // unchanged enable map is not resent.
                                if (e.OptionEnabled(bitmapOption.Key) != c.Enabled)
                                {
                                    e.SetOption(bitmapOption.Key, c.Enabled);
                                    updateChannelsSetting = true;
                                }
                            }
                        }
                    }

                    if (updateChannelsSetting)
                    {
                        driverSettings.Add(ce);
                    }

                    // Configurations are compared by their string forms, and a match leaves the
                    // module setting out of the write.
                    if (ch.Data is IModuleConfiguration && !((IModuleConfiguration)ch.Data).ToString().Equals(moduleConfig.ToString()))
                    {
                        ch.Data = moduleConfig;
                        driverSettings.Add(ch);
                    }

                    // The watchdog setting may be absent, and then it is not written.
                    if (wd != null && wd.Data is IWatchdogConfiguration && !((IWatchdogConfiguration)wd.Data).ToString().Equals(watchdogConfig.ToString()))
                    {
                        wd.Data = watchdogConfig;
                        driverSettings.Add(wd);
                    }

                    TalkToInstrument(delegate { return Driver.Write(driverSettings); });

                    return true;
                }
                catch (System.Exception exc)
                {
                    string error = exc.Message;
                    return false;
                }
            }
        }

        #endregion
    }
}
