/*
 * Describes one channel for display: the constructor builds Name from the number, for example 3
 * gives "CH 3", and ToString returns Name; changing ChannelNumber later leaves Name as it was.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class ChannelDisplayProperty
    {
        #region Constructor
        public ChannelDisplayProperty(int channelNum, bool available)
        {
            ChannelNumber = channelNum;
            Name = $"CH {ChannelNumber}";
            Available = available;
        }
        #endregion

        #region Properties
        public int ChannelNumber { get; set; }
        public string Name { get; set; }

        public bool Available { get; set; }
        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
