using System;

namespace BrivaTia.Communication.AutoDiscovery
{
    /// <summary>
    /// An instrument entry of the discovery list, whatever reached it (network discovery, USB,
    /// serial port, a cached connection or a legacy instrument).
    /// </summary>
    public interface ILorledorInstrument : IDisposable
    {
        string DeviceIp { get; set; }
        string Location { get; set; }
        string MacAddress { get; set; }
        string ModelName { get; set; }
        string Name { get; set; }
        string Port { get; set; }
        string SerialNumber { get; set; }
        string ConnectionName { get; }
        DateTime LastContact { get; set; }
        bool IsIpBased { get; }
        bool IsUsbBased { get; }
        bool IsSerialPortBased { get; }
        string RunningStatus { get; }
    }
}
