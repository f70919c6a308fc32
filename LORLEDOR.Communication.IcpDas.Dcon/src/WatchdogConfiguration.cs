using System;
using System.Globalization;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    public class WatchdogConfiguration : IWatchdogConfiguration
    {
        public bool? Enabled { get; set; }

        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Reads "EVV", or a whole "!AAEVV" reply.
        /// </summary>
        public bool Load(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            data = data.Trim();

            if (data.StartsWith("!") && data.Length == 6)
            {
                data = data.Substring(3);
            }

            int timeout;

            if (data.Length != 3 || (data[0] != '0' && data[0] != '1') || !int.TryParse(data.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out timeout))
            {
                return false;
            }

            this.Enabled = data[0] == '1';
            this.Timeout = TimeSpan.FromMilliseconds(timeout * 100);
            return true;
        }

        /// <summary>
        /// "EVV", the form "~AA3EVV" writes; the timeout is sent in tenths of a second, at most 25.5 s.
        /// </summary>
        public override string ToString()
        {
            int tenths = (int)Math.Round(this.Timeout.TotalMilliseconds / 100);
            tenths = Math.Max(0, Math.Min(255, tenths));
            return string.Format("{0}{1}", this.Enabled == true ? "1" : "0", tenths.ToString("X2"));
        }
    }
}
