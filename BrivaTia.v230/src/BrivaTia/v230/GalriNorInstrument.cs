using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v230.Concretes;
using LoginStatus = BrivaTia.v210.Concretes.LoginStatus;

namespace BrivaTia.v230
{
    /// <summary>
    /// Driver for firmware 2.3.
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
