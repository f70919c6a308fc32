/*
 * Finds instruments attached by USB and reports each one that answers to a probe. Start runs one
 * scan at once and then starts the base class's broadcast timer, and Stop stops that timer. A scan
 * has two passes, and both use the same vendor and product id. The first pass goes through the
 * LibUsbDotNet device list, and the second goes through COM ports found in the Windows registry.
 * Each candidate is connected, asked for its info and closed, then added to the result and raised
 * through NewDeviceDiscovered. A candidate that throws at any step is skipped.
 */
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument.JsonInterfaces;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels.AutoDiscovery
{
    public class ApexUsbAutoDiscovery : ApexAutoDiscovery
    {
        public ApexUsbAutoDiscovery(int interval)
            : base(interval, "LORLEDOR", 10)
        {

        }
        /// <summary>
        /// The first scan is started but not awaited, so Start returns before any device is found.
        /// </summary>
        public override Task<bool> Start()
        {
            BroadcastMessage();
            StartBroadcastTimer();
            return Task.FromResult(true);
        }
        public override Task<bool> Stop()
        {
            BroadcastTimer.Stop();
            return Task.FromResult(true);
        }
        /// <summary>
        /// The scan runs on the thread pool and always ends with true; the devices it finds come
        /// out only through NewDeviceDiscovered.
        /// </summary>
        public override Task<bool> BroadcastMessage()
        {
            return Task.Run(async () =>
            {
                await ScanSerialPorts();
                return true;
            });
        }
        /// <summary>
        /// Returns the device list itself; when cancelled, it stops before the next candidate and
        /// returns the devices gathered so far.
        /// </summary>
        public Task<IEnumerable<ILorledorInstrument>> GetUsbDevices(CancellationTokenSource cancellationToken = null)
        {
            return ScanSerialPorts(cancellationToken);
        }
        private static List<String> ComPortNames(String VID, String PID)
        {
            // The "." matches any single character, such as the "&" in a key named
            // "VID_1FC9&PID_81D8". IgnoreCase also accepts lower-case hex.
            var vidPidRegex = new Regex("^VID_" + VID + ".PID_" + PID, RegexOptions.IgnoreCase);
            var ports = new List<String>();
            var portNames = SerialPort.GetPortNames();
            var keyEnum = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
            if (keyEnum == null)
                return ports;
            // Walks Enum\<bus>\<VID/PID key>\<instance>\Device Parameters and reads the PortName
            // value at the deepest level.
            foreach (var keyName in keyEnum.GetSubKeyNames())
            {
                var currKeyEnum = keyEnum.OpenSubKey(keyName);
                if (currKeyEnum == null)
                    continue;
                foreach (var keyName2 in currKeyEnum.GetSubKeyNames())
                {
                    if (!vidPidRegex.Match(keyName2).Success)
                        continue;
                    var currKeyEnum2 = currKeyEnum.OpenSubKey(keyName2);
                    foreach (var keyName3 in currKeyEnum2.GetSubKeyNames())
                    {
                        var portKey = currKeyEnum2.OpenSubKey(keyName3).OpenSubKey("Device Parameters");
                        var portName = (string)portKey?.GetValue("PortName");
                        // A port is kept only if GetPortNames lists it now and it was not added
                        // before. This drops registry entries for unplugged devices and merges
                        // instances that share one port.
                        if (string.IsNullOrEmpty(portName) || !portNames.Contains(portName) || ports.Contains(portName)) continue;
                        ports.Add((string)portKey.GetValue("PortName"));                        
                    }
                }
            }
            return ports;
        }
        private async Task<IEnumerable<ILorledorInstrument>> ScanSerialPorts(CancellationTokenSource cancellationToken = null)
        {
            var devices = new List<ILorledorInstrument>();

            // These ids are the same as the "1FC9" and "81D8" passed to ComPortNames below.
            var d = UsbDevice.AllDevices.Where(deviceRegistry => deviceRegistry.Vid == 0x1FC9 && deviceRegistry.Pid == 0x81D8).ToList();
            foreach (var deviceRegistry in d)
            {
                string devicePath;
                AutoDiscoverResponse auto;

                if (cancellationToken?.IsCancellationRequested == true) return devices;
                try
                {
                    devicePath = deviceRegistry.DevicePath;

                    // A string LocationInformation property, when present, replaces DevicePath as
                    // the address used to connect.
                    if (deviceRegistry.DeviceProperties.TryGetValue("LocationInformation", out var val))
                    {
                        if (val is string s)
                            devicePath = s;
                    }

                    var instrument = await ApexFactory.Connect(devicePath, false);

                    // A device that does not answer fails and is skipped by the empty catch.
                    auto = await instrument.GetInstrumentInfo();

                    await instrument.Close(false);

                    // For USB devices, DeviceIp holds the connection path and not an IP address.
                    auto.DeviceIp = devicePath;

                    devices.Add(auto);
                    NewDeviceDiscovered(auto);
                }
                catch
                {
                    //no need to handle this exception.
                }
            }

            // This second pass probes the COM ports found in the registry for the same ids.
            var ports = ComPortNames("1FC9", "81D8");
            foreach (var devicePath in ports)
            {
                if (cancellationToken?.IsCancellationRequested == true) return devices;
                try
                {
                    var instrument = await ApexFactory.Connect(devicePath, false);

                    var auto = await instrument.GetInstrumentInfo();

                    await instrument.Close(false);

                    auto.DeviceIp = devicePath;

                    devices.Add(auto);
                    NewDeviceDiscovered(auto);
                }
                catch
                {
                    //no need to handle this exception.
                }
            }
            return devices;
        }
    }
}
