using System;
using LORLEDOR.Core;

namespace LORLEDOR.DataStructures
{
    public interface ISample
    {
        int ChannelNumber { get; set; }

        string ChannelType { get; set; }

        object Data { get; set; }

        IBitmap DataStatus { get; set; }

        bool InAlarm { get; set; }

        int Location { get; set; }

        uint? SampleTime { get; set; }

        DateTimeOffset Timestamp { get; set; }
    }

    /// <summary>
    /// One channel value read from an instrument.
    /// </summary>
    public class Sample : ISample
    {
        public IChannel Channel { get; set; }

        public int ChannelNumber { get; set; }

        public string ChannelType { get; set; }

        public object Data { get; set; }

        public IBitmap DataStatus { get; set; }

        public bool InAlarm { get; set; }

        public int Location { get; set; }

        public uint? SampleTime { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }

    public enum SampleType
    {
        Normal,
        Buffer,
        Buffered = Buffer,
        BufferedData = Buffer,
        Historic,
        LOCAL_BUFFER,
    }
}
