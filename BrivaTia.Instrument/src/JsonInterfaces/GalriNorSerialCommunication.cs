/*
 * Serial and USB variant of GalriNorCommunication with a fixed 20000 ms timeout. Close restores
 * the instrument, then detaches the event handlers and disposes the socket. DetectInstrument
 * retries the autoDiscovery read with a 10000 ms send timeout.
 */
using System;
using System.Threading.Tasks;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.Extensions;
using BrivaTia.Communication.JsonInterfaces;
using BrivaTia.Communication.MessageHandler;
using Newtonsoft.Json;

namespace BrivaTia.Instrument.JsonInterfaces
{
    public class GalriNorSerialCommunication : GalriNorCommunication
    {
        public GalriNorSerialCommunication(IJsonSocket connection) : base(connection, 20000)
        {
        }

        public override async Task Close(bool enableLocalMode = true, bool logout = false, bool enableJsonExceptions = false)
        {
            await RestoreInstrument(enableLocalMode, logout, enableJsonExceptions).ConfigureAwait(false);
            
            // The handlers are removed before disposal, so the OnDisconnect raised by the socket's
            // Dispose does not call this object's Disconnected.
            Connection.OnNewMessage -= MessageHandler;
            Connection.OnDisconnect -= Disconnected;
            Connection?.Dispose();
        }

        protected override async Task<AutoDiscoverResponse> DetectInstrument(bool enableJsonExceptions = false)
        {
            // Each failure, of any exception type, uses one of three attempts, and after three
            // failures null is returned. Only the third failure is rethrown, and only when
            // enableJsonExceptions is set and the exception's exact type is JsonReaderException; a
            // subclass would not match.
            var numberOfRetries = 3;
            do
            {
                try
                {
                    var getQuery = new JsonMessageHeader("read", "autoDiscovery", null);
                    var autoDiscover = await DeSerializeObject<AutoDiscoverResponse>(await Send(getQuery, 10000, enableJsonExceptions).ConfigureAwait(false)).ConfigureAwait(false);
                    return autoDiscover;
                }
                catch (Exception m)
                {
                    numberOfRetries--;
                    if (numberOfRetries <= 0 && enableJsonExceptions && m.GetType().Equals(typeof(JsonReaderException)))
                    {
                        throw m;
                    }
                }
            } while (numberOfRetries > 0);

            return null;
        }
    }
}
