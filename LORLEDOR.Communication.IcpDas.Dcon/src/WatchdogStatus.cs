using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    public class WatchdogStatus : IWatchdogStatus
    {
        /// <summary>
        /// The status bit a module sets when its host watchdog has timed out.
        /// </summary>
        public const string TimeoutOption = "Host Watchdog Timeout";

        /// <summary>
        /// Takes the state from a "Watchdog Status" setting; unknown when it holds no value.
        /// </summary>
        public WatchdogStatus(ISetting setting)
        {
            IBitmap bitmap = setting == null ? null : setting.Data as IBitmap;

            if (bitmap != null && bitmap.Options != null && bitmap.Options.ContainsKey(TimeoutOption))
            {
                this.Timedout = bitmap.OptionEnabled(TimeoutOption);
            }
        }

        public bool? Timedout { get; set; }
    }
}
