/*
 * Converts between a sampling duration in seconds and the air volume drawn at a given flow rate,
 * for liters, cubic feet and cubic meters with LPM or CFM flow. Both methods pick a formula by
 * matching the two unit strings against the constants exactly, case included. Each method is the
 * inverse of the other for the same unit pair.
 */
using System;

namespace BrivaTia.Helper.Conversion
{
    public static class Units
    {
        /// <summary>
        /// Milliliters and the two area units are declared here but match no case in either method
        /// below, so they give NaN or 0 there.
        /// </summary>
        public const string Liters = "L";
        public const string Milliliters = "mL";
        public const string FeetCubed = "ft³";
        public const string MetersCubed = "m³";
        public const string FeetSquared = "ft²";
        public const string MetersSquared = "m²";
        public const string LitersPerMinute = "LPM";
        public const string CubicFeetMinute = "CFM";

        /// <summary>
        /// Converts a sample time in seconds and flow rate to a volume.
        /// </summary>
        /// <param name="sampleTime">The sample time in seconds. E.g., 120.</param>
        /// <param name="flowRate">The flow rate. E.g., 2.0.</param>
        /// <param name="volumeUnits">The volume units. E.g., L for liters.</param>
        /// <param name="flowRateUnit">The flow rate unit. E.g., LPM for liters per minute.</param>
        public static double CalculateSampleVolumeFromSampleTime(double sampleTime, double flowRate, string volumeUnits, string flowRateUnit)
        {
            // NaN is the result for any unit pair not matched below, such as mL or an unknown flow
            // unit, and it carries through the multiplication and division in Normalization.
            var returnValue = Double.NaN;
            // sampleTime is a double, so dividing by 60 keeps fractions: 90 s becomes 1.5 minutes.
            switch (volumeUnits)
            {
                case Units.FeetCubed:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (sampleTime / 60) * flowRate;
                            break;
                        case Units.LitersPerMinute:
                            // 28.316 is liters per cubic foot, so LPM divided by it gives CFM; 120
                            // s at 2.0 LPM gives 2 × 0.0706 ≈ 0.141 ft³.
                            returnValue = (sampleTime / 60) * (flowRate / 28.316);
                            break;
                    }
                    break;
                case Units.MetersCubed:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (sampleTime / 60) * flowRate * 0.028316;
                            break;
                        case Units.LitersPerMinute:
                            // Liters to cubic meters: 120 s at 2.0 LPM is 4 L, so the result is
                            // 0.004 m³.
                            returnValue = (sampleTime / 60) * flowRate * 0.001;
                            break;
                    }
                    break;
                case Units.Liters:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (sampleTime / 60) * flowRate * 28.316;
                            break;
                        case Units.LitersPerMinute:
                            returnValue = (sampleTime / 60) * flowRate;
                            break;
                    }
                    break;
            }
            return returnValue;
        }

        public static int GetSampleTimeFromVolume(double volume, double flowRate, string volumeUnits, string flowRateUnit)
        {
            // Zero is returned for unmatched unit pairs, and the rounding below leaves it at 0.
            var returnValue = 0D;
            switch (volumeUnits)
            {
                case Units.FeetCubed:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (volume / flowRate) * 60.0;
                            break;
                        case Units.LitersPerMinute:
                            returnValue = (volume / (flowRate / 28.316)) * 60.0;
                            break;
                    }
                    break;
                case Units.MetersCubed:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (volume / ((flowRate * 28.316) / 1000.0)) * 60.0;
                            break;
                        case Units.LitersPerMinute:
                            returnValue = (volume / (flowRate / 1000.0)) * 60.0;
                            break;
                    }
                    break;
                case Units.Liters:
                    switch (flowRateUnit)
                    {
                        case Units.CubicFeetMinute:
                            returnValue = (volume / (flowRate * 28.316)) * 60.0;
                            break;
                        case Units.LitersPerMinute:
                            returnValue = (volume / flowRate) * 60.0;
                            break;
                    }
                    break;
            }

            // A fraction above 0.001 s rounds up so the sampled volume is at least the requested
            // one, e.g. 0.1 ft³ at 2 LPM is 84.95 s and becomes 85. A smaller fraction is treated
            // as floating-point error and truncated, so 4 L at 2 LPM yields exactly 120.
            if ((returnValue % 1) > 0.001)
            {
                // Round up to next second
                return (int)Math.Ceiling(returnValue);
            }
            else
            {
                return (int)Math.Floor(returnValue);
            }
        }
    }
}
