/*
 * Adapts the 7045 driver to the 7067 module by supplying its own initialization setting names and
 * compatible module ID, and by installing a 7067 ASCII converter. Converted raw values are stored
 * into settings by type: bitmaps and nibbles receive an integer, and any other value replaces the
 * setting's data directly.
 */
using System;
using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7067
{
    public class Dcon7067Driver : Dcon7045Driver
    {
        private String[] initSettings = { "Module Configuration", "Firmware Version",
                "Module Name", "All Channel Data", "Communication Protocol",
                "Watchdog Status", "Watchdog Configuration"};

        protected override string[] initializationSettings
        {
            get
            {
                return initSettings;
            }
        }


        private String[] compatibleModules = { "7067" };

        protected override string[] CompatibleModules
        {
            get
            {
                return compatibleModules;
            }
        }

        public Dcon7067Driver()
        {
            // Parsing and formatting of settings goes through this converter, so 7067-specific
            // handling of "All Channel Data" takes effect from construction onward.
            DataConverter = new Module7067AsciiConverter();
        }

        /// <summary>
        /// Applies special formatting to those settings which have raw
        /// data that require special interpretation.
        /// </summary>
        protected override void SetRawData(ISetting setting,
                Object data)
        {
            if (setting.DataType == typeof(IBitmap))
            {
                var bitmap = (setting.Data as IBitmap);
                if (setting.Name.Equals("All Channel Data")
                        || setting.Name.Equals("Power On Value")
                        || setting.Name.Equals("Safe Value"))
                {
                    // These three bitmap settings switch to one-based indexing before their value
                    // is written. Other bitmaps keep whatever indexing they already have.
                    bitmap.SetOneIndex(true);
                }
                // The cast requires data to be a boxed Int32, which is what the 7067 converter
                // produces for "All Channel Data". Any other runtime type throws
                // InvalidCastException here.
                bitmap.Data = (int)data;
            }
            else if (setting.DataType == typeof(INibble))
            {
                (setting.Data as INibble).Data = (int)data;
            }
            else
            {
                if (data is IModuleConfiguration)
                {
                    // Reading a module configuration also refreshes the inherited checksumEnabled
                    // flag from its "Checksum Enabled" option, before the configuration itself is
                    // stored.
                    checksumEnabled = (data as IModuleConfiguration).DataSettings.OptionEnabled("Checksum Enabled");
                }
                setting.Data = data;
            }

        }
    }
}
