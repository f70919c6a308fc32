/*
 * Declares an internal driver class whose only member is a private array of seven setting names,
 * from module configuration to watchdog configuration.
 */
namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017C
{
    internal class Dcon7017mCDriver
    {
        private string[] initSettings = new string[]
        {
            "Module Configuration",
            "Firmware Version",
            "Module Name",
            "Channels Enabled",
            "Communication Protocol",
            "Watchdog Status",
            "Watchdog Configuration",
        };
    }
}
