/*
 * Opens a connection to an instrument and returns an instrument object that matches its firmware.
 * Connect picks a transport: a web socket for IP-based discovery results, otherwise a serial or
 * USB socket from the shared SerialService. The transport is wrapped in GalriNorCommunication or
 * GalriNorSerialCommunication, whose Connect handshake returns an AutoDiscoverResponse.
 * CreateInstrument then maps that response's firmware version to one of the versioned
 * GalriNorInstrument classes. Failing to open the transport or to get a handshake response throws,
 * while an unsupported firmware version comes back as a null instrument.
 */
using System;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.Extensions;
using BrivaTia.Helper;
using BrivaTia.Instrument.Exceptions;
using System.Threading.Tasks;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public static class ApexFactory
    {
        /// <summary>
        /// IP-based entries connect over a web socket. All others treat DeviceIp as a COM port or
        /// USB path and go through SerialService. A persistent connection holds the instrument in
        /// remote mode until it is closed.
        /// </summary>
        public static async Task<IGalriNorInstrumentBase> Connect(AutoDiscoverResponse apex, bool persistent = true, int timeout = 20000)
        {
            return await GetInstrument(apex, persistent, timeout).ConfigureAwait(false);
        }

        /// <summary>
        /// Takes a COM port name or a USB device path; SerialService.GetSerialConnection decides
        /// from the prefix which socket type is used.
        /// </summary>
        public static async Task<IGalriNorInstrumentBase> Connect(string comPort, bool remoteMode = true)
        {
            return await GetInstrument(comPort, remoteMode).ConfigureAwait(false);
        }

        private static async Task<IGalriNorInstrumentBase> GetInstrument(string comPort, bool remoteMode = true)
        {
            // SerialService returns the existing socket for this path if it already holds one, and
            // SerialJson.Connect returns true at once for a port that is already open, so repeated
            // calls can share one physical connection.
            var connection = SerialService.Current.GetSerialConnection(comPort);

            if (await connection.Connect().ConfigureAwait(false))
            {
                var apexConnection = new GalriNorSerialCommunication(connection);
                var apex = await apexConnection.Connect(remoteMode, false).ConfigureAwait(false);

                if (apex != null)
                {
                    // The COM port or USB path is stored as DeviceIp, so later code sees the path
                    // the instrument was reached on.
                    apex.DeviceIp = comPort;
                    return CreateInstrument(apexConnection, apex);
                }
                else
                {
                    // Disposing the socket raises its OnDisconnect, which makes SerialService drop
                    // it from its cache before the exception is thrown.
                    connection.Dispose();
                    throw new GalriNorUnsupportedDeviceException("Opened SerialPort but it doesn't look like an apex!", apexConnection, apex, null);
                }
            }
            
            throw new GalriNorConnectionException("Error can not open Serial Port!");
            
        }

        private static async Task<IGalriNorInstrumentBase> GetInstrument(AutoDiscoverResponse apex, bool remoteMode = true, int timeOutMilliseconds = 20000)
        {
            IGalriNorInstrumentBase instrument;
            if (apex.IsIpBased)
            {
                // Plain ws scheme built from the discovered address and port.
                var connection = new WebSocketJson(new Uri($"ws://{apex.DeviceIp}:{apex.Port}"));

                if (await connection.Connect().ConfigureAwait(false))
                {
                    var apexConnection = new GalriNorCommunication(connection, timeOutMilliseconds);
                    var newApex = await apexConnection.Connect(remoteMode, false).ConfigureAwait(false);

                    if (newApex != null)
                    {
                        // The handshake response replaces the discovery entry, so address and port
                        // are copied over from the entry that was used to connect.
                        newApex.DeviceIp = apex.DeviceIp;
                        newApex.Port = apex.Port;
                        instrument = CreateInstrument(apexConnection, newApex);
                    }
                    else
                    {
                        throw new GalriNorUnsupportedDeviceException("Opened Web-socket but it doesn't look like an apex!", apexConnection, apex);
                    }
                }
                else
                {
                    throw new GalriNorConnectionException("Error can not open web-socket!", apex);
                }
            }
            else
            {
                // The timeout argument is not passed on here; serial connections use the fixed
                // 20000 ms in GalriNorSerialCommunication.
                instrument = await GetInstrument(apex.DeviceIp, remoteMode).ConfigureAwait(false);
            }
            
            return instrument;
        }
        

        /// <summary>
        /// Returns null when the response, its Firmware or the parsed version is null, and also
        /// when the version is at or above FirmwareVersion27. Callers of Connect then receive null
        /// rather than an exception.
        /// </summary>
        private static IGalriNorInstrumentBase CreateInstrument(IGalriNorCommunication apexConnection, AutoDiscoverResponse apex)
        {
            //Basis Firmware is 1.00
            var version = apex?.Firmware?.GetVersion();
            if (version is null)
                return null;
            
            // Checks run in ascending order and the first bound the version is below wins. For
            // example, a version at or above FirmwareVersion21 but below FirmwareVersion22 gets
            // the v210 class. A new firmware range needs its check added before the final return
            // null. The nested initializer sets DeviceIp on the InstrumentInfo object the
            // constructor created rather than replacing that object.
            if (version < Configuration.FirmwareVersion20)
                return new v101.GalriNorInstrument(apexConnection, apex) {InstrumentInfo = {DeviceIp = apex.DeviceIp}};

            if (version < Configuration.FirmwareVersion21)
                return new v200.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            if (version < Configuration.FirmwareVersion22)
                return new v210.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };
            if (version < Configuration.FirmwareVersion23)
                return new v220.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            if (version < Configuration.FirmwareVersion24)
                return new v230.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            if (version < Configuration.FirmwareVersion25)
                return new v240.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            if (version < Configuration.FirmwareVersion26)
                return new v250.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            if (version < Configuration.FirmwareVersion27)
                return new v260.GalriNorInstrument(apexConnection, apex) { InstrumentInfo = { DeviceIp = apex.DeviceIp } };

            return null;
        }
    }
}
