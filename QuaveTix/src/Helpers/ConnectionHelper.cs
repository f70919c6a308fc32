/*
 * Resolves a user-entered address to an instrument over a WebSocket JSON connection and returns
 * its discovery details. The caller gets a tuple holding either the response or a localized error
 * message. Exceptions are logged with Serilog and turned into the connection-failed message
 * instead of being rethrown.
 */
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument.JsonInterfaces;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Static helper class for instrument connections.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// Discovery Response from Instrument Discovery List.
        /// </summary>
        public static async Task<(AutoDiscoverResponse, string)> FindWebsocketGalriNor(string ipAddress)
        {
            try
            {
                Uri connectionUri = null;
                if (IPAddress.TryParse(ipAddress, out IPAddress iPAddress) ||
                    (Uri.TryCreate("http://" + ipAddress, UriKind.Absolute, out connectionUri) && IPAddress.TryParse(connectionUri.Host, out iPAddress)))
                {
                    // Port 8181 is used only when the input was a bare IP address; on the Uri path
                    // the Uri's port is taken instead.
                    var endpoint = new IPEndPoint(iPAddress, connectionUri != null ? connectionUri.Port : 8181);
                    // ConfigureAwait(true) resumes on the captured context, so the later resource
                    // lookups through Application.Current run there.
                    GalriNorInstrument apex = await new WebSocketJson(endpoint.Address.ToString(), endpoint.Port.ToString()).DetectInstrument().ConfigureAwait(true);
                    AutoDiscoverResponse response = await apex.GetInstrumentInfo(0, false);
                    // When the instrument returns no discovery info, an equivalent response is
                    // built from its calibration and settings queries.
                    if (response == null)
                    {
                        Calibration info = await apex.GetCalibration(0, false).ConfigureAwait(true);
                        InstrumentSettings settings = await apex.GetInstrumentSettings(0, false).ConfigureAwait(true);
                        response = new AutoDiscoverResponse
                        {
                            Name = settings.instrumentName,
                            ModelName = info.InstrumentParam.Model,
                            SerialNumber = info.InstrumentParam.SerialNumber.ToString(),
                            Port = endpoint.Port.ToString(),
                            CurrentStatus = new AutoDiscoveryStatus
                            {
                                UsersEnabled = settings.authenticationParam.enableUsers,
                            },
                        };
                    }

                    // The address is set after the branch, so both the returned and the built
                    // responses carry it.
                    response.DeviceIp = endpoint.Address.ToString();
                    return (response, null);
                }

                return (null, (string)Application.Current.TryFindResource("Label_Invalid_Ip_Address"));
            }
            catch (Exception e)
            {
                Log.Error(e, "Error finding instrument by IP address: " + ipAddress);
                return (null, (string)Application.Current.TryFindResource("Message_Error_Connection_Failed"));
            }
        }
    }
}
