using System;
using System.Collections.Generic;

namespace LORLEDOR.DataStructures
{
    public interface IInstrumentStructure
    {
        Guid Id { get; set; }

        IDeviceSettings Settings { get; set; }

        IDeviceStatus Status { get; set; }

        IList<ChannelSettings> Channels { get; set; }
    }

    /// <summary>
    /// Settings, status and channels of one instrument; the constructor creates them empty.
    /// </summary>
    public class InstrumentStructure : IInstrumentStructure
    {
        public InstrumentStructure()
        {
            Settings = new DeviceSettings();
            Status = new DeviceStatus();
            Channels = new List<ChannelSettings>();
        }

        public Guid Id { get; set; }

        public Guid ConnectionId { get; set; }

        public IDeviceSettings Settings { get; set; }

        public IDeviceStatus Status { get; set; }

        public IList<ChannelSettings> Channels { get; set; }
    }
}
