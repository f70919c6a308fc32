using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v220.Concretes;
using LoginStatus = BrivaTia.v210.Concretes.LoginStatus;

namespace BrivaTia.v220
{
    /// <summary>
    /// Driver for firmware 2.2 (data tags).
    /// </summary>
    public class GalriNorInstrument : StandardGalriNorInstrument<InstrumentConfig, LoginStatus>
    {
        public GalriNorInstrument(IGalriNorCommunication connection, AutoDiscoverResponse instrumentInfo)
            : base(connection, instrumentInfo)
        {
        }

        public static InstrumentConfig CleanConfig(InstrumentConfig config)
        {
            return CleanConfigCollections(config);
        }
    }
}
