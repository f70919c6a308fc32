// Stand-in for LibUsbDotNet.Main (the package is not served): registry entries, endpoint ids,
// error codes and the data event of the endpoint reader.
using System;
using System.Collections.Generic;

namespace LibUsbDotNet.Main
{
    public abstract class UsbRegistry
    {
        public abstract int Vid { get; }

        public abstract int Pid { get; }

        public abstract string DevicePath { get; }

        public abstract IDictionary<string, object> DeviceProperties { get; }

        public abstract UsbDevice Device { get; }
    }

    public enum ReadEndpointID : byte
    {
        Ep01 = 0x81
    }

    public enum WriteEndpointID : byte
    {
        Ep01 = 0x01
    }

    public enum ErrorCode
    {
        None = 0
    }

    public class EndpointDataEventArgs : EventArgs
    {
        public EndpointDataEventArgs(byte[] buffer, int count)
        {
            Buffer = buffer;
            Count = count;
        }

        public byte[] Buffer { get; }

        public int Count { get; }
    }
}
