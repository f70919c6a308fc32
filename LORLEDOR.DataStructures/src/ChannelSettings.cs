using System.Collections.Generic;

namespace LORLEDOR.DataStructures
{
    public interface IChannelSettings
    {
        IList<DeviceSetting> ExtendedChannelSettings { get; set; }
    }

    public class ChannelSettings : IChannelSettings
    {
        public ChannelSettings()
        {
            ExtendedChannelSettings = new List<DeviceSetting>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }

        public string ChannelType { get; set; }

        public string Units { get; set; }

        public bool Enabled { get; set; }

        public bool AlarmEnabled { get; set; }

        public double ThresholdHigh { get; set; }

        public double ThresholdLow { get; set; }

        public IList<DeviceSetting> ExtendedChannelSettings { get; set; }
    }
}
