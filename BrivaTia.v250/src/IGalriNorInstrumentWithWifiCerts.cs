/*
 * Describes an instrument that can create, delete and list WiFi certificates asynchronously, on
 * top of the standard concretes and base instrument interfaces it extends.
 */
using BrivaTia.Communication;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using BrivaTia.v250.Concretes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrivaTia.v250
{
    public interface IGalriNorInstrumentWithWifiCerts : IGalriNorInstrumentWithStandardConcretes, IGalriNorInstrumentBase
    {
        Task<JsonMessage<WifiCert>> CreateWifiCert(WifiCert wifiCert, int timeout = 0, bool enableJsonExceptions = false);
        Task<JsonMessage<WifiCert>> DeleteWifiCert(WifiCert wifiCert, int timeout = 0, bool enableJsonExceptions = false);
        /// <summary>
        /// Unlike the create and delete calls, this one returns the certificate list directly, not
        /// wrapped in a JsonMessage.
        /// </summary>
        Task<IList<WifiCert>> GetWifiCerts(int timeout = 0, bool enableJsonExceptions = false);
    }
}
