using System.Collections.Generic;

namespace QuaveTix.ViewModels
{  

    /// <summary>
    /// Describes an interace, which is needed for channel settings
    /// </summary>
    public interface ICertChannelSettings : ICustomChannelSettings
    {
        /// <summary>
        /// Alarm limits per channel for certification; an entry is null when that channel has no
        /// limit set.
        /// </summary>
        IList<double?> CertAlarmLimits { get; }
    }
}
