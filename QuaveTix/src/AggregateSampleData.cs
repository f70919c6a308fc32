using System;
using System.Collections.Generic;

namespace QuaveTix
{
    /// <summary>
    /// Sums and ranges of the valid samples of one particle size at one location (moved from
    /// ComplianceReport.OtherVersionDataSource.cs, which is another version of the report and is left out of the build).
    /// </summary>
    public class AggregateSampleData
    {
        public string ParticleSize { get; set; }
        public string LocationName { get; set; }
        // AVERAGE VALUES
        public int SampleCount { get; set; } = 0;
        public long RawSampleSum { get; set; } = 0;
        /// <summary>
        /// When SampleCount is zero, each average is null instead of a division by zero; for
        /// example, a sum of 30 over 3 samples gives 10.
        /// </summary>
        public double? RawSampleAverage => SampleCount > 0 ? (double)this.RawSampleSum / SampleCount : (double?)null;
        public double SampleVolumeSum { get; set; } = 0;
        public double? SampleVolumeAverage => SampleCount > 0 ? this.SampleVolumeSum / SampleCount : (double?)null;
        /// <summary>
        /// Stays null until a sample volume has been recorded.
        /// </summary>
        public double? SampleVolumeMin { get; set; } = null;
        public double ConcentrationSum { get; set; } = 0;
        public double? ConcentrationAverage => SampleCount > 0 ? this.ConcentrationSum / SampleCount : (double?)null;
        public double? ConcentrationMin { get; set; } = null;
        public double? ConcentrationMax { get; set; } = null;
        public double TargetConcentrationLimit { get; set; } = 0;
        // MIN / MAX RANGE
        public DateTime? MinSampleTimestamp { get; set; } = null;
        public DateTime? MaxSampleTimestamp { get; set; } = null;
        // DATA ERRORS
        public HashSet<string> DataFailures { get; set; } = new HashSet<string>();
        /// <summary>
        /// Nullable, but starts out false rather than unknown.
        /// </summary>
        public bool? IsLocationFailure { get; set; } = false;
    }
}
