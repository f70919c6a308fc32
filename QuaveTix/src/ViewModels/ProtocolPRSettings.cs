/*
 * Bindable settings for the PR protocol: a maximum sample time and a buffer size, each clamped to
 * fixed bounds, and a discovery multicast address. The Minimum and Maximum properties are
 * read-only getters returning those bounds, 1 to 86399 and 1 to 1440.
 */
using System;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class ProtocolPRSettings : BaseViewModel
    {
        #region Fields

        private int maxSampleTime;
        private int bufferSize;
        private IPAddressViewModel discoveryMulticastAddress;

        #endregion

        #region Properties

        public int MinimumMaxSampleTime { get { return 1; } }
        public int MaximumMaxSampleTime { get { return 86399; } }
        public int MinimumBufferSize { get { return 1; } }
        public int MaximumBufferSize { get { return 24 * 60; } }
        public int MaxSampleTime
        {
            get { return maxSampleTime; }
            set
            {
                // On a new instance the field is 0, below the minimum; assigning 0 returns here
                // and leaves it 0.
                if (maxSampleTime == value) return;
                var before = MaxSampleTime;

                // Out-of-range values re-enter this setter with the bound, which then stores and
                // notifies; 100000 becomes 86399 and 0 becomes 1.
                if (value > MaximumMaxSampleTime) MaxSampleTime = MaximumMaxSampleTime;
                else
                {
                    if (value < MinimumMaxSampleTime) MaxSampleTime = MinimumMaxSampleTime;
                    else
                    {
                        maxSampleTime = value;

                        var after = MaxSampleTime;
                        OnPropertyChanged(nameof(MaxSampleTime), before, after);
                    }
                }
            }
        }
        public int BufferSize
        {
            get { return bufferSize; }
            set
            {
                // As with MaxSampleTime, assigning 0 to a new instance keeps 0.
                if (bufferSize == value) return;
                var before = BufferSize;

                // Same clamping: 2000 becomes 1440 and -3 becomes 1.
                if (value > MaximumBufferSize) BufferSize = (MaximumBufferSize);
                else
                {
                    if (value < MinimumBufferSize) BufferSize = (MinimumBufferSize);
                    else
                    {
                        bufferSize = value;
                        var after = BufferSize;
                        OnPropertyChanged(nameof(BufferSize), before, after);
                    }
                }
            }
        }

        public IPAddressViewModel DiscoveryMulticastAddress
        {
            get { return discoveryMulticastAddress; }
            set
            {
                // object.Equals compares references here, since IPAddressViewModel overrides no
                // Equals(object); a new instance with the same four parts still notifies.
                if (Equals(discoveryMulticastAddress, value)) return;
                var before = DiscoveryMulticastAddress;
                discoveryMulticastAddress = value;
                var after = DiscoveryMulticastAddress;
                OnPropertyChanged(nameof(DiscoveryMulticastAddress), before, after);
            }
        }

        #endregion
    }
}
