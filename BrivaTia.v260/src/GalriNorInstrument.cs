using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.Communication.MessageHandler;
using BrivaTia.v200;
using BrivaTia.v250;
using WifiCert = BrivaTia.v250.Concretes.WifiCert;
using BrivaTia.v260.Concretes;
using System.Collections.Generic;
using System.Threading.Tasks;
using LoginStatus = BrivaTia.v210.Concretes.LoginStatus;

namespace BrivaTia.v260
{
    /// <summary>
    /// Driver for firmware 2.6 (Wi-Fi certificates, detailed sample logging).
    /// </summary>
    public class GalriNorInstrument : StandardGalriNorInstrument<InstrumentConfig, LoginStatus>, IGalriNorInstrumentWithWifiCerts
    {
        public GalriNorInstrument(IGalriNorCommunication connection, AutoDiscoverResponse instrumentInfo)
            : base(connection, instrumentInfo)
        {
        }

        public static InstrumentConfig CleanConfig(InstrumentConfig config)
        {
            return CleanConfigCollections(config);
        }

        public async Task<JsonMessage<WifiCert>> CreateWifiCert(WifiCert wifiCert, int timeout = 0, bool enableJsonExceptions = false)
        {
            return await SendMessage(Create, BrivaTia.v250.Concretes.GalriNorInstrumentGroups.WifiCert, wifiCert, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<JsonMessage<WifiCert>> DeleteWifiCert(WifiCert wifiCert, int timeout = 0, bool enableJsonExceptions = false)
        {
            return await SendMessage(Delete, BrivaTia.v250.Concretes.GalriNorInstrumentGroups.WifiCert, wifiCert, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<IList<WifiCert>> GetWifiCerts(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<IList<WifiCert>>(BrivaTia.v250.Concretes.GalriNorInstrumentGroups.WifiCert, null, timeout, enableJsonExceptions).ConfigureAwait(false);
        }
    }
}
