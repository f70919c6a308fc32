using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v101.Concretes
{
    /// <summary>
    /// One data record of a v101 instrument, as downloaded or broadcast. Keys as in v200, with the
    /// room the record was taken in instead of a group.
    /// </summary>
    [DataContract]
    public class SimplifiedSample
    {
        [DataMember(Name = "timestamp")]
        public DateTime timestamp { get; set; }

        [DataMember(Name = "cycleNumber")]
        public int cycleNumber { get; set; }

        [DataMember(Name = "channelLabels")]
        public ObservableCollection<string> channelLabels { get; set; }

        [DataMember(Name = "channelData")]
        public ObservableCollection<int> channelData { get; set; }

        [DataMember(Name = "validChannels")]
        public ObservableCollection<bool> validChannels { get; set; }

        [DataMember(Name = "analogLabels")]
        public ObservableCollection<string> analogLabels { get; set; }

        [DataMember(Name = "analogData")]
        public ObservableCollection<double?> analogData { get; set; }

        [DataMember(Name = "validAnalogs")]
        public ObservableCollection<bool> validAnalogs { get; set; }

        [DataMember(Name = "Location")]
        public SimplifiedLocation location { get; set; }

        [DataMember(Name = "Recipe")]
        public SimplifiedRecipe recipe { get; set; }

        [DataMember(Name = "Room")]
        public SimplifiedRoom room { get; set; }

        [DataMember(Name = "Batch")]
        public string batch { get; set; }

        [DataMember(Name = "User")]
        public SimplifiedUser user { get; set; }

        [DataMember(Name = "RecordStatus")]
        public RecordStatus recordStatus { get; set; }

        [DataMember(Name = "FlowStatus")]
        public FlowStatus flowStatus { get; set; }

        [DataMember(Name = "LaserStatus")]
        public LaserStatus laserStatus { get; set; }

        [DataMember(Name = "ServiceStatus")]
        public ServiceStatus serviceStatus { get; set; }
    }
}
