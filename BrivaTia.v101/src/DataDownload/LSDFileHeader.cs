/*
 * Header carrying calibration, firmware and a total record count, with DataMember attributes
 * giving each member its serialized name.
 */
using System.Runtime.Serialization;


namespace BrivaTia.v101.Concretes.DataDownload
{
    public class LSDFileHeader
    {
        [DataMember(Name = "calibration")]
        public Calibration Calibration { get; set; }

        [DataMember(Name = " firmware")]
        public string Firmware { get; set; }

        [DataMember(Name = " totalRecords")]
        public int TotalRecords { get; set; }
    }
}
