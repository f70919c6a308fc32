using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v210.Concretes;

namespace BrivaTia.v210
{
    /// <summary>
    /// Driver for firmware 2.1 (user groups).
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
