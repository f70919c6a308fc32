using System;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// The host watchdog as read by "~AA2" (reply "!AAEVV": E enabled, VV timeout in 0.1 s).
    /// </summary>
    public interface IWatchdogConfiguration
    {
        bool? Enabled { get; set; }

        TimeSpan Timeout { get; set; }
    }
}
