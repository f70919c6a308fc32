/*
 * Plain holder grouping buffered data, an audit trail view model and compliance reports left as an
 * unparsed JSON array.
 */
using QuaveTix.ViewModels.DataDownload;
using Newtonsoft.Json.Linq;

namespace QuaveTix.Views.Data.DataImport
{
    public class DataBufferPackage
    {
        public IBufferedData BufferedData { get; set; }
        public ApexAuditTrailDataViewModel ApexAuditTrailData { get; set; }
        public JArray ComplianceReports { get; set; }
    }
}
