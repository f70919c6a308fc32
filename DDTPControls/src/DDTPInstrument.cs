using System;
using BrivaTia.Communication.AutoDiscovery;
using DDTPInterface.Model.DDTPDevice;

namespace DDTPControls
{
    /// <summary>
    /// A DDTP instrument reached over a serial port, as an entry of the instrument list. Its
    /// identity is read from the device when it is created, so a port without a DDTP device
    /// behind it fails here.
    /// </summary>
    public class DDTPInstrument : ILorledorInstrument
    {
        public DDTPInstrument(DeviceInterface dev, string comPort)
        {
            Instrument = dev;
            DeviceIp = comPort;
            ModelName = dev[$"{DeviceInterface.Properties.Model}"];
            SerialNumber = dev[$"{DeviceInterface.Properties.InstrumentSerialNumber}"];
            // The main firmware version; a device that does not answer gives an empty string,
            // which Convert rejects.
            Firmware = Convert.ToInt32(dev[$"{DeviceInterface.Properties.InstrumentVersion}"]);
            Name = $"{ModelName} {SerialNumber}";
            LastContact = DateTime.Now;
        }

        /// <summary>
        /// The device's property table, read and written by name.
        /// </summary>
        public DeviceInterface Instrument { get; }

        public int Firmware { get; }

        /// <summary>
        /// The serial port name.
        /// </summary>
        public string DeviceIp { get; set; }

        public string Location { get; set; }

        public string MacAddress { get; set; }

        public string ModelName { get; set; }

        public string Name { get; set; }

        public string Port { get; set; }

        public string SerialNumber { get; set; }

        public string ConnectionName => DeviceIp;

        public DateTime LastContact { get; set; }

        public bool IsIpBased => false;

        public bool IsUsbBased => false;

        public bool IsSerialPortBased => true;

        public string RunningStatus => null;

        public void Dispose()
        {
            Instrument?.Close();
        }
    }
}
