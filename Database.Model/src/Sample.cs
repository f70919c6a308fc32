/*
 * One measurement record from an instrument at a timestamp. It carries context names (location,
 * recipe, preset, certification, group and user), alarm and warning flags, fault statuses, and
 * child values and tags. ConfigDbContext stores DataSource as text and makes InstrumentId,
 * Timestamp and LocationName unique together. SampleValues and SampleDataTags start empty and,
 * without lazy loading, are filled only when loaded explicitly.
 */
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Interfaces;

namespace Database.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Helpers;


    public class Sample
    {
        public int SampleId { get; set; }

        public int InstrumentId { get; set; }

        public DateTime Timestamp { get; set; }

        public InstrumentDataSource DataSource { get; set; }

        public string LocationName { get; set; }

        public string RecipeName { get; set; }

        public string PresetName { get; set; }

        public string CertificationName { get; set; }

        public string GroupName { get; set; }

        public string UserName { get; set; }

        public int SampleTimeSeconds { get; set; }

        /// <summary>
        /// Nullable alongside SampleTimeSeconds, so a row can record the actual sample time without
        /// an intended one.
        /// </summary>
        public int? IntendedSampleTimeSeconds { get; set; }

        public bool IsAlarm { get; set; }

        public bool IsWarning { get; set; }

        public bool IsAnalogAlarm { get; set; }

        public bool IsAnalogWarning { get; set; }

        public FlowFaultStatus FlowFaultStatus { get; set; }

        public LaserFaultStatus LaserFaultStatus { get; set; }

        public ServiceFaultStatus ServiceFaultStatus { get; set; }

        public string Tag { get; set; }

        public decimal? ConfiguredParticleDensity { get; set; }

        public virtual Instrument Instrument { get; set; }

        public virtual List<SampleValue> SampleValues { get; set; } = new List<SampleValue>();

        public virtual List<SampleDataTag> SampleDataTags { get; set; } = new List<SampleDataTag>();
    }
}
