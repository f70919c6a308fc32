using System;

namespace BrivaTia.Helper.Conversion
{
    /// <summary>
    /// Converts between raw counts and counts per sampled volume, with the volume taken from sample
    /// time and flow rate.
    /// </summary>
    public static class Normalization
    {
        /// <summary>
        /// Converts a normalized value to a raw value using sample time, flow rate and units.
        /// </summary>
        /// <param name="normalizedValue">The normalized value. E.g., mg/m³.</param>
        /// <param name="normalizedUnit">The unit for the normalized value. E.g., mg/m³.</param>
        /// <param name="sampleTime">The sample time. E.g., 120.</param>
        /// <param name="flowRate">The flow rate. E.g., 2.0.</param>
        /// <param name="flowRateUnit">The unit for the flow rate. E.g., LPM.</param>
        /// <returns>Raw value. E.g., 480.</returns>
        public static int CalculateRoundedRawValue(double normalizedValue, string normalizedUnit, int sampleTime, double flowRate, string flowRateUnit)
        {
            // Midpoint values round away from zero, so 2.5 gives 3 rather than the banker's 2.
            return (int)Math.Round(CalculateRawValue(normalizedValue, normalizedUnit, sampleTime, flowRate, flowRateUnit), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Converts a normalized value to a raw value using sample time, flow rate and units.
        /// </summary>
        /// <param name="normalizedValue">The normalized value. E.g., mg/m³.</param>
        /// <param name="normalizedUnit">The unit for the normalized value. E.g., mg/m³.</param>
        /// <param name="sampleTime">The sample time. E.g., 120.</param>
        /// <param name="flowRate">The flow rate. E.g., 2.0.</param>
        /// <param name="flowRateUnit">The unit for the flow rate. E.g., LPM.</param>
        /// <returns>Raw value. E.g., 480.</returns>
        public static double CalculateRawValue(double normalizedValue, string normalizedUnit, int sampleTime, double flowRate, string flowRateUnit)
        {
            // Example: 2 mg/m³ over 120 s at 2 LPM gives 120 * 0.002 * 2 m³ / 60, that is 0.004
            // m³, and 2 * 0.004 = 0.008. An unknown unit gives NaN.
            return normalizedValue * Units.CalculateSampleVolumeFromSampleTime(sampleTime, flowRate, normalizedUnit, flowRateUnit);
        }

        /// <summary>
        /// Converts a raw value to a normalized value using sample time, flow rate and units.
        /// </summary>
        /// <param name="rawValue">The raw value. E.g., 120.</param>
        /// <param name="normalizedUnit">The volume unit for the normalized value. E.g., m³.</param>
        /// <param name="sampleTime">The sample time. E.g., 120.</param>
        /// <param name="flowRate">The flow rate. E.g., 2.0.</param>
        /// <param name="flowRateUnit">The unit for the flow rate. E.g., LPM.</param>
        /// <returns>Normalized value, rounded to 2 decimals.</returns>
        public static double CalculateNormalizedValue(double rawValue, string normalizedUnit, int sampleTime, double flowRate, string flowRateUnit)
        {
            // Example: 120 counts over 120 s at 2 LPM in L gives a volume of 4 L and 120 / 4 = 30.
            // Zero volume yields Infinity or NaN, not an exception.
            return Math.Round(rawValue / Units.CalculateSampleVolumeFromSampleTime(sampleTime, flowRate, normalizedUnit, flowRateUnit), 2);
        }
    }
}
