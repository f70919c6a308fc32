// ReSharper disable InconsistentNaming

namespace QuaveTix.ViewModels
{

    /// <summary>The sampling status of the instrument</summary>
    public enum SamplingStatus
    {
        /// <summary>
        /// Unknown covers the time before a status has been read or when reading it failed.
        /// </summary>
        Sampling,

        Idle,

        Unknown
    }
}
