// Stand-in for RJCP.IO.Ports.SerialPortStream (the package is not served): the members
// BrivaTia.Instrument SerialJson/SerialService call, handed on to System.IO.Ports.SerialPort.
using System;
using System.IO.Ports;

namespace RJCP.IO.Ports
{
    public class SerialPortStream : IDisposable
    {
        private readonly SerialPort port;

        public SerialPortStream(string port)
        {
            this.port = new SerialPort(port);
        }

        public static string[] GetPortNames() => SerialPort.GetPortNames();

        public string PortName => port.PortName;

        public int BaudRate { get => port.BaudRate; set => port.BaudRate = value; }

        public int ReadBufferSize { get => port.ReadBufferSize; set => port.ReadBufferSize = value; }

        public int WriteBufferSize { get => port.WriteBufferSize; set => port.WriteBufferSize = value; }

        public bool IsOpen => port.IsOpen;

        public int BytesToRead => port.BytesToRead;

        public void Open() => port.Open();

        public void Write(string text) => port.Write(text);

        public void WriteLine(string text) => port.WriteLine(text);

        public void Flush() => port.BaseStream.Flush();

        public void DiscardInBuffer() => port.DiscardInBuffer();

        public int Read(byte[] buffer, int offset, int count) => port.Read(buffer, offset, count);

        public string ReadExisting() => port.ReadExisting();

        public void Close() => port.Close();

        public void Dispose() => port.Dispose();
    }
}
