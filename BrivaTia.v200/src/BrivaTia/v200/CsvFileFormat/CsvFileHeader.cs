/*
 * Plain holder for what CsvFile.ParseHeader fills in: version, firmware, calibration and record
 * and audit-trail counts.
 */
using BrivaTia.v200.Concretes;
using BrivaTia.v200.LSDxFileFormat;

namespace BrivaTia.v200.CsvFileFormat
{
    public class CsvFileHeader : IDataFileHeader
    {
        public decimal Version { set; get; }
        public string Firmware {set; get; }
        public Calibration Calibration { set; get; }
        public int TotalRecords { set; get; }
        public int TotalAuditTrails { set; get; }
    }
}
