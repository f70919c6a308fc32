/*
 * Plain data container that groups one instrument download: its source, serial number, firmware,
 * calibration, sample records, audit trails, a flag for disabled channels, and compliance reports
 * kept as a raw JSON array.
 */
using BrivaTia.Communication;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BrivaTia.v200.Concretes.DataDownload
{
	public class BulkDataRecords
	{
        public InstrumentDataSource DataSource { get; set; }
        public string SerialNumber { get; set; }
        public Calibration Calibration { get; set; }
        public IList<SimplifiedSample> DataRecords { get; set; }
        public IList<AuditTrail> AuditTrails { get; set; }
        public JArray ComplianceReports { get; set; }
        public string Firmware { get; set; }
        public bool IncludeDisableChannels { get; set; }        
	}
}
