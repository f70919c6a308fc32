using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using BrivaTia.Communication.AutoDiscovery;

namespace BrivaTia.Communication.Concretes
{
    /// <summary>
    /// What an instrument says about itself: the answer to network discovery and to "read
    /// autoDiscovery". Serialized under short keys like its status and firmware parts. DeviceIp is
    /// the IP address, or the COM port / USB device path for serial and USB connections.
    /// </summary>
    [DataContract]
    public class AutoDiscoverResponse : ILorledorInstrument, INotifyPropertyChanged
    {
        private string deviceIp;
        private string port;
        private string name;
        private string modelName;
        private string serialNumber;
        private string macAddress;
        private string location;
        private string loggedInUser;
        private DateTime lastContact;
        private AutoDiscoveryStatus currentStatus;
        private AutoDiscoveryFirmware firmware;

        [DataMember(Name = "IP")]
        public string DeviceIp { get => deviceIp; set => Set(ref deviceIp, value); }

        [DataMember(Name = "P")]
        public string Port { get => port; set => Set(ref port, value); }

        [DataMember(Name = "N")]
        public string Name { get => name; set => Set(ref name, value); }

        [DataMember(Name = "MN")]
        public string ModelName { get => modelName; set => Set(ref modelName, value); }

        [DataMember(Name = "SN")]
        public string SerialNumber { get => serialNumber; set => Set(ref serialNumber, value); }

        [DataMember(Name = "MAC")]
        public string MacAddress { get => macAddress; set => Set(ref macAddress, value); }

        [DataMember(Name = "LO")]
        public string Location { get => location; set => Set(ref location, value); }

        [DataMember(Name = "CS")]
        public AutoDiscoveryStatus CurrentStatus { get => currentStatus; set => Set(ref currentStatus, value); }

        [DataMember(Name = "FW")]
        public AutoDiscoveryFirmware Firmware { get => firmware; set => Set(ref firmware, value); }

        /// <summary>
        /// The user logged in on this instrument from here; not part of the instrument's answer.
        /// </summary>
        public string LoggedInUser { get => loggedInUser; set => Set(ref loggedInUser, value); }

        public DateTime LastContact { get => lastContact; set => Set(ref lastContact, value); }

        public string ConnectionName => DeviceIp;

        public bool IsIpBased => IPAddress.TryParse(DeviceIp ?? string.Empty, out _);

        public bool IsUsbBased => DeviceIp != null
            && (DeviceIp.StartsWith(@"\\.\libusb", StringComparison.OrdinalIgnoreCase) || DeviceIp.StartsWith("Port_#", StringComparison.OrdinalIgnoreCase));

        public bool IsSerialPortBased => DeviceIp?.StartsWith("COM", StringComparison.OrdinalIgnoreCase) == true;

        public string RunningStatus => CurrentStatus?.RunningStatus;

        /// <summary>
        /// Takes over a newer answer of the same instrument in place, so a bound entry shows it.
        /// Status and firmware are copied into the parts already held.
        /// </summary>
        public void Copy(AutoDiscoverResponse newInstrument)
        {
            DeviceIp = newInstrument.DeviceIp;
            Port = newInstrument.Port;
            Name = newInstrument.Name;
            ModelName = newInstrument.ModelName;
            SerialNumber = newInstrument.SerialNumber;
            MacAddress = newInstrument.MacAddress;
            Location = newInstrument.Location;

            if (newInstrument.CurrentStatus == null || CurrentStatus == null)
                CurrentStatus = newInstrument.CurrentStatus;
            else
                CurrentStatus.Copy(newInstrument.CurrentStatus);
            OnPropertyChanged(nameof(RunningStatus));

            if (newInstrument.Firmware == null || Firmware == null)
                Firmware = newInstrument.Firmware;
            else
                Firmware.Copy(newInstrument.Firmware);
        }

        /// <summary>
        /// An answer holds no connection of its own.
        /// </summary>
        public void Dispose()
        {
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
            if (propertyName == nameof(DeviceIp))
                OnPropertyChanged(nameof(ConnectionName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
