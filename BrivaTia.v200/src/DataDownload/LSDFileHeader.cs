/*
 * Header metadata that Newtonsoft.Json reads from a data file: the version, firmware, record and
 * audit-trail totals, and a calibration that may arrive under either the "calibration" key or the
 * "calibrationParam" key.
 */
using BrivaTia.v200.LSDxFileFormat;
using Newtonsoft.Json;
using System;

namespace BrivaTia.v200.Concretes.DataDownload
{
    public class LSDFileHeader : IDataFileHeader
    {
        [JsonProperty("version")]
        public decimal Version { get; set; }

        /// <summary>
        /// The getter prefers calibrationParam. The setter writes into the "calibration" slot only
        /// if that slot was filled. Otherwise it writes into calibrationParam, so the JSON key the
        /// header was read with is kept.
        /// </summary>
        public Calibration Calibration
        {
            get => CalibrationV2 ?? CalibrationV1;
            set
            {
                if (CalibrationV1 != null) CalibrationV1 = value;
                else CalibrationV2 = value;
            }
        }

        [JsonProperty("calibration")]
        private Calibration CalibrationV1 { get; set; }

        [JsonProperty("calibrationParam")]
        private Calibration CalibrationV2 { get; set; }

        [JsonProperty("firmware")]
		public string Firmware { get; set; }

        [JsonProperty("totalRecords")]
        public int TotalRecords { get; set; }
        [JsonProperty("totalAuditTrail")]
        public int TotalAuditTrails { get; set; }
    }
}
