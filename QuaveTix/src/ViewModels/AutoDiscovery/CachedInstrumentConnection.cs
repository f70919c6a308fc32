using BrivaTia.Communication.AutoDiscovery;
using QuaveTix.Helpers;
using System;
using System.Net;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels.AutoDiscovery
{
    /// <summary>
    /// This is a class to store a cached connection for a device. This is used in conjunction with
    /// the ApexAutodiscovery class to persist connection data.
    /// </summary>
    /// <remarks>
    /// This is a class and not a record so it can be serialized as class instances.
    /// ApexAutodiscovery relies on this
    /// </remarks>
    public class CachedInstrumentConnection : ILorledorInstrument, IDisposable
    {
        public string DeviceIp { get; set; }

        public string Location { get; set; }

        public string MacAddress { get; set; }

        public string ModelName { get; set; }

        public string Name { get; set; }

        public string Port { get; set; }

        /// <summary>
        /// Tcp port for Legacy Instruments via Wifi
        /// </summary>
        public int? TcpPort { get; set; }

        /// <summary>
        /// Compot for Legacy Instruments via USB cable
        /// </summary>
        public string ComPort { get; set; }

        /// <summary>
        /// Modbus address for Legacy  Instruments via USB cable
        /// </summary>
        public int? ModbusAddress { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Network entries name the connection by IP; entries with no IP fall back to the COM port.
        /// </summary>
        public string ConnectionName => DeviceIp ?? ComPort;

        public DateTime LastContact { get; set; }

        public bool IsIpBased => false;

        public bool IsUsbBased => false;

        public bool IsSerialPortBased => false;

        public string RunningStatus => null;

        public void Dispose()
        {
        }

        /// <summary>
        /// A wrapper function to connect to a device. Device could be an GalriNor or a Legacy 
        /// family instrument.
        /// </summary>
        public async Task<ILorledorInstrument> Connect()
        {
            ILorledorInstrument ret = null;
            // Wifi or ethernet based
            try
            {
                // A network connection needs an IP, a TCP port and no COM port; any other mix goes
                // to the serial branch.
                if (!string.IsNullOrWhiteSpace(DeviceIp) && TcpPort.HasValue && ComPort == null)
                {
                    // Names that start with GalriNor connect through a websocket at ip:port; all
                    // other models are treated as Legacy Modbus instruments.
                    if (ModelName?.StartsWith("GalriNor") == true)
                    {
                        var res = await ConnectionHelper.FindWebsocketGalriNor($"{DeviceIp}:{TcpPort.Value}");

                        ret = res.Item1;
                    }
                    else if (ModbusAddress.HasValue)
                    {
                        // IPAddress.Parse throws on a host name or bad text, and the catch below
                        // then turns that into a null result.
                        var instrument = await LegacyPortableDriver.DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(DeviceIp), TcpPort.Value, ModbusAddress.Value);

                        ret = new LegacyPortableDriver.Concretes.LegacyInstrument(instrument);
                    }
                    else
                    {
                        //we dont know the modbus address and trying to connect via wifi
                        var instrument = await LegacyPortableDriver.DeviceHelper.Current.GetModbusInstrument(IPAddress.Parse(DeviceIp), TcpPort.Value, 1);

                        ret = new LegacyPortableDriver.Concretes.LegacyInstrument(instrument);
                    }
                }
                // Usb based
                else if (ModbusAddress.HasValue)
                {
                    var instrument = await LegacyPortableDriver.DeviceHelper.Current.GetModbusInstrument(ComPort, ModbusAddress.Value);

                    ret = new LegacyPortableDriver.Concretes.LegacyInstrument(instrument);
                }
            }
            catch
            {

            }
            // Null means no connection; errors from the helpers are swallowed and the caller
            // cannot tell them apart.
            return ret;
        }
    }
}
