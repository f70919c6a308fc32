// Stand-in for LibUsbDotNet (the package is not served): the members BrivaTia.Instrument UsbJson/SerialService and
// QuaveTix ApexUsbAutoDiscovery call. A USB device is not rebuilt: AllDevices lists none, so callers go
// on with serial ports and the network.
using System;
using System.Collections.Generic;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public abstract class UsbDevice
    {
        public static IList<UsbRegistry> AllDevices { get; } = new List<UsbRegistry>().AsReadOnly();

        public abstract string DevicePath { get; }

        public abstract bool IsOpen { get; }

        public abstract bool Open();

        public abstract bool Close();

        public abstract UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID);

        public abstract UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID);
    }

    public abstract class UsbEndpointBase : IDisposable
    {
        public abstract void Dispose();
    }

    public abstract class UsbEndpointReader : UsbEndpointBase
    {
        public event EventHandler<EndpointDataEventArgs> DataReceived;

        public abstract bool DataReceivedEnabled { get; set; }
    }

    public abstract class UsbEndpointWriter : UsbEndpointBase
    {
        public abstract ErrorCode Write(byte[] buffer, int timeout, out int transferLength);
    }
}
