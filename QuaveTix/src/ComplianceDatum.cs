using System;
using System.Collections.Generic;

namespace QuaveTix
{
    /// <summary>
    /// The data of a compliance report, as the report designer (ComplianceReport.cs) binds it.
    /// </summary>
    public class ComplianceDatum
    {
        /// <summary>
        /// One row of the report: a particle size at one location. The report binds these members
        /// by name, so they are properties of a class (tuple element names are gone at run time).
        /// </summary>
        public class Location
        {
            public string ParticleSize { get; set; }
            public string ChannelLabel { get; set; }
            public string LocationName { get; set; }
            public int SampleCount { get; set; }
            public double? SampleVolume { get; set; }
            public double? RawSampleAverage { get; set; }
            public double? ConcentrationAverage { get; set; }
            public double? ConcentrationMin { get; set; }
            public double? ConcentrationMax { get; set; }
            public double ConcentrationSum { get; set; }
            public double MinSampleVolumeLimit { get; set; }
            public double TargetConcentrationLimit { get; set; }
            public bool? IsLocationFailure { get; set; }
            public bool IsParticleSizeFailure { get; set; }
            public HashSet<string> CertificationFailures { get; set; }
            public HashSet<string> DataFailures { get; set; }
            public double? Samples95Ucl { get; set; }
            public DateTime? MinSampleTimestamp { get; set; }
            public DateTime? MaxSampleTimestamp { get; set; }
        }
    }
}
