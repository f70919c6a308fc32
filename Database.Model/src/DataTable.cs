/*
 * A saved data-table view. Each filter selection and the visible-column choice is kept in one text
 * column ending in Csv, and splitting those values happens outside this class. The time-window
 * fields, a rolling range in seconds plus start and end dates, are all nullable. ConfigDbContext
 * indexes CreatedOn and LastAccessed.
 */
using System;

namespace Database.Model
{
    public class DataTable
    {
        public int DataTableId { get; set; }

        public string Name { get; set; }

        public string ParticleSizesCsv { get; set; }

        public string ModelsCsv { get; set; }

        public string InstrumentsCsv { get; set; }

        public string GroupsCsv { get; set; }

        public string LocationsCsv { get; set; }

        public string PresetsCsv { get; set; }

        public string SamplePlansCsv { get; set; }

        public string CertificationsCsv { get; set; }

        public string UsersCsv { get; set; }

        public string TagsCsv { get; set; }

        public string AlertsCsv { get; set; }

        public string UnitsCsv { get; set; }

        public string VisibleColumnsCsv { get; set; }

        public int? DataRollingTimeRangeInSeconds { get; set; }

        public DateTime? DataStartDate { get; set; }

        public DateTime? DataEndDate { get; set; }

        public string CreatedByUsername { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime LastAccessed { get; set; }
    }
}
