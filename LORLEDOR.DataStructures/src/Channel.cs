using System.Collections.Generic;
using LORLEDOR.Core;

namespace LORLEDOR.DataStructures
{
    /// <summary>
    /// A measuring channel of an instrument, as a driver sees it.
    /// </summary>
    public interface IChannel
    {
        string ChannelName { get; set; }

        string ChannelType { get; set; }

        int Identifier { get; set; }

        IDictionary<string, ISetting> Settings { get; set; }
    }

    public class Channel : IChannel
    {
        public Channel()
        {
            Settings = new Dictionary<string, ISetting>();
        }

        public string ChannelName { get; set; }

        public string ChannelType { get; set; }

        public int Identifier { get; set; }

        public IDictionary<string, ISetting> Settings { get; set; }
    }
}
