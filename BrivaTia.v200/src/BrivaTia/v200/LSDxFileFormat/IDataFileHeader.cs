/*
 * Declares the header fields of a data file: format version, firmware, read-only calibration, and
 * record and audit trail counts.
 */
using System;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v200.LSDxFileFormat
{
    public interface IDataFileHeader
    {
        decimal Version { get; set; }
        string Firmware { get; set; }
        Calibration Calibration { get; }

        int TotalRecords { get; set; }
        int TotalAuditTrails { get; set; }
    }
}
