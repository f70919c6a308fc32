using System.ComponentModel;

namespace BrivaTia.Communication.Concretes
{
    /// <summary>
    /// The change notifications of AutoDiscoveryStatus and AutoDiscoveryFirmware, made once.
    /// </summary>
    internal static class PropertyChangeArgs
    {
        public static readonly PropertyChangedEventArgs AlarmStatus = new PropertyChangedEventArgs(nameof(AlarmStatus));
        public static readonly PropertyChangedEventArgs FlowStatus = new PropertyChangedEventArgs(nameof(FlowStatus));
        public static readonly PropertyChangedEventArgs LaserStatus = new PropertyChangedEventArgs(nameof(LaserStatus));
        public static readonly PropertyChangedEventArgs RunningStatus = new PropertyChangedEventArgs(nameof(RunningStatus));
        public static readonly PropertyChangedEventArgs SensorStatus = new PropertyChangedEventArgs(nameof(SensorStatus));
        public static readonly PropertyChangedEventArgs UsersEnabled = new PropertyChangedEventArgs(nameof(UsersEnabled));
        public static readonly PropertyChangedEventArgs Mean = new PropertyChangedEventArgs(nameof(Mean));
        public static readonly PropertyChangedEventArgs Main = new PropertyChangedEventArgs(nameof(Main));
    }
}
