// ReSharper disable InconsistentNaming

namespace QuaveTix.Settings
{
    /// <summary>
    /// the temperature unit
    /// </summary>
    public enum TemperatureUnit
    {
        /// <summary>
        /// Unit used when showing temperature readings; stored values are not shown to change with
        /// it.
        /// </summary>
        Celsius,
        Fahrenheit
    }
}
