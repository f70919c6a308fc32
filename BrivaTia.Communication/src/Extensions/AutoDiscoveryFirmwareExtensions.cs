using System;
using System.Text.RegularExpressions;
using BrivaTia.Communication.Concretes;

namespace BrivaTia.Communication.Extensions
{
    public static class AutoDiscoveryFirmwareExtensions
    {
        /// <summary>
        /// The version of the main firmware string (MA), e.g. "2.6.1" or "v2.0.3-rc1" gives 2.6.1
        /// and 2.0.3. Null when there is no main firmware or it holds no version.
        /// </summary>
        public static Version GetVersion(this AutoDiscoveryFirmware firmware)
        {
            var match = Regex.Match(firmware?.Main ?? string.Empty, @"\d+(\.\d+){1,3}");
            return match.Success ? new Version(match.Value) : null;
        }
    }
}
