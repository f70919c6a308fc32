/*
 * Keeps one socket per serial or USB path and lists attached devices. GetSerialConnection chooses
 * UsbJson or SerialJson from the path's prefix and returns a cached socket for the same path if
 * one exists. New sockets are subscribed to OnDisconnect, and a disconnect removes them from the
 * cache, so the next request builds a fresh socket. Current is a process-wide shared instance, and
 * connectionLock serialises changes to the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RJCP.IO.Ports;
using LibUsbDotNet;
using Microsoft.Win32;
using BrivaTia.Communication;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public class SerialService : IDisposable
    {
        private List<IJsonSocket> Connections { get; }
        private readonly object connectionLock = new object();

        public SerialService()
        {
            Connections = new List<IJsonSocket>();
        }

        private static SerialService current = new SerialService();
        public static SerialService Current => current;

        /// <summary>
        /// Returns null for null or whitespace input and throws NotImplementedException for a
        /// string without a recognised prefix. Prefixes are compared case-insensitively.
        /// </summary>
        public IJsonSocket GetSerialConnection(string usbDevicePathOrComPort)
        {
            if (string.IsNullOrWhiteSpace(usbDevicePathOrComPort))
            {
                return null;
            }

            lock (connectionLock)
            {
                IJsonSocket result;
                if (usbDevicePathOrComPort.StartsWith(@"\\.\libusb", StringComparison.OrdinalIgnoreCase) || usbDevicePathOrComPort.StartsWith(@"Port_#", StringComparison.OrdinalIgnoreCase))
                {
                    result = Connections.OfType<UsbJson>().FirstOrDefault(c => c.DevicePath == usbDevicePathOrComPort);
                    if(result != null)
                    {
                        return result;
                    }
                    result = new UsbJson(usbDevicePathOrComPort);
                }
                else if(usbDevicePathOrComPort.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                {
                    // The cache lookup uses exact, case-sensitive equality, so "com3" and "COM3"
                    // both pass the prefix test but map to different entries.
                    result = Connections.OfType<SerialJson>().FirstOrDefault(c => c.ComPort.Equals(usbDevicePathOrComPort));
                    if (result != null)
                    {
                        return result;
                    }
                    result = new SerialJson(usbDevicePathOrComPort);
                }
                else
                {
                    throw new NotImplementedException("Unsupported serial/usb connection string: " + usbDevicePathOrComPort);
                }

                
                // Subscribing and adding both run under the lock, and RemoveConnection takes the
                // same lock, so a disconnect raised meanwhile waits until the socket is in the
                // list.
                result.OnDisconnect += Disconnected;
                Connections.Add(result);
                return result;
            }
        }

        protected void Disconnected(object sender, string message)
        {
            // Senders that are not IJsonSocket are ignored.
            if (!(sender is IJsonSocket serial)) return;

            RemoveConnection(serial);
        }

        protected void RemoveConnection(IJsonSocket connection)
        {
            lock(connectionLock)
            {
                connection.OnDisconnect -= Disconnected;
                Connections.Remove(connection);
            }
        }

        /// <summary>
        /// Unsubscribes and removes every cached socket without closing or disposing them. It
        /// iterates a copy because RemoveConnection changes the list.
        /// </summary>
        public void Dispose()
        {
            foreach(var c in Connections.ToArray())
            {
                RemoveConnection(c);
            }
        }

        /// <summary>
        /// Filters libusb devices by a fixed vendor and product id. For each one it returns the
        /// LocationInformation property if that is a string, otherwise the device path;
        /// UsbJson.Connect matches either form.
        /// </summary>
        public static List<string> ListUsbConnections()
        {
            return (from deviceRegistry in UsbDevice.AllDevices
                where deviceRegistry.Vid == 0x1FC9 && deviceRegistry.Pid == 0x81D8
                select deviceRegistry.DeviceProperties.TryGetValue("LocationInformation", out object value) &&
                       value is string s
                    ? s
                    : deviceRegistry.DevicePath).ToList();
        }

        /// <summary>
        /// Walks HKLM\SYSTEM\CurrentControlSet\Enum three levels deep (enumerator, device id,
        /// instance) and keeps device ids matching the vendor/product pattern. For each instance it
        /// reads Device Parameters\PortName. A name is returned only if it appears in the current
        /// serial port list, and only once.
        /// </summary>
        public static List<string> ListComPortConnections()
        {
            // The dot matches any single character between the two parts, and matching is
            // case-insensitive.
            const string pattern = @"^VID_1FC9.PID_81D8";
            var result = new List<string>();
            var regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var serialPorts = SerialPortStream.GetPortNames();

            var VCP = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
            if (VCP != null)
                foreach (var subkey1Name in VCP.GetSubKeyNames())
                {
                    var subkey1 = VCP.OpenSubKey(subkey1Name);
                    if (subkey1 != null)
                    {
                        foreach (var subkey2Name in subkey1.GetSubKeyNames())
                        {
                            var vidPidMatch = regex.Match(subkey2Name);
                            if (vidPidMatch.Success)
                            {
                                var subkey2 = subkey1.OpenSubKey(subkey2Name);
                                if (subkey2 != null)
                                {
                                    foreach (var subkey3Name in subkey2.GetSubKeyNames())
                                    {
                                        var subkey3 = subkey2.OpenSubKey(subkey3Name);
                                        if (subkey3 != null)
                                        {
                                            var PortName = (string) subkey3.OpenSubKey("Device Parameters")?.GetValue("PortName");
                                            if (!string.IsNullOrEmpty(PortName) && serialPorts.Contains(PortName))
                                            {
                                                if(!result.Contains(PortName))
                                                {
                                                    result.Add(PortName);
                                                }
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            return result;
        }
    }
}
