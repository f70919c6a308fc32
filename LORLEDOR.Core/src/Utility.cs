using System;

namespace LORLEDOR.Core
{
    public static class Utility
    {
        /// <summary>
        /// The configuration key that holds the lowest compatibility a driver or point must reach.
        /// </summary>
        private const string CompatibilityLevelKey = "LORLEDOR.Instrument.Class.PointManager.CompatibilityLevel";

        /// <summary>
        /// Reads the configured compatibility level; a missing or unknown value gives Generic.
        /// </summary>
        public static CompatibilityMatch GetRuntimeCompatibilityLevel(this IConfigurationProvider configuration)
        {
            if (configuration != null && configuration.TryGetValue(CompatibilityLevelKey, out var value) &&
                Enum.TryParse(value, true, out CompatibilityMatch level))
            {
                return level;
            }

            return CompatibilityMatch.Generic;
        }
    }
}
