using LORLEDOR.Instrument.Driver.IcpDas.Dcon_7045;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7052
{
    /// <summary>
    /// Driver for the ICP DAS 7052 digital input module (8 lines read with "$AA6").
    /// </summary>
    public class Dcon7052Driver : Dcon7045Driver
    {
        private string[] initSettings = new string[]
        {
            "Module Configuration",
            "Firmware Version",
            "Module Name",
            "All Channel Data",
            "Communication Protocol",
            "Watchdog Status",
            "Watchdog Configuration",
        };

        private string[] compatibleModules = new string[]
        {
            "7052",
        };

        protected override string[] initializationSettings
        {
            get
            {
                return this.initSettings;
            }
        }

        protected override string[] CompatibleModules
        {
            get
            {
                return this.compatibleModules;
            }
        }

        protected override string ChannelType
        {
            get
            {
                return "Digital_In";
            }
        }
    }
}
