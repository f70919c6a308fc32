/*
 * Plain data holder for an instrument's discovery response, calibration due date, record and audit
 * trail counts, and nullable oldest and latest record times that may be left unset.
 */
using System;
using BrivaTia.Communication.Concretes;

namespace QuaveTix.Views.Data.DataImport
{
    public class InstrumentInfo
    {
        public AutoDiscoverResponse AutoDiscovery { get; set; }
        public DateTime CalibrationDue { get; set; }
        public int TotalRecords { get; set; }
        public int TotalAuditTrails { get; set; }
        public DateTime? OldestRecord { get; set; }
        public DateTime? LatestRecord { get; set; }
    }
}
