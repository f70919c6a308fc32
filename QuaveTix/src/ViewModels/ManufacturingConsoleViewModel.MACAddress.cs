// ReSharper disable InconsistentNaming

namespace QuaveTix.ViewModels
{
    /// <summary>
    /// The instrument version
    /// </summary>
    public enum InstrumentVersion
    {
        /// <summary>
        /// How the instrument connects or is handled; selects which settings apply to it.
        /// </summary>
        Ethernet,
        Serial,
        SoftwareSettings,

        AutoSelect
    }
}
