using System.Collections.Generic;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.v200.Concretes;
using Newtonsoft.Json.Linq;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Groups the import's data into one object whose properties are all publicly settable, with no
    /// validation or defaults here.
    /// </summary>
    public class DataImportPackage
    {
        public InstrumentDataSource DataSource { get; set; }

        public IList<SimplifiedSample> DataRecords { get; set; }

        public IList<AuditTrail> AuditTrails { get; set; }

        /// <summary>
        /// Reports stay as a raw JSON array, unlike the typed lists above, so readers must parse
        /// its elements themselves.
        /// </summary>
        public JArray ComplianceReports { get; set; }

        public ILorledorInstrument AutoDiscoverResponse { get; set; }

        public Calibration Calibration { get; set; }
    }
}
