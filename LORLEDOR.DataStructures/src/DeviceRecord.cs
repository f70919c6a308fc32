using System;
using System.Collections.Generic;

namespace LORLEDOR.DataStructures
{
    public interface IChannelRecord
    {
        string ChannelType { get; set; }

        string Label { get; set; }

        string Value { get; set; }

        ChannelSettings Settings { get; set; }
    }

    public class ChannelRecord : IChannelRecord
    {
        public int Id { get; set; }

        public string ChannelType { get; set; }

        public string Label { get; set; }

        public string AlarmStatus { get; set; }

        public string Value { get; set; }

        public ChannelSettings Settings { get; set; }

        public IList<string> FaultList { get; set; }
    }

    public interface IDeviceRecord
    {
        IList<IChannelRecord> Channels { get; set; }

        IDeviceSettings InstrumentSettings { get; set; }

        IDeviceStatus InstrumentStatus { get; set; }

        int? Location { get; set; }

        uint? SampleTime { get; set; }

        DateTimeOffset? TimeStamp { get; set; }

        string Type { get; set; }
    }

    /// <summary>
    /// One record of an instrument: its channel values with the settings and status they were
    /// taken with.
    /// </summary>
    public class DeviceRecord : IDeviceRecord
    {
        public DeviceRecord()
        {
            Channels = new List<IChannelRecord>();
        }

        public IList<IChannelRecord> Channels { get; set; }

        public IDeviceSettings InstrumentSettings { get; set; }

        public IDeviceStatus InstrumentStatus { get; set; }

        public int? Location { get; set; }

        public uint? SampleTime { get; set; }

        public DateTimeOffset? TimeStamp { get; set; }

        public string Type { get; set; }
    }
}
