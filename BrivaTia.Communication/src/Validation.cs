using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.Communication
{
    /// <summary>
    /// The validation block of a configuration: version ("2.00" ... "2.6"), model, channel labels,
    /// channel count and flow rate of the instrument the configuration was made for.
    /// </summary>
    [DataContract]
    public class Validation
    {
        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "model")]
        public string Model { get; set; }

        [DataMember(Name = "channelLabels")]
        public ObservableCollection<string> ChannelLabels { get; set; }

        [DataMember(Name = "channelMax")]
        public int ChannelMax { get; set; }

        [DataMember(Name = "flowRate")]
        public double FlowRate { get; set; }
    }
}
