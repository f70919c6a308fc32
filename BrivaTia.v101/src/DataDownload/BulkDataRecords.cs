/*
 * Plain container grouping a calibration, a list of simplified samples, a firmware string and a
 * channel flag.
 */
using System.Collections.Generic;

namespace BrivaTia.v101.Concretes.DataDownload
{
    public class BulkDataRecords
    {
        public Calibration Calibration { get; set; }

        public IList<SimplifiedSample> DataRecords { get; set; }

        public string Firmware { get; set; }

        public bool IncludeDisableChannels { get; set; }
    }
}
