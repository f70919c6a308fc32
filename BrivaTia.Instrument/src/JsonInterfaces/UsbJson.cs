/*
 * Carries the same framed JSON protocol as SerialJson over libusb endpoint 1, reusing SerialJson's
 * delimiter characters. Connect locates and opens the device, resets the session and subscribes to
 * the reader's DataReceived event. Reader_DataReceived rebuilds frames from received chunks and
 * raises OnNewMessage on the thread pool. Send writes whole frames, and ClosePort ends the
 * session, releases the endpoints and device and raises OnDisconnect. Session commands are a
 * control character followed by byte 10.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using BrivaTia.Communication;
using System;
using System.Threading.Tasks;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public class UsbJson : IJsonSocket
    {
        public readonly string DevicePath;

        private UsbEndpointReader reader;
        private UsbEndpointWriter writer;
        private UsbDevice usbDevice;
        /// <summary>
        /// Used for session commands and as the default Send timeout.
        /// </summary>
        private const int TimeOutMilliseconds = 90000;
        
        /// <summary>
        /// Chunks of the frame being received; empty when no frame is in progress.
        /// </summary>
        private List<byte[]> currentMessageReceived { get; } = new List<byte[]>();

        public event ConnectEvent OnConnect;
        public event DisconnectEvent OnDisconnect;
        public event NewMessageEvent OnNewMessage;

        public UsbJson(string devicePath)
        {
            DevicePath = devicePath;
        }

        /// <summary>
        /// Wraps an already found device, so Connect skips the lookup.
        /// </summary>
        public UsbJson(UsbDevice usbDevice)
        {
            this.usbDevice = usbDevice ?? throw new ArgumentNullException(nameof(usbDevice));
            DevicePath = this.usbDevice.DevicePath;
        }

        public void Dispose()
        {
            ClosePort();
        }

        public async Task<bool> Connect()
        {
            return await Task.Run(async () =>
            {
                var result = false;
                try
                {
                    if (usbDevice == null)
                    {
                        // The match needs the vendor and product id plus either
                        // LocationInformation or the device path equal to DevicePath. Single
                        // throws when no device or more than one matches; the catch below turns
                        // that into a false result.
                        usbDevice = UsbDevice.AllDevices.Single(deviceRegistry => deviceRegistry.Vid == 0x1FC9 && deviceRegistry.Pid == 0x81D8 &&
                            ((deviceRegistry.DeviceProperties.TryGetValue("LocationInformation", out object value) && value is string s && s == DevicePath) ||
                            deviceRegistry.DevicePath == DevicePath)).Device;
                    }
                    usbDevice.Open();
                    reader = usbDevice.OpenEndpointReader(ReadEndpointID.Ep01);
                    writer = usbDevice.OpenEndpointWriter(WriteEndpointID.Ep01);

                    // It's possible that the apex is toggled into serial mode from a previous context.
                    // Here we are trying to send the disable serial mode command just in case, in which case we can proceed
                    // to communicate in USB binary mode.
                    ErrorCode ec;
                    // Ends any earlier session, waits one second, then starts a new one; a failed
                    // write throws and leads to ClosePort.
                    ec = writer.Write(new byte[]
                    {
                        (byte)SerialJson.EndCommunicationDelimiter,
                        10
                    }, TimeOutMilliseconds, out _);
                    if (ec != ErrorCode.None)
                    {
                        throw new Instrument.Exceptions.GalriNorConnectionException($"Failed to send command to end previous USB port communication. Error: {ec}");
                    }
                    await Task.Delay(TimeSpan.FromSeconds(1));

                    ec = writer.Write(new byte[]
                    {
                        (byte)SerialJson.StartCommunicationDelimiter,
                        10
                    }, TimeOutMilliseconds, out _);
                    if (ec != ErrorCode.None)
                    {
                        throw new Instrument.Exceptions.GalriNorConnectionException($"Failed to send command to start USB port communication. Error: {ec}");
                    }

                    
                    // The handler is attached only after the session has started.
                    reader.DataReceived += Reader_DataReceived;
                    reader.DataReceivedEnabled = true;
                    OnConnect?.Invoke(usbDevice.DevicePath);
                    result = true;
                }
                catch
                {
                    result = false;
                }

                // Failure closes whatever was opened and raises OnDisconnect, so SerialService
                // drops this socket.
                if (!result)
                {
                    ClosePort();
                }

                return result;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Copies the first Count bytes out of the event buffer. A chunk is dropped when no frame
        /// is in progress and it does not start with StartMessageDelimiter; otherwise it is stored.
        /// When a chunk's last byte is EndMessageDelimiter, all stored chunks are joined, the first
        /// and last byte are removed and the rest is decoded as UTF-8. For example, chunks 02 61 62
        /// and 63 03 give "abc". Delimiters in the middle of a chunk are kept as data.
        /// </summary>
        private void Reader_DataReceived(object sender, EndpointDataEventArgs args)
        {
            if (args.Count <= 0) return;

            var data = new byte[args.Count];
            Array.Copy(args.Buffer, data, args.Count);

            if(!currentMessageReceived.Any() && data[0] != SerialJson.StartMessageDelimiter)
            {
                // don't have the message header and didn't see a start delimiter, so bail.
                return;
            }

            currentMessageReceived.Add(data);

            // check for the message termination
            if (args.Buffer[args.Count - 1] != SerialJson.EndMessageDelimiter) return;

            // Combine all data buffers received so far
            var full = currentMessageReceived.SelectMany(byteArray => byteArray).ToArray();

            // Strip delimiters from the beginning & end of the message
            var fullMessageString = Encoding.UTF8.GetString(full, 1, full.Length - 2);

            currentMessageReceived.Clear();

            // Raised on the thread pool so subscribers do not run inside the reader's callback.
            Task.Run(() => OnNewMessage?.Invoke(fullMessageString));
        }

        /// <summary>
        /// The frame is written in one call. An error or a short write throws
        /// GalriNorConnectionException.
        /// </summary>
        public void Send(string message, int timeOutMilliseconds = TimeOutMilliseconds)
        {
            // For example, "hi" becomes the four bytes 02 68 69 03.
            var fullMessage = Encoding.UTF8.GetBytes($"{SerialJson.StartMessageDelimiter}{message}{SerialJson.EndMessageDelimiter}");

            var ec = writer.Write(fullMessage, timeOutMilliseconds, out int bytesTransferred);

            if (ec != ErrorCode.None || bytesTransferred != fullMessage.Length)
            {
                throw new Instrument.Exceptions.GalriNorConnectionException($"Failed to write to USB port.  Error: {ec}, message length: {fullMessage.Length}, bytes actually transferred: {bytesTransferred}");
            }
        }

        /// <summary>
        /// Sends the end-session command only when the device is open and a writer exists. It then
        /// disposes the writer, detaches and disposes the reader, and closes the device, all inside
        /// one try. The fields are nulled either way, and OnDisconnect is raised unless
        /// sendDisconnect is false.
        /// </summary>
        private void ClosePort(bool sendDisconnect = true)
        {
            try
            {
                if (usbDevice?.IsOpen == true && writer != null)
                {
                    // We have to write a byte array ending in the newline (0x0A) byte,
                    // because of our firmware implementation
                    try
                    {
                        _ = writer.Write(new byte[] { (byte)SerialJson.EndCommunicationDelimiter, 0x0A }, TimeOutMilliseconds, out _);
                    }
                    catch { }
                }

                ((UsbEndpointBase)writer)?.Dispose();
                if (reader != null)
                {
                    reader.DataReceivedEnabled = false;
                    reader.DataReceived -= Reader_DataReceived;
                    ((UsbEndpointBase)reader).Dispose();
                }

                usbDevice?.Close();
            }
            catch { }
            writer = null;
            reader = null;
            usbDevice = null;

            if (sendDisconnect)
            {
                OnDisconnect?.Invoke(this, "Disconnect");
            }
        }
    }
}
